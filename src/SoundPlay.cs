/*
 * Schedules this object's audio and shows its sprite only once its upgrade multiplier is above
 * zero.
 */
using UnityEngine;

[RequireComponent (typeof (UpgradableObject))]
public class SoundPlay : MonoBehaviour {
    private UpgradableObject upgradable;
    private SpriteRenderer spriteR;

    private bool isMuted;

    // Use this for initialization
    void Start() {
        upgradable = GetComponent<UpgradableObject>();
        GetComponent<AudioSource>().PlayScheduled(10);

        spriteR = GetComponent<SpriteRenderer>();
        spriteR.enabled = upgradable.GetCurrMultiplier() > 0;
    }

    // Update is called once per frame
    void Update() {
        // This is checked every frame, so an upgrade shows the sprite and applies isMuted to the
        // audio without needing an event; nothing here hides the sprite again.
        if (upgradable.GetCurrMultiplier() > 0) {
            GetComponent<AudioSource>().mute = isMuted;
            spriteR.enabled = true;
        }
    }
}
