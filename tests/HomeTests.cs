/*
 * Checks the Home scene that GameTest's constructor reaches from Start after 1.1 s: what it shows
 * from saved settings, the HomeManger buttons called by name through Run, the back key, the
 * promotion panel, ads, sharing and the fixed Arabic text. Each assert reads a saved key through
 * SaveLoad, whether an object is active, a sprite or text on a component, or a line in Printed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    [Fact]
    public void StartLeadsToHomeWithMainMangerAndAdsMangerKept()
    {
        Assert.Contains("scene: Home", Printed);
        Assert.True(Active("MainManger") && Active("AdsManger") && Active("HomeManger"));
    }

    [Fact]
    public void HomeOnLoadAppliesSavedSettings()
    {
        // A fresh save has no best score and English selected, and loading Home has printed an ad
        // hide line.
        Assert.Equal(0, SaveLoad.GetInt("BestScore"));
        Assert.True(Active("EngStroke") && !Active("ArStroke") && Active("Eng"));
        Assert.Contains("ad: hide 4", Printed);
        // Saved levels are read when Home loads again: MusicLevel 0 gives the MusicOff sprite and
        // FxLevel 1 gives FxOn.
        SaveLoad.SetInt("MusicLevel", 0);
        SaveLoad.SetInt("FxLevel", 1);
        Run("load Home");
        Assert.Equal("MusicOff", Find<Image>("MusicButton").overrideSprite.name);
        Assert.Equal("FxOn", Find<Image>("FxButton").overrideSprite.name);
    }

    [Fact]
    public void PlayStartsARunInAMiniGame()
    {
        Play(1);
        Assert.Contains("scene: Fold", Printed);
        Assert.Contains("sound: Music/Game PlaySound", Printed);
        Assert.Equal((1, 4, 0, false), (Main.Level, Main.Lifes, Main.TotalScore, Main.HomeMusicOn));
    }

    [Fact]
    public void MuteMusicTogglesFromAnUnsavedLevel()
    {
        // With MusicLevel never saved, the first toggle writes 0, so an unsaved level counts as
        // on; the second toggle writes 1 back.
        Run("call HomeManger MuteMusic");
        Assert.Equal(0, SaveLoad.GetInt("MusicLevel"));
        Assert.Equal("MusicOff", Find<Image>("MusicButton").overrideSprite.name);
        Assert.Contains("sound: MuteMusic StopSound", Printed);
        Run("call HomeManger MuteMusic");
        Assert.Equal(1, SaveLoad.GetInt("MusicLevel"));
        Assert.Contains("sound: UnMuteMusic PlaySound", Printed);
    }

    [Fact]
    public void MuteFxTogglesFromAnUnsavedLevel()
    {
        Run("call HomeManger MuteFx");
        Assert.Equal(0, SaveLoad.GetInt("FxLevel"));
        Assert.Equal("FxOff", Find<Image>("FxButton").overrideSprite.name);
        Assert.Contains("sound: MuteFx StopSound", Printed);
        Run("call HomeManger MuteFx");
        Assert.Equal(1, SaveLoad.GetInt("FxLevel"));
        Assert.Equal("FxOn", Find<Image>("FxButton").overrideSprite.name);
        Assert.Contains("sound: UnMuteFx PlaySound", Printed);
    }

    [Fact]
    public void LanguageChangeSavesAndReloadsHomeInArabic()
    {
        Run("call HomeManger LangugeChanger 1", "wait 0.02");
        Assert.Equal(1, SaveLoad.GetInt("Ar"));
        Assert.Contains("analytics: Change to Ar", Printed);
        Assert.True(Active("Ar") && Active("ArStroke") && !Active("EngStroke"));
        // The back key opens the exit panel, whose NoButton the test expects at x 200 in the
        // Arabic layout.
        Run("key escape");
        Assert.Equal(200, Find<RectTransform>("NoButton").localPosition.x);
        // Split gives one piece more than the Home loads printed; choosing Arabic again must leave
        // that count unchanged, so Home is not reloaded.
        int loads = Printed.Split("scene: Home").Length;
        Run("call HomeManger LangugeChanger 1", "wait 0.02");
        Assert.Equal(loads, Printed.Split("scene: Home").Length);
    }

    [Fact]
    public void ResetAsksFirstThenKeepsTheFourSettings()
    {
        SaveLoad.SetInt("BestScore", 500);
        SaveLoad.SetInt("MusicLevel", 0);
        SaveLoad.SetInt("FxLevel", 1);
        SaveLoad.SetInt("Ar", 1);
        SaveLoad.SetInt("No_Ads", 1);
        // The first DeleteAll only opens ResetPanel; the second, after 0.25 s, clears data and
        // reloads Home, giving two Home loads in all.
        Run("call HomeManger DeleteAll");
        Assert.True(Active("ResetPanel"));
        Assert.Equal(500, SaveLoad.GetInt("BestScore"));
        Run("call HomeManger DeleteAll", "wait 0.25");
        Assert.Contains("analytics: DeleteAll Data", Printed);
        Assert.Equal(2, Printed.Split("scene: Home").Length - 1);
        // BestScore is cleared while MusicLevel 0, FxLevel 1, Ar 1 and No_Ads 1 come through the
        // reset.
        Assert.Equal((0, 0, 1, 1, 1), (SaveLoad.GetInt("BestScore"), SaveLoad.GetInt("MusicLevel"), SaveLoad.GetInt("FxLevel"), SaveLoad.GetInt("Ar"), SaveLoad.GetInt("No_Ads")));
    }

    [Fact]
    public void BackKeyTogglesTheExitPanelAndExitQuits()
    {
        Run("key escape");
        Assert.True(Active("ExitPanel"));
        Run("key escape");
        Assert.False(Active("ExitPanel"));
        Run("call HomeManger Exit");
        Assert.Contains("quit", Printed);
    }

    [Fact]
    public void PromotionPanelPopsOncePerRunAndOpensItsLink()
    {
        Assert.True(Active("PromotionPanel") && !Active("PromotionButton"));
        // Closing fires the Close trigger at once and shows PromotionButton, the panel is gone 0.5
        // s later, and a reload of Home must not show it again.
        Run("call HomeManger CloseNewGamePanel");
        Assert.Contains("Close", Find<Animator>("PromotionPanel").triggers);
        Assert.True(Active("PromotionButton"));
        Run("wait 0.5");
        Assert.False(Active("PromotionPanel"));
        Run("load Home");
        Assert.True(!Active("PromotionPanel") && Active("PromotionButton"));
        Run("call HomeManger OpenNewGame");
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.monsters", Printed);
        Assert.True(SaveLoad.GetBool("NewGameOpened") && !Active("PromotionButton"));
    }

    [Fact]
    public void ShowAdShowsALoadedInterstitialUnlessAdsWereRemoved()
    {
        // With No_Ads 1, ShowAd shows nothing; with 0 it shows the interstitial, printing the
        // stored AdsCount 3, then resets AdsCount to 0 and clears isIntCached.
        SaveLoad.SetInt("AdsCount", 3);
        Run("call AdsManger Init");
        SaveLoad.SetInt("No_Ads", 1);
        Run("call HomeManger ShowAd");
        Assert.DoesNotContain("ad: show", Printed);
        SaveLoad.SetInt("No_Ads", 0);
        Run("call HomeManger ShowAd");
        Assert.Contains("ad: show 3 interstitial_button_click", Printed);
        Assert.Contains("log: Interstitial opened", Printed);
        Assert.Equal(0, SaveLoad.GetInt("AdsCount"));
        Assert.False(Find<AdsManger>("AdsManger").isIntCached);
    }

    [Fact]
    public void ShareOpensTheLinkAndThePopupsShowTheirPoints()
    {
        Run("call HomeManger ShareScreenShot");
        Assert.Contains("url: http://twitter.com/home?status=https://play.google.com/store/apps/details?id=com.twitter.android", Printed);
        // After two NewPop calls UnlockPopup is active with the English points text; PLateNewPop
        // writes its argument into ReqScore.
        Run("call HomeManger NewPop", "call HomeManger NewPop");
        Assert.True(Active("UnlockPopup"));
        Assert.Equal("Collect 1000 points to unlock a new game", Find<Text>("TextEng").text);
        Run("call HomeManger PLateNewPop 250");
        Assert.Equal("250", Find<Text>("ReqScore").text);
    }

    [Fact]
    public void ArabicTextIsFixedOnStart()
    {
        // The short wait lets Start run; the expected strings cover Text, TextMesh and GUIText
        // components.
        Run("wait 0.02");
        Assert.Equal("مَرْحَبًا ١٤٤٧", Find<Text>("Greeting").text);
        Assert.Equal("نقاط ٥", Find<TextMesh>("Sign").text);
        Assert.Equal("اِلْعَب ٢٠٢٦", Find<GUIText>("Hint").text);
    }
}
