/*
 * Applies, exposes and saves the user's music and SFX volumes on an AudioMixer. Each VolumeType
 * name serves as both the exposed mixer parameter and the PlayerPrefs key. Saved values are
 * applied in Start, and the current mixer values are written back on pause and quit.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioLevelManager : MonoBehaviour {
    public AudioMixer mixer;

    void Start () {
        InitVolume(VolumeType.userMusicVolume);
        InitVolume(VolumeType.userSFXVolume);
    }

    private void InitVolume (VolumeType volumeType) {
        // If nothing has been saved, the parameter is set to 0.
        float savedVolume = PlayerPrefs.GetFloat(volumeType.ToString(), 0f);

        SetUserVolume(volumeType, savedVolume);
    }

    public void SetUserVolume (VolumeType volumeType, float volume) {
        mixer.SetFloat(volumeType.ToString(), volume);
    }

    public float GetUserVolume (VolumeType volumeType) {
        float volume;

        mixer.GetFloat(volumeType.ToString(), out volume);

        return volume;
    }

    void OnApplicationPause (bool pauseStatus) {
        if (pauseStatus) {
            SavePrefs();
        }
    }

    void OnApplicationQuit () {
        SavePrefs();
    }

    private void SavePrefs () {
        SavePref(VolumeType.userMusicVolume);
        SavePref(VolumeType.userSFXVolume);
    }

    private void SavePref (VolumeType keyType) {
        float volume;
        mixer.GetFloat(keyType.ToString(), out volume);

        PlayerPrefs.SetFloat(keyType.ToString(), volume);
    }
}
