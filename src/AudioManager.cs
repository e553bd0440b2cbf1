/*
 * Mutes this audio source in half-second slices unless ClickScorer reported a click, through the
 * static AddClick flag, during the slice before.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    private float clickCheckTimer;

    private static bool wasClicked;

    private float baseInterval = 0.5f;
    private AudioSource audioSource;

	void Start () {
        clickCheckTimer = baseInterval;
        wasClicked = false;

        audioSource = GetComponent<AudioSource>();
        audioSource.PlayScheduled(10);
	}

	void Update () {
        // At each boundary the flag decides muting for the coming slice and is then cleared; for
        // example, at time 0.6 the check fires and the next boundary becomes 1.0.
        if (audioSource.time > clickCheckTimer) {
            ResetAudio();
            clickCheckTimer += baseInterval;
        }
        else if (audioSource.time < baseInterval && clickCheckTimer > baseInterval) {
            clickCheckTimer = baseInterval;
        }
	}

    private void ResetAudio () {
        audioSource.mute = !wasClicked;
        wasClicked = false;
    }

    public static void AddClick () {
        wasClicked = true;
    }
}
