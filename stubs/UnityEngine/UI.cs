// Stand-in for Unity's UI: state and listeners only; the host presses buttons and flips toggles.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Text : Behaviour {
    public string text = "";
}

public class Image : Behaviour {
    private float fromAlpha = 1f, toAlpha = 1f, fadeLength, fadeTime;

    // The alpha that the fade has reached.
    public float alpha => fadeTime >= fadeLength ? toAlpha : Mathf.Lerp(fromAlpha, toAlpha, fadeTime / fadeLength);

    public void CrossFadeAlpha (float targetAlpha, float duration, bool ignoreTimeScale) {
        fromAlpha = alpha;
        toAlpha = targetAlpha;
        fadeLength = duration;
        fadeTime = 0f;
    }

    internal override void Tick (float deltaTime) {
        fadeTime += deltaTime;
    }
}

public class Button : Behaviour {
    public bool interactable = true;
    public UnityEvent onClick = new UnityEvent();

    // The event system's part: a press does nothing on an inactive or non-interactable button.
    public bool Press () {
        bool pressed = gameObject.activeInHierarchy && enabled && interactable;
        if (pressed) {
            onClick.Invoke();
        }
        return pressed;
    }
}

public class Toggle : Behaviour {
    private bool on = true;

    public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

    // A change of value tells the listeners.
    public bool isOn {
        get => on;
        set {
            if (on != value) {
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
