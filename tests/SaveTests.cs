/*
 * Drives the save helper in this process against a fresh PlayerPrefs folder per test, with LC_ALL
 * reset to en_US, since both are process-wide and tests here and in EngineTests set them. Tests
 * write PlayerPrefs directly or through WriteData, then call ReadData and check the loaded values.
 * They cover the defaults, the round trip, the fallback on broken JSON, how an unset language
 * follows the system, and the language table.
 */
using System;
using System.IO;
using System.Linq;
using ELROREL.Core.Helper;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SaveTests
{
    private LocalData data
    {
        get { return LocalDataHelper.Instance.data; }
    }

    public SaveTests()
    {
        PlayerPrefs.folder = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("LC_ALL", "en_US.UTF-8");
    }

    [Fact]
    public void FreshSaveHasTheDefaultsWithOnlyTheFirstLevelOpen()
    {
        LocalDataHelper.Instance.ReadData();

        Assert.Equal((0, 0, true, LanguageType.English), (data.gold, data.gameTimes, data.isEnableListener, data.language));
        Assert.Equal(new[] { true, false, false, false, false, false }, data.levels.Select(l => l.isOpen));
        Assert.All(data.levels, l => Assert.Equal(99.99f, l.lastScore));
    }

    [Fact]
    public void WrittenDataIsReadBack()
    {
        LocalDataHelper.Instance.ReadData();
        data.gold = 250;
        data.levels[2].isOpen = true;
        data.levels[2].lastScore = 4.5f;
        LocalDataHelper.Instance.WriteData();

        LocalDataHelper.Instance.ReadData();

        Assert.Equal((250, true, 4.5f), (data.gold, data.levels[2].isOpen, data.levels[2].lastScore));
    }

    [Fact]
    public void UnreadableSaveFallsBackToTheDefaults()
    {
        // A cut-off JSON object makes ReadData fall back to defaults instead of failing.
        PlayerPrefs.SetString(LocalDataHelper.DATA_KEY, "{\"gold\":");

        LocalDataHelper.Instance.ReadData();

        Assert.Equal((0, true, LanguageType.English), (data.gold, data.levels[0].isOpen, data.language));
    }

    [Theory]
    [InlineData(0, "zh_CN.UTF-8", LanguageType.Chinese)]
    [InlineData(0, "de_DE.UTF-8", LanguageType.English)]
    [InlineData(LanguageType.English, "zh_TW.UTF-8", LanguageType.English)]
    public void UnsetLanguageFollowsTheSystemAndAChoiceIsKept(int saved, string system, int expected)
    {
        // A saved language of 0 counts as unset and is replaced from LC_ALL, while a saved English
        // is kept, here under a Chinese locale.
        PlayerPrefs.SetString(LocalDataHelper.DATA_KEY, "{\"language\":" + saved + "}");
        Environment.SetEnvironmentVariable("LC_ALL", system);

        LocalDataHelper.Instance.ReadData();

        Assert.Equal(expected, data.language);
    }

    [Fact]
    public void LanguageTableGivesTheKeyInEnglishAndTheTextInChinese()
    {
        LocalDataHelper.Instance.ReadData();
        LanguageHelper.Instance.Init();
        var english = LanguageHelper.Instance.GetString("NEED MORE COINS.");
        // Switched after Init and picked up by the next GetString without a second Init.
        data.language = LanguageType.Chinese;

        Assert.Equal("NEED MORE COINS.", english);
        Assert.Equal("金币不足。", LanguageHelper.Instance.GetString("NEED MORE COINS."));
        // A missing key gives "None", not the key itself.
        Assert.Equal("None", LanguageHelper.Instance.GetString("NO SUCH KEY"));
    }
}
