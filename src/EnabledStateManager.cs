/*
 * Hides the renderer and mutes the audio of an instrument whose multiplier is zero at Start. It
 * then re-evaluates on the first upgrade event and unsubscribes.
 */
using UnityEngine;

[RequireComponent (typeof (UpgradableObject))]
public class EnabledStateManager : MonoBehaviour {
    private UpgradableObject upgradable;

    private MeshRenderer objRenderer;

    void Start () {
        upgradable = GetComponent<UpgradableObject>();
        objRenderer = GetComponentInChildren<MeshRenderer>();

        // Objects already above zero at Start are left as the scene set them.
        if (!IsEnabled()) {
            upgradable.OnObjectUpgrade += EnableObjectOnUpgrade;
            EnableObject();
        }
    }

    private bool IsEnabled () {
        return upgradable.GetCurrMultiplier() > 0;
    }

    private void EnableObjectOnUpgrade () {
        EnableObject();
        upgradable.OnObjectUpgrade -= EnableObjectOnUpgrade;
    }

    private void EnableObject () {
        bool isEnabled = IsEnabled();

        objRenderer.enabled = isEnabled;
        GetComponent<AudioSource>().mute = !isEnabled;
    }
}
