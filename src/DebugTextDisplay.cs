/*
 * Shows Application.persistentDataPath, the folder that holds SaveManager's save file, on an
 * attached Text if one is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugTextDisplay : MonoBehaviour {
    private Text display;

    void Start () {
        display = GetComponent<Text>();

        if (display) {
            display.text = Application.persistentDataPath;
        }
    }
}
