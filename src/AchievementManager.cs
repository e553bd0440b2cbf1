/*
 * Tracks achievements as conditions over the static counters in StatManager, and checks every
 * pending one each frame. Awake builds both static lists and registers the two conditions. Update
 * fires each condition that holds, moves it to the achieved list, and then prunes the pending
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class Achievement {
    public Func<bool> condition;
    private bool achieved;

    public Achievement (Func<bool> _condition) {
        condition = _condition;
        achieved = false;
    }

    public void achieve () {
        achieved = true;

        Debug.Log("Achievement gotten!");
    }

    public bool IsAchieved () {
        return achieved;
    }
}

public class AchievementManager : MonoBehaviour {
    public static List<Achievement> unachievedList;
    public static List<Achievement> achievedList;

    // CONDITIONS
    Achievement tenClicks = new Achievement(() => StatManager.clicks >= 10);
    Achievement oneHundredDollars = new Achievement(() => StatManager.totalMoneyEarned >= 100);

	void Awake () {
        unachievedList = new List<Achievement>();
        achievedList = new List<Achievement>();
        unachievedList.Add(tenClicks);
        unachievedList.Add(oneHundredDollars);
	}

    void Update () {
        unachievedList.ForEach((achievement) => {
            if (achievement.condition()) {
                achievement.achieve();
                achievedList.Add(achievement);
            }
        });

        // Removal waits until ForEach has finished, because changing a List while ForEach walks it
        // throws; IsAchieved marks which entries to drop.
        unachievedList.RemoveAll((achievement) => achievement.IsAchieved());
    }
}
