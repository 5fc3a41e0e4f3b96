/*
 * Follows a run across games: Play starts the game that seed 1 picks, MainManger.NextGame is
 * called by hand in place of finished games, and the asserts read level, lives and score, the
 * saved BestScore, and the scene, ad and analytics lines in Printed. The ads test then rebuilds
 * the game from Start with AdAsked saved.
 */
using UnityEngine;
using Xunit;

public class FlowTests : GameTest
{
    [Fact]
    public void TheLevelRisesAfterFiveGamesAndARunEndsInScoreKeepingTheBestScore()
    {
        Play(1);
        // Play's own game and four NextGame calls keep level 1; the fifth NextGame is the one that
        // raises it to 2.
        for (int i = 0; i < 4; i++)
            Main.NextGame();
        Assert.Equal(1, Main.Level);
        Main.NextGame();
        Assert.Equal(2, Main.Level);

        Main.TotalScore = 300;
        Main.Lifes = 0;
        Main.NextGame();
        Run("wait 0.02");
        Assert.Contains("scene: Score", Printed);
        Assert.Contains("analytics: Score Score=300", Printed);
        Assert.Equal(300, SaveLoad.GetInt("BestScore"));
        Run("wait 5.1");
        Assert.True(Active("HomeManger"));
        // The second run ends at 100, below the saved 300, so BestScore must stay 300.
        Run("call HomeManger Play");
        Main.Lifes = 0;
        Main.TotalScore = 100;
        Main.NextGame();
        Assert.Equal(300, SaveLoad.GetInt("BestScore"));
    }

    [Fact]
    public void ARewardedVideoAtScoreGoesOnWithFourLivesAndTheScore()
    {
        Play(1);
        Main.TotalScore = 250;
        Main.Lifes = 0;
        Run("call FoldManger GameOver", "wait 2.8");
        Assert.Contains("scene: Score", Printed);
        Run("call AdsManger Init", "call AdsManger showRewardedVideo", "wait 0.02");
        Assert.Contains("log: Rewarded Video Reward: 1 default", Printed);
        Assert.Equal((4, 250), (Main.Lifes, Main.TotalScore));
        Assert.False(Active("ScoreManger"));
        Assert.True(Find<AdsManger>("AdsManger").isVideoCached);
    }

    [Fact]
    public void AdsStartOnceAskedAndTheCachedFlagsFollowLoadedAndShown()
    {
        AdsManger Ads = Find<AdsManger>("AdsManger");
        Assert.False(Ads.isIntCached || Ads.isVideoCached);
        Run("call AdsManger Init", "call AdsManger Init");
        Assert.Single(Printed.Split('\n'), l => l.StartsWith("ad: initialize"));
        Assert.True(Ads.isIntCached && Ads.isVideoCached);
        Run("call AdsManger showBanner");
        Assert.Contains("log: Banner opened", Printed);
        Run("call AdsManger showInterstitial");
        Assert.False(Ads.isIntCached);

        // AdsManger's static fields are cleared by hand, as GameTest's constructor does, so that
        // with AdAsked saved as true, loading Start alone must initialize ads and cache an
        // interstitial.
        Engine.Reset();
        AdsManger.Initialized = false;
        AdsManger.instance = null;
        SaveLoad.SetBool("AdAsked", true);
        Engine.Load("Start");
        Assert.True(AdsManger.Initialized && Find<AdsManger>("AdsManger").isIntCached);
    }

    [Fact]
    public void AnalyticsCountsLossesPerGameAndTheFinalScore()
    {
        Play(1);
        // 3.2 s without input is enough to lose the seed-1 Fold game at level 1; with lives then
        // set to 0, 3 s more end the run with a Score event of 0.
        Run("wait 3.2");
        Assert.Contains("analytics: Lose in Fold", Printed);
        Main.Lifes = 0;
        Run("wait 3");
        Assert.Contains("analytics: Score Score=0", Printed);
    }
}
