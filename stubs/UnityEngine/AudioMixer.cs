// Stand-in for Unity's audio mixer: exposed float parameters and snapshots, no sound.
using System.Collections.Generic;

namespace UnityEngine.Audio;

public class AudioMixer : Object {
    // The exposed parameters by name.
    public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
    public AudioMixerSnapshot currentSnapshot { get; internal set; }

    public bool SetFloat (string name, float value) {
        bool exposed = parameters.ContainsKey(name);
        if (exposed) {
            parameters[name] = value;
        }
        return exposed;
    }

    public bool GetFloat (string name, out float value) => parameters.TryGetValue(name, out value);
}

public class AudioMixerSnapshot : Object {
    public AudioMixer audioMixer;

    public void TransitionTo (float timeToReach) {
        audioMixer.currentSnapshot = this;
    }
}
