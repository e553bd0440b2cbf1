/*
 * Checks how the game starts: the intro ignores taps until MainGame has loaded, then opens at zero
 * money. Also checks that upgrades are bought only when the money covers the next level's price.
 */
using UnityEngine;
using Xunit;

public class StartTests : PlayerTest {
    [Fact]
    public void IntroTapBeforeLoadIsIgnoredThenMainGameOpensAtZero () {
        // At 0.2 seconds MainGame has not loaded yet, so this tap does nothing. The tap after it
        // enters the game.
        Run("tap IntroScreen", "wait 0.2");
        Assert.Equal("Intro", Engine.ActiveScene);

        Run("tap IntroScreen", "wait 0.1");
        Assert.Contains("Scoreboard: text \"Money: $0.00\"", Program.Show());
    }

    [Fact]
    public void UpgradeBuysTheNextLevelOnlyWhenTheMoneyCoversIt () {
        EnterGame();
        UpgradableObject guitar = Get<UpgradableObject>("guitar");
        MeshRenderer guitarMesh = guitar.GetComponentInChildren<MeshRenderer>();

        ScoreManager.score = 4;
        Run("tap guitar upgrade", "wait 0.1");
        Assert.Equal(4, ScoreManager.score);
        Assert.False(guitarMesh.enabled);

        // The guitar's first level costs 5: $4 buys nothing, while $6 leaves $1. The purchase
        // shows the guitar and unmutes it, and the spending is not counted as earnings.
        ScoreManager.score = 6;
        Run("tap guitar upgrade", "wait 0.1");
        Assert.Equal(1, ScoreManager.score);
        Assert.Equal(2, guitar.GetCurrMultiplier());
        Assert.True(guitarMesh.enabled);
        Assert.False(guitar.GetComponent<AudioSource>().mute);
        Assert.Equal(0, StatManager.totalMoneyEarned);

        // The keys show through SoundPlay: their sprite appears and their track plays unmuted.
        ScoreManager.score = 25;
        Run("tap keys upgrade", "wait 10");
        Assert.True(Get<SpriteRenderer>("keys").enabled);
        Assert.True(Get<AudioSource>("keys").isPlaying);
        Assert.False(Get<AudioSource>("keys").mute);

        // At the last level nothing more is sold.
        UpgradableObject drums = Get<UpgradableObject>("drums");
        // Setting the drums to their last level means the tap buys nothing and the $1000 stays.
        drums.currUpgradeNdx = drums.multipliers.Length - 1;
        ScoreManager.score = 1000;
        Run("tap drums upgrade");
        Assert.Equal(1000, ScoreManager.score);
    }
}
