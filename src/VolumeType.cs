/// <summary>
/// Each member name is both a mixer parameter name and a PlayerPrefs key.
/// </summary>
public enum VolumeType {
    userMusicVolume,
    userSFXVolume
}
