/*
 * Animates a floating score label. It drifts the label along up plus forward each frame, fades the
 * text and sprite alpha after fadeDelay, and destroys the label after lifeSpan seconds.
 */
using UnityEngine;

public class ScoredText : MonoBehaviour {
    private MeshRenderer text;
    private SpriteRenderer sprite;

    // Seconds
    [Range(0, 1)]
    public float lifeSpan = 0.5f;

    [Range(0, 0.95f)]
    public float fadeDelay = 0.3f;

    [Range(0, 0.1f)]
    public float moveSpeed = 0.01f;

    private float timePassed;
    private Color tempColor;

	void Start () {
        timePassed = 0;
        text = GetComponent<MeshRenderer>();
        sprite = GetComponentInChildren<SpriteRenderer>();
        Destroy(gameObject, lifeSpan);
	}

    void Update () {
        timePassed += Time.deltaTime;
        transform.position += (transform.up + transform.forward) * moveSpeed;

        if (timePassed > fadeDelay) {
            // The fade runs linearly from fadeDelay to lifeSpan: with 0.3 and 0.5, at 0.4 s the
            // progress is 0.5 and the alpha is 0.5.
            float fadeProgress = (timePassed - fadeDelay) / (lifeSpan-fadeDelay);
            ModifyRendererAlpha(text, Mathf.Lerp(1f, 0f, fadeProgress));
            ModifyRendererAlpha(sprite, Mathf.Lerp(1f, 0f, fadeProgress));
        }
    }

    private void ModifyRendererAlpha (Renderer renderer, float newAlpha) {
        // Reading renderer.material gives this renderer its own material instance, so fading one
        // label leaves others unchanged.
        tempColor = renderer.material.color;
        tempColor.a = newAlpha;
        renderer.material.color = tempColor;
    }
}
