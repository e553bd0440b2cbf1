/*
 * Plays the assigned drumstick sound each time drumstick_clap is called.
 */
using UnityEngine;

public class DrumstickEventTrigger : MonoBehaviour {
    public AudioSource drumstickSFX;

    public void drumstick_clap () {
        drumstickSFX.Play();
    }
}
