/*
 * Drives the intro screen images from LevelLoader events. It shows the tap prompt when loading
 * completes and swaps it for the loading image once the level is activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroPrompt : MonoBehaviour {
    public Image prompt;
    public Image loading;

    private LevelLoader loader;

	void Start () {
        loader = GameObject.Find("IntroScreenManager").GetComponent<LevelLoader>();

        loader.OnLevelLoaded += SetPrompt;
        loader.OnLevelActivated += SetLoading;
	}

    private void SetPrompt () {
        prompt.gameObject.SetActive(true);
        // Alpha is set to 0 instantly first, so the one-second fade to 1 starts from invisible.
        prompt.CrossFadeAlpha(0, 0, false);
        prompt.CrossFadeAlpha(1, 1, false);
    }

    private void SetLoading () {
        prompt.gameObject.SetActive(false);
        loading.gameObject.SetActive(true);
    }
}
