/*
 * Keeps the button non-interactable for delayActiveTime seconds each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(Button))]
public class DelayActiveButton : MonoBehaviour {
    private Button button;

    [Range (0, 10)]
    public float delayActiveTime = 1.5f;

    void Awake () {
        button = GetComponent<Button>();
        button.interactable = false;
    }

    void OnEnable () {
        // This is repeated on every enable so the delay applies again after an earlier activation.
        button.interactable = false;

        StartCoroutine(ActivateDelayed());
    }

    private IEnumerator ActivateDelayed () {
        yield return new WaitForSeconds(delayActiveTime);

        button.interactable = true;
    }
}
