/*
 * Holds the money balance in a static field and caps it at one billion. Update refreshes the
 * scoreboard text whenever ChangeScore has flagged a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
    public Text scoreboard;
    public static float score;

    private static float maxScore = 1000000000f;

    private static bool scoreChanged;

    // Cleared as the scene goes, not in Awake, which may run after SaveManager's Awake loads the save.
    void OnDestroy () {
        score = 0;
    }

	void Start () {
		scoreboard.text = "Money: $" + score.ToString("F2");
        scoreChanged = false;
	}

    void Update () {
        if (scoreChanged && scoreboard) {
            scoreboard.text = "Money: $" + score.ToString("F2");
            scoreChanged = false;
        }
    }

    public static void ChangeScore (float amount) {
        if (score + amount > maxScore) {
            score = maxScore;
        } else {
            score += amount;
        }

        scoreChanged = true;

        // Only non-negative amounts count as earnings, and the full amount counts even when the
        // cap cut it: at 999,999,950, adding 100 caps the score but adds 100 to the total.
        if (amount >= 0) {
            StatManager.AddMoneyEarned(amount);
        }
    }
}
