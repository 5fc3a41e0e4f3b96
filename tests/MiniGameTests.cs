/*
 * Plays each mini-game through the commands GameTest sends: a class picks its game by seed, then
 * taps, presses, moves and releases at screen pixels, often built by At from world units. Every
 * win shown adds 100 to 120 to TotalScore and each loss drops lives from 4 to 3; PlayAgain plays a
 * second round in the same test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrinkingTests : GameTest
{
    public DrinkingTests() => Play(14);

    Animator Drinker => Find<Animator>("Drinker");

    [Fact]
    public void StoppingInTimeAfterDrinkingLongEnoughWins()
    {
        // By At's mapping (540 + 108 y), pixel y 300 lies about 2.2 world units below centre,
        // outside the ignored top band; the first tap starts drinking and the tap after Athan
        // shows stops it.
        Run("tap 960 300");
        Until(() => Active("Athan"));
        Run("tap 960 300");
        Assert.InRange(Main.TotalScore, 100, 120);
        Run("wait 1.9");
        Assert.Equal(4, Main.Lifes);
        // Split gives one piece more than the scene lines printed, so five pieces mean four loads
        // by now.
        Assert.Equal(5, Printed.Split("scene: ").Length);
    }

    [Fact]
    public void DrinkingWhenTheCallEndsLosesAndTooLittleLoses()
    {
        Run("tap 960 300");
        Until(() => Active("Athan"));
        // Not stopping within 1 s of Athan loses with Lose; in the second round two quick taps
        // after Athan start and stop too soon and set Lose2.
        Run("wait 1");
        Assert.True(Drinker.bools["Lose"]);
        Assert.Equal(3, Main.Lifes);
        Assert.Contains("analytics: Lose in Drinking", Printed);

        PlayAgain(14);
        Until(() => Active("Athan"));
        Run("tap 960 300", "tap 960 300");
        Assert.True(Drinker.bools["Lose2"]);
        Assert.Equal(3, Main.Lifes);
    }

    [Fact]
    public void ATapInTheTopBandIsIgnored()
    {
        Run("tap 960 1000");
        Assert.False(Drinker.bools.ContainsKey("drink"));
    }

    [Fact]
    public void TheIceFloatsInTheDrinkAndClinks()
    {
        Run("call Ice OnTriggerStay2D Juice", "call Ice OnCollisionEnter2D Juice");
        Assert.Equal(24, Find<Rigidbody2D>("Ice").velocity.y);
        Assert.Contains("sound: Fx/Ice PlaySound", Printed);
    }

    [Fact]
    public void MusicComesBackAfterTheCallToPrayerUnlessMuted()
    {
        Until(() => Active("Athan"));
        Assert.Contains("sound: MuteMusic StopSound", Printed);
        Run("wait 2.3");
        Assert.Contains("sound: UnMuteMusic PlaySound", Printed);

        SaveLoad.SetInt("MusicLevel", 0);
        PlayAgain(14);
        Until(() => Active("Athan"));
        Run("wait 2.3");
        // Two pieces mean one UnMuteMusic line, from the first round; with MusicLevel 0 the second
        // round adds none.
        Assert.Equal(2, Printed.Split("sound: UnMuteMusic").Length);
    }
}

public class FoldTests : GameTest
{
    [Fact]
    public void FoldingEveryPastryWins()
    {
        Play(1);
        // At(0, 0) is pixel 960 540 and At(0, 1.5) is 960 702, an upward drag of 162 pixels from
        // the centre.
        Run("press " + At(0, 0), "move " + At(0, 1.5f), "release");
        Assert.True(Find<FoldManger>("FoldManger").Win);
        Assert.InRange(Main.TotalScore, 100, 120);
        Run("wait 1");
        Assert.Contains("FoldWin", Find<Animator>("EndAnim").triggers);
    }

    [Fact]
    public void TimeOutWithOnePastryLeftLoses()
    {
        Play(1, 2);
        Run("press " + At(-3, 0), "move " + At(-3, 1.5f), "release", "wait 4.5");
        Assert.Equal(3, Main.Lifes);
        Assert.Contains("FoldLose", Find<Animator>("EndAnim").triggers);
    }
}

public class FtoorTests : GameTest
{
    public FtoorTests() => Play(9);

    static void ThrowAt(float x)
    {
        Until(() => Mathf.Abs(GameObject.Find("Server").transform.position.x - x) < 0.2f);
        Run("tap 960 300");
    }

    [Fact]
    public void FeedingThreeDinersWins()
    {
        // Throws at x 0, 4 and -4 must each make a diner show its Happy child.
        ThrowAt(0);
        ThrowAt(4);
        ThrowAt(-4);
        Assert.All(Find<FtoorManger>("FtoorManger").EatOpj, d => Assert.True(d.transform.Find("Happy").gameObject.activeSelf));
        Assert.InRange(Main.TotalScore, 100, 120);
        Assert.DoesNotContain("Fx/SbWrong", Printed);
    }

    [Fact]
    public void ThrowsThatMissCostTriesAndThreeEndTheGame()
    {
        ThrowAt(2);
        // One miss at x 2 and two more taps give three SbWrong sounds (four Split pieces), which
        // ends the game with a life lost.
        Run("tap 960 300", "tap 960 300");
        Assert.Equal(4, Printed.Split("sound: Fx/SbWrong").Length);
        Assert.Equal(3, Main.Lifes);
        Assert.Contains("Sad", Find<Animator>("Diner1").triggers);
    }
}

public class LineTests : GameTest
{
    public LineTests() => Play(0);

    InputManger Line => Find<InputManger>("InputManger");

    void Stroke(params Vector3[] points)
    {
        Run("press " + At(points[0].x, points[0].y));
        foreach (Vector3 p in points.Skip(1))
            Run("move " + At(p.x, p.y));
        Run("release");
    }

    [Fact]
    public void AStrokeAlongTheTargetWins()
    {
        Stroke(Line.GameLine.pointList.ToArray());
        Assert.InRange(Main.TotalScore, 100, 120);
        Assert.True(Find<Animator>("EndClip").bools["Win"]);
    }

    [Fact]
    public void AStrokeOffTheTargetOrWithAnEndTooFarLoses()
    {
        // Shifting every point 4 units up misses the target; taking only the first 8 points
        // follows it but ends too far from its end.
        Stroke(Line.GameLine.pointList.Select(p => p + new Vector3(0, 4)).ToArray());
        Assert.Equal(3, Main.Lifes);
        Assert.False(Find<Animator>("EndClip").bools["Win"]);

        PlayAgain(0);
        Stroke(Line.GameLine.pointList.Take(8).ToArray());
        Assert.Equal(3, Main.Lifes);
    }

    [Fact]
    public void WithSaveNewLineTheStrokeBecomesTheTarget()
    {
        // After 13 s the stroke's points replace the target's, the third with x 2, and no life is
        // lost.
        Run("load Line", "call InputManger SaveNewLine true");
        Stroke(new Vector3(-2, 3), new Vector3(0, 3), new Vector3(2, 3));
        Run("wait 13");
        Assert.Equal(Line.pointList, Line.GameLine.pointList);
        Assert.Equal(2, Line.GameLine.pointList[2].x, 3);
        Assert.Equal(4, Main.Lifes);
    }
}

public class LqmaTests : GameTest
{
    [Fact]
    public void AtNightClearingEveryPieceWinsAndATimeOutLoses()
    {
        Play(6);
        // At night the first three taps score nothing; the fourth clears the last piece and 0.3 s
        // later the win is scored.
        Run("tap 960 300", "tap 960 300", "tap 960 300");
        Assert.Equal(0, Main.TotalScore);
        Run("tap 960 300", "wait 0.3");
        Assert.InRange(Main.TotalScore, 100, 120);
        Assert.Contains("LqmaWin", Find<Animator>("WinAnim").triggers);

        PlayAgain(6);
        Run("wait 6.1");
        Assert.Equal(3, Main.Lifes);
        Assert.True(Active("Slap") && Active("Athan"));
    }

    [Fact]
    public void ByDayATapBelowTheTopBandLosesAndATimeOutWins()
    {
        Play(4);
        // By day pixel y 1000 is in the top band and costs nothing, while y 300 loses a life;
        // waiting out the time wins.
        Run("tap 960 1000");
        Assert.Equal(4, Main.Lifes);
        Run("tap 960 300");
        Assert.Equal(3, Main.Lifes);
        Assert.True(Active("Slap"));

        PlayAgain(4);
        Run("wait 6.1");
        Assert.Equal(4, Main.Lifes);
        Assert.InRange(Main.TotalScore, 100, 120);
    }
}

public class MiniGamePartsTests : GameTest
{
    [Fact]
    public void TheInstructionHidesAfterOneSecond()
    {
        Play(1);
        Assert.True(Active("Instruction"));
        Run("wait 1");
        Assert.False(Active("Instruction"));
    }

    [Fact]
    public void PauseStopsTheGameAndTimeUntilPressedAgain()
    {
        Play(1);
        // While paused, 5 s pass with timeScale 0 and no life lost; after resuming, 3.2 s is
        // enough to lose the Fold game, as in the analytics test.
        Run("call Pause PauseGame", "wait 5");
        Assert.True(pauseManger.Paused);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(4, Main.Lifes);
        Run("call Pause PauseGame", "wait 3.2");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(3, Main.Lifes);
    }
}
