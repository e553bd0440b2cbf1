/*
 * Checks how money is earned, capped, spent, counted and saved, through taps, instruments that
 * play by themselves, achievements and the save file. Most tests set ScoreManager.score directly,
 * run console commands, and read the result from the static managers or from Program.Show. Tests
 * that use NewRun check what survives in the save and what is reset.
 */
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class EarningTests : PlayerTest {
    [Fact]
    public void TapEarnsTheMultiplierAndShowsAFadingPopup () {
        EnterGame();
        Run("tap drums");
        Assert.Equal(1, StatManager.clicks);

        // The popup appears within half a unit of its spawner on x, at the same z.
        GameObject popup = GameObject.Find("ScoredText(Clone)");
        Vector3 spawner = GameObject.Find("drums popups").transform.position;
        Assert.Equal("$1.00", popup.GetComponent<TextMesh>().text);
        Assert.InRange(popup.transform.position.x, spawner.x - 0.5f, spawner.x + 0.5f);
        Assert.Equal(spawner.z, popup.transform.position.z);

        // After 0.4 seconds the money shows the tap's $1.00, and the popup has moved up in z while
        // half faded. It is gone by 0.6 seconds.
        Run("wait 0.4");
        Assert.Contains("Money: $1.00", Program.Show());
        Assert.InRange(popup.GetComponent<MeshRenderer>().material.color.a, 0.3f, 0.7f);
        Assert.True(popup.transform.position.z > spawner.z);
        Run("wait 0.2");
        Assert.Null(GameObject.Find("ScoredText(Clone)"));

        // At multiplier 0 a tap earns nothing but still counts.
        Run("tap guitar", "wait 0.1");
        Assert.Equal(1, ScoreManager.score);
        Assert.Equal(2, StatManager.clicks);
    }

    [Fact]
    public void MoneyStopsAtOneBillionAndSpendingIsNeverEarning () {
        // 999,999,000 + 5,000 would be 1,000,004,000, so the score is clamped to one billion. The
        // earned total still counts the full 5,000.
        ScoreManager.score = 1000000000f - 1000f;
        ScoreManager.ChangeScore(5000);
        Assert.Equal(1000000000f, ScoreManager.score);
        Assert.Equal(5000, StatManager.totalMoneyEarned);

        ScoreManager.score = 5;
        // A negative change lowers the score from 5 to 2 but adds nothing to the earned total.
        ScoreManager.ChangeScore(-3);
        Assert.Equal(2, ScoreManager.score);
        Assert.Equal(5000, StatManager.totalMoneyEarned);
    }

    [Fact]
    public void InstrumentsEarnByThemselvesOnlyOnceTheMusicStarts () {
        EnterGame();
        ScoreManager.score = 5;
        // The guitar upgrade costs 5, leaving 0. Before Play, three seconds earn nothing.
        Run("tap guitar upgrade", "wait 3");
        Assert.Equal(0, ScoreManager.score);

        // The 2.5 second wait covers the count-in, so the 3 seconds measured after it are all
        // playing time: 3 × (1 + 2) = 9.
        Run("tap Play", "wait 2.5");
        float started = ScoreManager.score;
        Run("wait 3");
        // The drums earn 1 and the guitar 2, once a second each.
        Assert.Equal(started + 9, ScoreManager.score);
    }

    [Fact]
    public void AchievementsAreGottenOnceEachAtTenClicksAndAHundredDollars () {
        EnterGame();
        // Printed clears the output after nine taps, so only the tenth tap's message is counted.
        TapGuitar(9);
        Printed();
        TapGuitar(1);
        Assert.Single(Regex.Matches(Printed(), "Achievement gotten!"));

        // A single change of 100 gets the money achievement. With both gotten, none are left
        // unachieved.
        Run("call ScoreManager ChangeScore 100", "wait 1");
        Assert.Single(Regex.Matches(Printed(), "Achievement gotten!"));
        Assert.Equal(2, AchievementManager.achievedList.Count);
        Assert.Empty(AchievementManager.unachievedList);
    }

    [Fact]
    public void PauseSavesAndANewRunGoesOnFromTheSave () {
        EnterGame();
        // 10 minus the guitar's cost of 5 leaves 5, and nine drum taps at $1 make $14. Only the
        // taps count toward the earned total of 9.
        ScoreManager.score = 10;
        Run("tap guitar upgrade");
        for (int i = 0; i < 9; i++) {
            Run("tap drums");
        }
        Run("wait 0.1", "pause");

        NewRun();
        EnterGame();
        Assert.Contains("Money: $14.00", Program.Show());
        Assert.Equal(9, StatManager.totalMoneyEarned);
        Assert.Equal(1, Get<UpgradableObject>("guitar").currUpgradeNdx);
        Assert.True(Get<UpgradableObject>("guitar").GetComponentInChildren<MeshRenderer>().enabled);
        Printed();
        // The save kept nine clicks, so one more tap reaches ten and gets the click achievement in
        // this new run.
        Run("tap drums", "wait 0.1");
        Assert.Equal(10, StatManager.clicks);
        Assert.Contains("Achievement gotten!", Printed());
    }

    [Fact]
    public void ABrokenSaveLoadsNothingAndAnUnknownNameIsIgnored () {
        EnterGame();
        ScoreManager.score = 12;
        Run("tap guitar upgrade", "pause");
        string savePath = Path.Combine(dataPath, "gameData.dat");
        byte[] save = File.ReadAllBytes(savePath);
        // Three broken saves are tried: one with its first byte changed, one cut to 10 bytes, and
        // an empty one. Each loads as $0.00 and prints no error.
        byte[] otherMarker = (byte[])save.Clone();
        otherMarker[0] ^= 1;

        foreach (byte[] broken in new byte[][] {otherMarker, save[..10], new byte[0]}) {
            File.WriteAllBytes(savePath, broken);
            NewRun();
            EnterGame();
            Assert.Contains("Money: $0.00", Program.Show());
        }
        Assert.DoesNotContain("error", Printed());

        // The guitar's level is saved under a name that no instrument has, so it keeps its own.
        File.WriteAllBytes(savePath, Encoding.Latin1.GetBytes(Encoding.Latin1.GetString(save).Replace("guitar", "fiddle")));
        NewRun();
        EnterGame();
        Assert.Contains("Money: $7.00", Program.Show());
        Assert.Equal(0, Get<UpgradableObject>("guitar").currUpgradeNdx);
    }

    [Fact]
    public void ClearSaveRemovesTheSaveAndEveryPreference () {
        EnterGame();
        Run("pause");
        Assert.True(File.Exists(Path.Combine(dataPath, "gameData.dat")));
        // A default of -1 tells a missing preference apart from a stored one.
        Assert.Equal(1, PlayerPrefs.GetInt("AllowAds", -1));

        Run("tap Clear save");
        Assert.False(File.Exists(Path.Combine(dataPath, "gameData.dat")));
        Assert.Equal(-1, PlayerPrefs.GetInt("AllowAds", -1));
    }

    [Fact]
    public void ResetGoesBackToTheIntroAndThenToTheLastSave () {
        EnterGame();
        ScoreManager.score = 3;
        // The save holds $3 and no clicks. The $50 and the ten taps after it are not saved.
        Run("pause", "wait 2");
        ScoreManager.score = 50;
        TapGuitar(10);

        // Reset goes back to the Intro scene. Entering the game again loads the last save, not the
        // money held before the reset.
        Run("tap Reset", "wait 0.1");
        Assert.Equal("Intro", Engine.ActiveScene);
        EnterGame();
        Assert.Equal("MainGame", Engine.ActiveScene);
        Assert.Contains("Money: $3.00", Program.Show());

        // The save has no clicks, so ten more get the achievement again.
        TapGuitar(10);
        Assert.Single(AchievementManager.achievedList);
    }

    /// <summary>
    /// The 0.1 second wait lets the taps' popups pay before the caller checks the money.
    /// </summary>
    private static void TapGuitar (int taps) {
        for (int i = 0; i < taps; i++) {
            Run("tap guitar");
        }
        Run("wait 0.1");
    }
}
