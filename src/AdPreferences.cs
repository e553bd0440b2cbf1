/*
 * Sets the attached Toggle from AdManager's preference in Start, after AdManager's Awake has
 * loaded that preference from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class AdPreferences : MonoBehaviour {
    private Toggle checkbox;

    public AdManager adMgr;

    void Start () {
        checkbox = GetComponent<Toggle>();
        checkbox.isOn = adMgr.UserAllowsAds();
    }
}
