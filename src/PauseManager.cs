/*
 * Pausing and unpausing blend the audio mixer to the paused or normal snapshot over a quarter
 * second.
 */
using UnityEngine;
using UnityEngine.Audio;

public class PauseManager : MonoBehaviour {
    public AudioMixerSnapshot normalAudio;
    public AudioMixerSnapshot pausedAudio;

    public void Pause () {
        pausedAudio.TransitionTo(0.25f);
    }

    public void Unpause () {
        normalAudio.TransitionTo(0.25f);
    }
}
