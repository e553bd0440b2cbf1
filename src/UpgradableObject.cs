using UnityEngine;

public delegate void ObjectUpgraded ();

public class UpgradableObject : MonoBehaviour {
    public event ObjectUpgraded OnObjectUpgrade;

    /// <summary>
    /// What a tap earns at each level; a level of 0 leaves the object hidden.
    /// </summary>
    public float[] multipliers = {1f};

    /// <summary>
    /// The price of reaching each level; the first entry is never paid.
    /// </summary>
    public float[] upgradeCosts = {0f};

    // Restored by SaveManager in its Awake, so it is never reset here.
    public int currUpgradeNdx;

    public float GetCurrMultiplier () {
        return multipliers[currUpgradeNdx];
    }

    /// <summary>
    /// Buys the next level when there is one and the money covers it; otherwise nothing changes.
    /// </summary>
    public void Upgrade () {
        int nextNdx = currUpgradeNdx + 1;

        if (nextNdx < multipliers.Length && ScoreManager.score >= upgradeCosts[nextNdx]) {
            ScoreManager.ChangeScore(-upgradeCosts[nextNdx]);
            currUpgradeNdx = nextNdx;

            if (OnObjectUpgrade != null) {
                OnObjectUpgrade();
            }
        }
    }
}
