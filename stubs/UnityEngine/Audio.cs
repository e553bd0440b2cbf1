// Stand-in for Unity's audio: sources keep time and state by the frame clock; no sound device.
namespace UnityEngine;

public class AudioClip : Object {
    public float length { get; }

    public AudioClip (string name, float length) {
        this.name = name;
        this.length = length;
    }
}

public static class AudioSettings {
    public static double dspTime { get; internal set; }
}

public class AudioSource : Behaviour {
    private float sourceVolume = 1f;
    private double scheduledAt = -1;

    public AudioClip clip;
    public bool loop, mute;
    public float time;
    public bool isPlaying { get; private set; }

    public float volume {
        get => sourceVolume;
        set => sourceVolume = Mathf.Clamp01(value);
    }

    public void Play () => PlayScheduled(AudioSettings.dspTime);

    // Starts from the clip's beginning once the DSP clock reaches the given time.
    public void PlayScheduled (double dspTime) {
        Stop();
        scheduledAt = dspTime;
        Tick(0f);
    }

    public void Stop () {
        isPlaying = false;
        scheduledAt = -1;
        time = 0f;
    }

    // Plays on a temporary object that is destroyed once the clip is over.
    public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
        GameObject oneShot = new GameObject("One shot audio");
        oneShot.transform.position = position;
        AudioSource source = oneShot.AddComponent<AudioSource>();
        source.clip = clip;
        source.Play();
        Destroy(oneShot, clip.length);
    }

    internal override void Tick (float deltaTime) {
        if (scheduledAt >= 0 && AudioSettings.dspTime >= scheduledAt) {
            time = (float)(AudioSettings.dspTime - scheduledAt);
            scheduledAt = -1;
            isPlaying = true;
        } else if (isPlaying && (time += deltaTime) >= clip.length) {
            if (loop) {
                time -= clip.length;
            } else {
                Stop();
            }
        }
    }
}
