/*
 * Starts the example game in a child process from a fresh or prepared save and checks the login
 * screen, settings, level select and level purchase as printed. Each test has its own Player, so
 * its folder is shared only by that test's runs. Where a test calls Play twice, the second run
 * starts from what the first saved.
 */
using System.Linq;
using Xunit;
using static Player;

public class StartTests
{
    private Player player = new Player();

    [Fact]
    public void FirstStartOpensTheLoginScreenWithItsMusicAndBanner()
    {
        var output = player.Play("screen");

        // On a first start the music and the banner come before the first scene listing.
        Assert.StartsWith("sound Music_Login volume 1 pitch 1 loop\nad: banner at Bottom shown\nscene login", output);
        Assert.Contains("UILogin\n    img_Logo [logo_English]\n    but_Play\n    but_Ranking\n    but_Settings\n    tex_Gold \"0\"", output);
        Assert.DoesNotContain("UISelectLevel", output);
        Assert.DoesNotContain("UISettings", output);
    }

    [Fact]
    public void SavedSoundOffMutesTheLoginMusic()
    {
        // Only the sound switch differs from the save that Player writes by default.
        player.Save(d => d.isEnableListener = false);

        Assert.StartsWith("sound Music_Login volume 0 pitch 1 loop", player.Play());
    }

    [Fact]
    public void LoginScreenShowsTheSavedGoldAndLogoAndItsButtonsWork()
    {
        // Language 2 gives the Chinese logo.
        player.Save(d => { d.gold = 70; d.language = 2; });

        var output = player.Play("screen", "click but_Ranking", "click but_Play", "screen");

        Assert.Contains("img_Logo [logo_Chinese]", output);
        Assert.Contains("tex_Gold \"70\"", output);
        // Ranking prints a leaderboard block before level select is opened.
        Assert.Contains("leaderboard\n", output);
        Assert.Contains("UISelectLevel", Screen(output));
        Assert.DoesNotContain("UILogin", Screen(output));
    }

    [Fact]
    public void SettingsToggleTheSoundSwitchLanguageShowHelpAndSaveOnBack()
    {
        // One run goes through settings and back to login, then into level 1 to see the sound
        // setting carry into the round.
        var output = player.Play("click but_Settings", "click but_Sound", "click but_Chinese", "screen", "click but_Help", "screen",
            "click but_Back", "click but_English", "screen", "click but_Back", "screen", "click but_Play", Round(1));
        var screens = output.Split("scene ");

        // Chinese labels show right after switching, and the sound icon already reads off.
        Assert.Contains("img_Sound [sound_off]\n      tex_Sound \"声音\"\n      tex_Help \"帮助\"\n      tex_Language \"语言\"", screens[1]);
        Assert.Contains("UISettings\n    but_Back\n    pan_Help\n", screens[2]);
        Assert.Contains("tex_Sound \"SOUND\"", screens[3]);
        Assert.Contains("UILogin", screens[4]);
        Assert.DoesNotContain("UISettings", screens[4]);
        // The round's ready sound plays muted.
        Assert.Contains("sound sound_Ready volume 0", output);
        Assert.False(player.Saved.isEnableListener);
        // A second run on the same folder starts muted, so the switch was saved on Back.
        Assert.StartsWith("sound Music_Login volume 0", player.Play());
    }

    [Fact]
    public void LevelSelectShowsOpenLevelsWithShitsTheNextLockedOneAndTheRestBlank()
    {
        player.Save(d =>
        {
            // Bests of 5, 10, 15 and 15.5 give 3, 2, 1 and 0 shits, so a best of exactly 15 still
            // earns one.
            for (int i = 0; i < 4; i++)
            {
                d.levels[i].isOpen = true;
                d.levels[i].lastScore = new[] { 5f, 10f, 15f, 15.5f }[i];
            }
        });

        var screen = Screen(player.Play("click but_Play", "screen"));

        Assert.Equal(new[] { 3, 2, 1, 0 }, Enumerable.Range(1, 4).Select(i => Count(Part(screen, "Level" + i), "shits")));
        Assert.Contains("but_Play\n        showName\n          tex_ShowName \"TOILET\"\n        sticker\n        clock\n          tex_Clock \"5.00\"", Part(screen, "Level1"));
        // Level 5, the first locked one, shows its price and a lock and no play button.
        Assert.Equal("      Level5\n        but_Buy\n          tex_Price \"400\"\n        showName\n          tex_ShowName \"PLATE\"\n        sticker\n        aLock", Part(screen, "Level5"));
        // Level 6, two past the last open one, lists nothing under it.
        Assert.Equal("      Level6", Part(screen, "Level6"));
        // A separate run on the same save checks level select's back button.
        Assert.Contains("UILogin", Screen(player.Play("click but_Play", "click UISelectLevel/but_Back", "screen")));
    }

    [Fact]
    public void TooLittleGoldForALevelShowsAnAlertThatOkCloses()
    {
        // A fresh save has 0 gold, below the level 2 price.
        var output = player.Play("click but_Play", "click Level2/but_Buy", "screen", "click but_OK", "screen");

        Assert.Contains("UIAlert\n    but_OK\n    tex_OK \"OK\"\n    tex_Info \"NEED MORE COINS.\"", output);
        Assert.DoesNotContain("UIAlert", Screen(output));
        // The level stays locked after the alert is closed.
        Assert.Contains("aLock", Part(Screen(output), "Level2"));
    }

    [Fact]
    public void EnoughGoldOpensTheLevelAndSavesIt()
    {
        // 150 gold against the level 2 price of 100 leaves the 50 shown.
        player.Save(d => d.gold = 150);

        var output = player.Play("click but_Play", "click Level2/but_Buy", "screen");

        Assert.Contains("sound sound_GetLevelSuccess volume 1", output);
        Assert.Contains("particle_GetLevelSuccess (playing)", output);
        Assert.Contains("tex_Gold \"50\"", output);
        Assert.Contains("but_Play", Part(output, "Level2"));
        // The next locked level, now level 3, shows its price.
        Assert.Contains("tex_Price \"200\"", Part(output, "Level3"));
        Assert.Equal((50, true), (player.Saved.gold, player.Saved.levels[1].isOpen));
    }

    [Fact]
    public void PlayLoadsTheLevelSceneAndTheBannerShowsOnce()
    {
        var output = player.Play("click but_Play", "click Level1/but_Play", "screen");

        Assert.Contains("scene Closestool", output);
        // Loading the level adds no banner line beyond the one printed at start.
        Assert.Equal(1, Count(output, "ad: banner"));
    }
}
