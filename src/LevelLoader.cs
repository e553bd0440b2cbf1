/*
 * Loads MainGame in the background with scene activation held back. It raises OnLevelLoaded once
 * the load is ready and activates the scene on a tap after that.
 */
using UnityEngine;
using System.Collections;

public delegate void LevelStateChange ();

public class LevelLoader : MonoBehaviour {
    public event LevelStateChange OnLevelLoaded;
    public event LevelStateChange OnLevelActivated;

    private AsyncOperation loadAsync;
    private bool isLoading;

	void Start () {
        loadAsync = null;
        StartCoroutine("LoadGame");
        isLoading = true;
	}

    public void OnIntroScreenTap () {
        // Taps that arrive before loading is done are ignored.
        if (!isLoading) {
            loadAsync.allowSceneActivation = true;
            if (OnLevelActivated != null) {
                OnLevelActivated();
            }
        }
    }

    private IEnumerator LoadGame () {
        loadAsync = Application.LoadLevelAsync("MainGame");

        loadAsync.allowSceneActivation = false;
        yield return loadAsync;
    }

    void Update () {
        if (isLoading) {
            float progress = loadAsync != null ? loadAsync.progress : 0;

            // With activation disabled, Unity stops the reported progress at 0.9, so that value
            // marks the load as complete.
            if (progress >= 0.9f) {
                isLoading = false;
                if (OnLevelLoaded != null) {
                    OnLevelLoaded();
                }
            }
        }
    }
}
