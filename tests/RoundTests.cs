/*
 * Plays whole rounds of the example game in a child process and checks the printed screens,
 * sounds, ads and save for each level's object, for pausing, replaying and scoring. Each test gets
 * a new Player whose save has every level open, and most tests start with Round to be in play as
 * the countdown ends. Splitting the output on "scene " gives pieces that each begin with one
 * screen listing and also carry any sound or ad lines printed after it, up to the next listing.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Player;

public class RoundTests
{
    private Player player = new Player();

    public RoundTests()
    {
        // Every test starts from this save unless it calls Save again, which replaces it.
        player.Save(d => { foreach (var level in d.levels) level.isOpen = true; });
    }

    [Fact]
    public void RoundGoesFromGuideAndCountdownToPlayAndAResultAfterTheBreak()
    {
        var output = player.Play("click but_Play", "click Level6/but_Play", "screen", "wait 2", "screen", "click UIGuide", "screen",
            "wait 4.1", "screen", Times(40, Tap), "screen", "wait 2.1", "screen");
        // screens[0] is the output before the first listing; [1] is the level just loaded, [2] two
        // seconds later, [3] after the guide is clicked, [4] about a second into play, [5] after
        // forty taps and [6] after the break.
        var screens = output.Split("scene ");

        Assert.Equal(3, Regex.Matches(screens[1], @"RolePoint\d\n    Role\(Clone\) <dance\d>").Count);
        Assert.Contains("CameraRig <start>", screens[1]);
        Assert.DoesNotMatch("UIGuide|UICountdown|UIGame|UIResult", screens[1]);
        Assert.Contains("UIGuide\n    guides5\n    tex_Tips \"TAP TO SMASH THE TV!\"", screens[2]);
        // These sounds fall into several pieces, so their order is matched on the whole output.
        Assert.Matches("sound sound_Ready (.|\n)*UICountdown(.|\n)*sound sound_Go (.|\n)*sound Music_Game volume 1 pitch 1 loop", output);
        Assert.Contains("tex_Time \"01.", screens[4]);
        Assert.Matches("CameraRig <end>(.|\n)*\n  TV.*\n    Broken", screens[5]);
        Assert.Contains("Explosion(Clone)", screens[5]);
        // The explosion sound is in screens[4] because it was printed during the taps, after that
        // listing.
        Assert.Contains("sound sound_Explosion", screens[4]);
        Assert.DoesNotMatch("UIGame|UIResult", screens[5]);
        Assert.Contains("UIResult", screens[6]);
    }

    [Fact]
    public void TapOnTheObjectHitsItAndATapBesideItDoesNot()
    {
        // The taps at (100,960) and (540,1700) miss, so the first listing still shows zero; the
        // two centre taps then each add one click sound and one Click effect.
        var output = player.Play(Round(6), "tap 100 960", "tap 540 1700", "screen", Tap, Tap, "screen");

        Assert.Contains("tex_Combos \"0\"", output.Split("scene ")[1]);
        Assert.Contains("tex_Combos \"2\"", Screen(output));
        Assert.Equal(2, Count(output, "sound sound_Click"));
        Assert.Equal(2, Count(output, "Click(Clone)"));
    }

    [Fact]
    public void CombosShowFromTheSecondQuickHitAndResetWhenIdle()
    {
        // Readings: 0 after one hit, 3 after two more quick hits, and 2 after 0.2 seconds idle and
        // two more hits, so the idle time reset the count.
        var output = player.Play(Round(6), Tap, "screen", Tap, Tap, "screen", "wait 0.2", Tap, Tap, "screen");

        Assert.Equal(new[] { "0", "3", "2" }, Regex.Matches(output, "tex_Combos \"(\\d+)\"").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void HpStartsWithinLuckAndTheObjectTurnsDamagedAtItsThresholdThenBreaks()
    {
        // The hits so far at each listing are 9, 20 and 35, which bounds both where damage shows
        // and how many hits the TV can take.
        var output = player.Play(Round(6), Times(9, Tap), "screen", Times(11, Tap), "screen", Times(15, Tap), "screen");

        Assert.Equal(new[] { "Normal", "Damaged", "Broken" }, Regex.Matches(output, "\n  TV.*\n    (\\w+)").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void ToiletIsPokedThenExplodesWithItsPlungerHidden()
    {
        var output = player.Play(Round(1), Tap, "screen", Times(40, Tap), "screen");

        Assert.Contains("Plunger <poke>", output.Split("scene ")[1]);
        Assert.Contains("sound sound_Shake", output);
        Assert.Contains("sound sound_Explosion", output);
        Assert.Matches("Closestool.*\n    Broken", Screen(output));
        Assert.DoesNotContain("Plunger", Screen(output));
        Assert.Contains("Explosion(Clone)", Screen(output));
    }

    [Fact]
    public void HammerBeatsTheFootWithAScreamEachAndABigScreamAtTheEnd()
    {
        var output = player.Play(Round(2), Times(40, Tap, "wait 1"), "screen");

        // The scream count is held only within 24 to 34 of the forty hits, not fixed.
        Assert.InRange(Count(output, "sound sound_Scream volume 0.6"), 24, 34);
        Assert.Equal(Count(output, "sound sound_Beating"), Count(output, "Beating(Clone)"));
        Assert.Equal(Count(output, "sound sound_Beating volume 0.6"), Count(output, "sound sound_BigScream volume 1"));
        Assert.Matches("sound sound_BigScream(.|\n)*UIResult", output);
    }

    [Fact]
    public void ShakesBlowUpTheGasTankWhichThrowsTheRolesAwayForGood()
    {
        // The listing after 2.1 seconds still holds all three roles; the one after 110 more
        // seconds must hold none, plus the result.
        var output = player.Play(Round(3), Times(40, "shake"), "wait 2.1", "screen", "wait 110", "screen");

        Assert.InRange(Count(output, "vibrate"), 25, 35);
        Assert.Contains("sound sound_Explosion", output);
        Assert.Equal(3, Count(output.Split("scene ")[1], "Role(Clone)"));
        Assert.Contains("UIResult", Screen(output));
        Assert.DoesNotContain("Role(Clone)", Screen(output));
    }

    [Fact]
    public void ElevenPinchesBurstAnOrangeAndTheThirdOrangeEndsTheRound()
    {
        // Ten spaced taps leave the hand pinching an orange and the eleventh bursts it; fifty more
        // cover the remaining oranges, and the over sound must follow the last of the three
        // bursts.
        var output = player.Play(Round(4), Times(10, Tap, "wait 0.1"), "screen", Tap, "screen", Times(50, Tap, "wait 0.1"), "wait 2.1", "screen");
        var screens = output.Split("scene ");

        Assert.Contains("Hand <hand@pinch>\n    Orange\n", screens[1]);
        Assert.Contains("Hand <hand@pickorange>\n    OrangeExplosion (playing)", screens[2]);
        Assert.Equal(3, Count(output, "sound sound_OrangeExplosion"));
        Assert.True(output.IndexOf("sound sound_Over") > output.LastIndexOf("sound sound_OrangeExplosion"));
        Assert.Contains("UIResult", screens[3]);
    }

    [Fact]
    public void SwipesUpLaunchPlatesThatBreakOnTheGroundButShortOnesDoNot()
    {
        // The first swipe is 200 pixels upward, the second 1000.
        var output = player.Play(Round(5), "swipe 540 500 540 700", "swipe 540 500 540 1500", "screen", "wait 1.5", "screen",
            Times(40, "swipe 540 500 540 1500"), "wait 2.1", "screen");
        var screens = output.Split("scene ");

        // screens[0] holds both swipes' sounds, and a single slide sound means the short swipe
        // launched nothing.
        Assert.Equal(1, Count(screens[0], "sound sound_Slide"));
        Assert.Contains("Plate(Clone)", screens[1]);
        Assert.DoesNotContain("Plate(Clone)", screens[2]);
        Assert.Contains("Broken(Clone)", screens[2]);
        // The break sound, printed during the 1.5-second wait, trails screens[1], just as the over
        // sound trails screens[2].
        Assert.Contains("sound sound_Broken", screens[1]);
        Assert.Contains("sound sound_Over", screens[2]);
        Assert.Contains("UIResult", screens[3]);
    }

    [Fact]
    public void PauseStopsTimeAndInputWhileContinueAndHelpResume()
    {
        // The tap while paused comes before the first listing, and no click sound anywhere in the
        // output means it was ignored.
        var output = player.Play(Round(6), "click but_Pause", "wait 1", Tap, "screen", "click but_Continue", "screen",
            "click but_Pause", "click but_Help", "screen", "click UIGuide", "screen");
        var screens = output.Split("scene ");

        Assert.Contains("pan_Pause\n      but_Continue\n      but_Help\n      but_Again\n      but_Exit", screens[1]);
        Assert.DoesNotContain("sound_Click", output);
        // A time still reading "00." after a paused second shows that the clock stood still.
        Assert.Contains("tex_Time \"00.", screens[2]);
        Assert.Contains("UIGuide", screens[3]);
        Assert.DoesNotContain("UIGame", screens[3]);
        Assert.Contains("UIGame\n    pan_Game", screens[4]);
    }

    [Fact]
    public void AgainReplaysTheLevelAndExitReturnsToLevelSelectAtIt()
    {
        var output = player.Play(Round(6), "click but_Pause", "click but_Again", "wait 2", "screen", "click UIGuide", "wait 3.1",
            "click but_Pause", "click but_Exit", "screen");

        Assert.Contains("scene TV", output);
        Assert.Contains("tex_Tips \"TAP TO SMASH THE TV!\"", output);
        Assert.Contains("scene login", Screen(output));
        Assert.Contains("grid x=-2000", Screen(output));
        Assert.DoesNotContain("UILogin", Screen(output));
    }

    [Theory]
    [InlineData(0, 3, 160, true)]
    [InlineData(6, 2, 120, true)]
    [InlineData(11, 1, 80, false)]
    [InlineData(16, 0, 40, false)]
    public void ResultGivesShitsAndGoldByTimeAndSavesAndReportsIt(int wait, int shits, int gold, bool newBest)
    {
        // Level 6 gets a best of 10, so a time below it is a new best and a time above it is not.
        player.Save(d => d.levels[5] = new ELROREL.Core.Helper.LevelLocalData { isOpen = true, lastScore = 10 });

        // Waiting before the forty taps stretches the round; the rows give 3, 2, 1 and 0 shits,
        // and gold is 40 per shit plus 40.
        var output = player.Play(Round(6), "wait " + wait, Times(40, Tap), "wait 2.1", "screen", "click but_Ranking", "click but_Exit", "screen");
        var result = Part(output, "UIResult");
        // The score is parsed with the invariant culture because the child runs under en_US.
        var time = float.Parse(Regex.Match(result, "tex_Score \"(.*)\"").Groups[1].Value, CultureInfo.InvariantCulture);

        Assert.Equal(shits, Count(result, "shits"));
        Assert.Contains("tex_Gold \"" + gold + "\"", result);
        Assert.Equal(newBest, result.Contains("tex_NewBest \"NEW BEST\""));
        // The leaderboard gets the time in hundredths, within one.
        Assert.Equal(time * 100, long.Parse(Regex.Match(output, "leaderboard\n  board_TV: (.*)").Groups[1].Value), 1.0);
        Assert.Equal((gold, 1), (player.Saved.gold, player.Saved.gameTimes));
        // The saved best stays at 10 when the new time is worse.
        Assert.Equal(Math.Min(time, 10), player.Saved.levels[5].lastScore, 0.01);
        Assert.Contains("UISelectLevel", Screen(output));
    }

    [Fact]
    public void InterstitialShowsAfterAboutHalfTheResultsFromTheTwentiethGame()
    {
        // Four games are already played, so the sixteenth game of this run is the twentieth.
        player.Save(d => { d.gameTimes = 4; d.levels[5].isOpen = true; });
        var again = new[] { "click UIResult/but_Again", "wait 2", "click UIGuide", "wait 3.1" };

        var output = player.Play(Round(6), Times(31, Times(40, Tap), "wait 2.1", again));
        // Each piece after a game-over sound covers one result up to the next game over, so an
        // interstitial shown on a result lands in that result's piece.
        var shown = output.Split("sound Sound_GameOver").Skip(1).Select(s => s.Contains("ad: interstitial shown")).ToList();

        Assert.Equal(31, shown.Count);
        Assert.DoesNotContain(true, shown.Take(15));
        // Of the sixteen results from the twentieth game on, at least one and not all show an
        // interstitial.
        Assert.InRange(shown.Skip(15).Count(s => s), 1, 15);
    }
}
