/*
 * Holds game-wide click and earnings totals as static fields, updated by ClickScorer and
 * ScoreManager and saved by SaveManager.
 */
using UnityEngine;

public class StatManager : MonoBehaviour {
    public static int clicks;

    public static float totalMoneyEarned;

    public static void AddClick () {
        clicks++;
    }

    public static void AddMoneyEarned (float amount) {
        totalMoneyEarned += amount;
    }
}
