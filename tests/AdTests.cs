/*
 * Drives ad offers through the console player and checks them by what it prints and by the state
 * of the panels. Each test enters the game, then waits out the countdown that the player printed
 * as "Timer:" and checks the offer panel, its locked buttons, the reward paid, the failed-ad panel
 * and the settings that stop offers.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdTests : PlayerTest {
    private static GameObject Panel => Get<AdManager>("AdManager").AdPanel;

    // Waits until just past the time that the last countdown drew.
    private void WaitForOffer (float margin) {
        // With RightToLeft, Match finds the last Timer value printed. The value is parsed and
        // written back in the invariant culture so the wait command reads it the same in any
        // locale.
        Match timer = Regex.Match(Printed(), @"Timer:([\d.]+)", RegexOptions.RightToLeft);
        Run("wait " + (float.Parse(timer.Groups[1].Value, CultureInfo.InvariantCulture) + margin).ToString(CultureInfo.InvariantCulture));
    }

    [Fact]
    public void AnOfferComesOnItsTimerAndItsButtonsWaitBeforeTheyWork () {
        EnterGame();
        GameObject panel = Panel;
        // A margin of -0.3 stops just before the offer is due, and the next 0.5 seconds pass it by
        // 0.2.
        WaitForOffer(-0.3f);
        Assert.False(panel.activeSelf);
        Run("wait 0.5");
        Assert.True(panel.activeSelf);
        Assert.True(Get<AdManager>("AdManager").adPopupSFX.isPlaying);

        // Right after the offer, No is not interactable yet, so this tap leaves the panel open;
        // 1.5 seconds later the same tap closes it.
        Run("tap No");
        Assert.True(panel.activeSelf);
        Run("wait 1.5", "tap No");
        Assert.False(panel.activeSelf);
        Assert.Equal(0, ScoreManager.score);

        // The next countdown is drawn, and its offer locks the buttons again.
        WaitForOffer(0.2f);
        Assert.True(panel.activeSelf);
        Assert.False(Get<Button>("No").interactable);
    }

    [Fact]
    public void AWatchedAdPaysTheMultiplierTimesADrawnReward () {
        EnterGame();
        ScoreManager.score = 10;
        Run("tap drums upgrade");
        WaitForOffer(1.6f);
        Run("tap Watch");
        // The drums upgrade has raised the multiplier to 2, so half the score must be one of the
        // listed rewards.
        Assert.Contains(ScoreManager.score / 2, new float[] {100, 150, 200, 250, 300, 500, 750, 1000, 5000, 10000});
        Assert.Contains("Timer:", Printed());

        GameObject popup = GameObject.Find("ScoredText(Clone)");
        // The ad's popup is drawn at five times scale and is about half faded one second in.
        Assert.Equal(5f, popup.transform.localScale.x);
        Assert.Equal("$" + ScoreManager.score.ToString("F2"), popup.GetComponent<TextMesh>().text);
        Run("wait 1");
        Assert.InRange(popup.GetComponent<MeshRenderer>().material.color.a, 0.4f, 0.6f);
        Run("wait 0.6");
        Assert.Null(GameObject.Find("ScoredText(Clone)"));
    }

    [Fact]
    public void ASkippedAdPaysNothingAndHoldsOffersUntilItsPanelCloses () {
        EnterGame();
        WaitForOffer(1.6f);
        Run("ad skipped", "tap Watch");
        GameObject failed = Get<AdManager>("AdManager").AdFailedPanel;
        Assert.True(failed.activeSelf);
        Assert.Equal(0, ScoreManager.score);

        // While the failed panel is open, the next countdown runs out without an offer. Closing
        // that panel with OK brings the held offer within 0.1 seconds.
        WaitForOffer(0.2f);
        Assert.False(Panel.activeSelf);
        Run("tap OK", "wait 0.1");
        Assert.False(failed.activeSelf);
        Assert.True(Panel.activeSelf);
    }

    [Fact]
    public void TheAdsSettingAndEnableAdsStopOffersAndTheSettingIsSaved () {
        EnterGame();
        GameObject panel = Panel;
        Assert.True(Get<Toggle>("Ads").isOn);
        // With the toggle off, even a long wait brings no offer.
        Run("toggle Ads", "wait 161");
        Assert.False(panel.activeSelf);

        // EnableAds false stops offers even with the toggle back on, and EnableAds true brings one
        // within 0.1 seconds.
        Run("toggle Ads", "call AdManager EnableAds false", "wait 1");
        Assert.False(panel.activeSelf);
        Run("call AdManager EnableAds true", "wait 0.1");
        Assert.True(panel.activeSelf);

        // Pause saves the toggle's off state, and a new run reads it back.
        Run("toggle Ads", "pause");
        NewRun();
        EnterGame();
        Assert.False(Get<Toggle>("Ads").isOn);
    }
}
