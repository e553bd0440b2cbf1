using UnityEngine;

[RequireComponent (typeof (UpgradableObject))]
public class AutoScorer : MonoBehaviour {
    private UpgradableObject upgradable;
    private float elapsed;

    // Seconds
    [Range(0, 10)]
    public float interval = 1f;

    void Start () {
        upgradable = GetComponent<UpgradableObject>();
    }

    void Update () {
        // Only runs while enabled, so nothing is earned before the music starts.
        elapsed += Time.deltaTime;

        if (elapsed >= interval) {
            elapsed -= interval;
            ScoreManager.ChangeScore(upgradable.GetCurrMultiplier());
        }
    }
}
