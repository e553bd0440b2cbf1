/*
 * Plays the click clip through a temporary source at this object's position.
 */
using UnityEngine;

public class ButtonClickSFX : MonoBehaviour {
    public AudioClip sfxClip;

    public void PlayButtonClickEffect () {
        AudioSource.PlayClipAtPoint(sfxClip, transform.position);
    }
}
