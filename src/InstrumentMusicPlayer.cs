/*
 * Starts endless random music for an instrument when the drummer's MusicStarter state is entered.
 * Any AutoScorer on the object stays disabled until that moment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (AudioSource))]
public class InstrumentMusicPlayer : MonoBehaviour {
    public List<AudioClip> musicClips;

    private bool isPlaying;

    [Range(0, 10)]
    public float startTime = 0.16f;

    private MusicStarter musicStarter;
    private AutoScorer autoScorer;

    void Start () {
        autoScorer = GetComponent<AutoScorer>();
        if (autoScorer) {
            autoScorer.enabled = false;
        }

        musicStarter = GameObject.Find("drummer").GetComponent<Animator>().GetBehaviour<MusicStarter>();
        musicStarter.StartPlaying += this.StartPlaying;
    }

    public void StartPlaying () {
        // The guard and the unsubscribe together make the start happen once, even if the event
        // fires again.
        if (!isPlaying) {
            StartCoroutine("PlayRandomClips");
            GetComponentInChildren<Animator>().SetBool("isPlaying", true);

            if (autoScorer) {
                autoScorer.enabled = true;
            }

            isPlaying = true;
            musicStarter.StartPlaying -= this.StartPlaying;
        }
    }

    private IEnumerator PlayRandomClips () {
        yield return new WaitForSeconds(startTime);

        AudioSource source = GetComponent<AudioSource>();

        while (true) {
            // Random.Range with ints excludes its upper bound, so any index from 0 to Count-1 can
            // be drawn. Each wait matches the chosen clip's length, so clips play back to back
            // after the startTime delay.
            source.clip = musicClips[Random.Range(0, musicClips.Count)];
            source.Play();
            yield return new WaitForSeconds(source.clip.length);
        }
    }
}
