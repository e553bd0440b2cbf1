/*
 * Starts a single instrument track when the drummer's MusicStarter state is entered, scheduling it
 * on the DSP clock startTime seconds ahead for a sample-accurate start. Any AutoScorer stays
 * disabled until then, and the guard plus the unsubscribe make the start happen once.
 */
using UnityEngine;

public class StartMusic : MonoBehaviour {
    private bool isPlaying;

    [Range(0, 10)]
    public double startTime = 0.16;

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
        if (!isPlaying) {
            GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime + startTime);
            GetComponentInChildren<Animator>().SetBool("isPlaying", true);

            if (autoScorer) {
                autoScorer.enabled = true;
            }

            isPlaying = true;
            musicStarter.StartPlaying -= this.StartPlaying;
        }
    }
}
