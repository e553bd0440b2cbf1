/*
 * Handles a click on an upgradable object. It adds the object's current multiplier to the score,
 * spawns a floating label from a child spawner, counts the click, and sets the flag that keeps
 * click-gated audio playing.
 */
using UnityEngine;

[RequireComponent (typeof (UpgradableObject))]
public class ClickScorer : MonoBehaviour {
    private UpgradableObject upgrade;

    private ScoredTextSpawner spawner;

    void Start () {
        upgrade = GetComponent<UpgradableObject>();
        spawner = GetComponentInChildren<ScoredTextSpawner>();
    }

    public void Click () {
        float multiplier = upgrade.GetCurrMultiplier();
        ScoreManager.ChangeScore(multiplier);
        spawner.SpawnScoreText(multiplier);


        // Add to statistics
        StatManager.AddClick();

        // Check whether or not to play sound
        AudioManager.AddClick();
    }
}
