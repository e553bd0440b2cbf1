/*
 * Keeps the intro audio alive across the scene switch. Once LevelLoader activates the next level,
 * it lowers the volume by fadeRate each frame until silent and then destroys itself; starting from
 * 1 at 0.02 per frame, that takes 50 frames.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (LevelLoader), typeof (AudioSource))]
public class IntroAudioManager : MonoBehaviour {
    [Range(0, 0.1f)]
    public float fadeRate;

    private AudioSource audioSource;

	void Start () {
        DontDestroyOnLoad(transform.gameObject);

        audioSource = GetComponent<AudioSource>();
        GetComponent<LevelLoader>().OnLevelActivated += this.BeginFadeAudio;
	}

    private void BeginFadeAudio () {
        StartCoroutine("FadeAudio");
    }

    private IEnumerator FadeAudio () {
        while (audioSource.volume > 0) {
            audioSource.volume -= fadeRate;

            yield return null;
        }

        Destroy(gameObject);
    }
}
