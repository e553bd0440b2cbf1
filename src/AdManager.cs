/*
 * Offers rewarded video ads on a random timer and pays out score for each ad watched to the end.
 * Start, every ad outcome and every refusal launch ShowAdOption, which waits a random interval and
 * then opens AdPanel. Accepting the offer calls ShowRewardAd, which waits for the reward placement
 * and shows it. AdCallbackHandler rewards a finished view, opens AdFailedPanel on a skip or
 * failure, and restarts the timer. The user's opt-in flag is read from PlayerPrefs in Awake and
 * written back on pause and quit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
    public GameObject AdPanel;
    public GameObject AdFailedPanel;
    public AdScoreSpawner scoreSpawner;
    public UpgradableObject upgradeObject;
    public AudioSource adPopupSFX;

    private bool canShowAds;
    private bool userAllowsAds;
    private float adTimer;

    private string gameID = "YOUR_UNITY_ADS_GAME_ID";
    private string rewardZone = "rewardedVideoZone";
    private string adsKey = "AllowAds";

    /// <summary>
    /// An index is drawn uniformly, so repeated entries weight the draw: six of the 24 entries are
    /// 100, which gives a one-in-four chance of a 100x reward.
    /// </summary>
    private float[] rewardMultiplier = {100, 100, 100, 100, 100, 100,
                                        150, 150, 150, 150, 200, 200,
                                        200, 250, 250, 250, 300, 300,
                                        500, 500, 750, 1000, 5000, 10000
                                        };

    void Awake() {
        Advertisement.Initialize(gameID, false);

        // A missing key defaults to 1, so ads stay allowed until the user opts out.
        userAllowsAds = PlayerPrefs.GetInt(adsKey, 1) == 1;
    }

    void Start () {
        canShowAds = true;
        StartCoroutine(ShowAdOption());
    }

    private bool CanShowAds () {
        // The prompt opens only when both the user setting and the runtime switch allow it and
        // neither panel is already open.
        return userAllowsAds && canShowAds &&
               !AdPanel.activeSelf && !AdFailedPanel.activeSelf;
    }

    public void EnableAds (bool enable) {
        canShowAds = enable;
    }

    public void UserEnableAds (bool enable) {
        userAllowsAds = enable;
    }

    public bool UserAllowsAds () {
        return userAllowsAds;
    }

    public void ShowRewardAd () {
        StartCoroutine(ShowAdWhenReady());
    }

    public void RefuseAd () {
        StartCoroutine(ShowAdOption());
    }

    private IEnumerator ShowAdWhenReady () {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;

        while (!Advertisement.isReady(rewardZone)) {
            yield return null;
        }

        Advertisement.Show(rewardZone, options);
    }

    private void AdCallbackHandler (ShowResult result) {
        switch(result) {
            case ShowResult.Finished: AddRandomizedScore();
                break;
            case ShowResult.Skipped:
            case ShowResult.Failed: AdFailedPanel.SetActive(true);
                break;
        }

        StartCoroutine(ShowAdOption());
    }

    private void AddRandomizedScore () {
        int randNdx = Random.Range(0, rewardMultiplier.Length);

        float multiplier = rewardMultiplier[randNdx];

        // Example: a current upgrade multiplier of 3 and a drawn 150 give 450, which is both
        // spawned as text and added to the score.
        float upgradedMultiplier = upgradeObject.GetCurrMultiplier() * multiplier;

        scoreSpawner.SpawnAdScore(upgradedMultiplier);
        ScoreManager.ChangeScore(upgradedMultiplier);
    }

    private IEnumerator ShowAdOption () {
        float timer = Random.Range(45f, 160f);

        Debug.Log("Timer:" + timer.ToString());

        yield return new WaitForSeconds(timer);

        // After the 45–160 s wait, this polls every frame until showing is allowed and the default
        // placement is ready.
        while (!(CanShowAds() && Advertisement.isReady())) {
            yield return null;
        }

        AdPanel.SetActive(true);

        adPopupSFX.Play();
    }

    void OnApplicationQuit () {
        SaveUserSetting();
    }

    void OnApplicationPause (bool pauseStatus) {
        if (pauseStatus) {
            SaveUserSetting();
        }
    }

    private void SaveUserSetting () {
        int userAllows = userAllowsAds ? 1 : 0;
        PlayerPrefs.SetInt(adsKey, userAllows);
    }
}
