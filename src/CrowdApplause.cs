/*
 * Fades out and stops this object's applause the first time the drummer's MusicStarter state is
 * entered, then unsubscribes so later entries do nothing.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (AudioSource))]
public class CrowdApplause : MonoBehaviour {
    private MusicStarter musicStarter;

    [Range(0, 5)]
    public float fadeLength;

    void Start () {
        musicStarter = GameObject.Find("drummer").GetComponent<Animator>().GetBehaviour<MusicStarter>();
        musicStarter.StartPlaying += this.FadeApplause;
    }

    private void FadeApplause () {
        StartCoroutine("FadeSound");
        musicStarter.StartPlaying -= this.FadeApplause;
    }

    private IEnumerator FadeSound () {
        AudioSource applause = GetComponent<AudioSource>();
        float startVolume = applause.volume;
        float elapsed = 0f;

        // The fade is linear over fadeLength seconds: with 2 s the volume is half its starting
        // value after 1 s, and with 0 the loop is skipped and the sound stops at once.
        while (elapsed < fadeLength) {
            float fadeProgress = elapsed / fadeLength;
            applause.volume = Mathf.Lerp(startVolume, 0f, fadeProgress);

            yield return null;

            elapsed += Time.deltaTime;
        }

        applause.Stop();
    }
}
