/*
 * Checks what the player is shown and heard: the intro's fade and music, the band's count-in and
 * playing, the crowd's fade, the muting of drums between taps, saved volumes and the pause
 * snapshots. Tests read the state of animators, audio sources and the shared mixer after timed
 * waits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShowTests : PlayerTest {
    [Fact]
    public void IntroShowsTheSaveFolderFadesThePromptInAndTheMusicOut () {
        Assert.Equal(dataPath, Get<Text>("DebugText").text);
        // 0.2 seconds in, the prompt's fade has only just begun; 1.2 seconds in it is fully shown.
        Run("wait 0.2");
        Image prompt = Get<Image>("Prompt");
        Assert.InRange(prompt.alpha, 0f, 0.2f);
        Run("wait 1");
        Assert.Equal(1f, prompt.alpha);

        AudioSource music = Get<AudioSource>("IntroScreenManager");
        // The tap shows Loading at once. The intro music then fades out, and its manager is gone
        // within two seconds.
        Run("tap IntroScreen");
        Assert.NotNull(GameObject.Find("Loading"));
        Run("wait 0.1");
        Assert.Equal(0.92f, music.volume, 3);
        Run("wait 2");
        Assert.Null(GameObject.Find("IntroScreenManager"));
    }

    [Fact]
    public void PlayCountsInThenTheBandStartsOnceAndTheCrowdFades () {
        EnterGame();
        // Play starts the drummer's count-in with its drumstick sound and sets isPlaying on the
        // keys model.
        Run("tap Play", "wait 0.1");
        Assert.Equal("countIn", Get<Animator>("drummer").state.name);
        Assert.True(Get<DrumstickEventTrigger>("drummer").drumstickSFX.isPlaying);
        Assert.True(InstrumentManager.IsPlaying());
        Assert.Equal(true, Get<Animator>("keys model").parameters["isPlaying"]);

        AudioSource drums = Get<AudioSource>("drums"), guitar = Get<AudioSource>("guitar"), crowd = Get<AudioSource>("crowd");
        // By 2.3 seconds the drums are playing and the crowd is fading, and by 4.3 seconds the
        // crowd has stopped.
        Run("wait 2.2");
        Assert.True(drums.isPlaying);
        Assert.True(crowd.isPlaying && crowd.volume < 1f);
        Run("wait 2");
        Assert.False(crowd.isPlaying);

        // A second entry into the playing state restarts nothing; the guitar goes on clip after clip.
        float drumsTime = drums.time;
        Run("call drummer SetTrigger countIn", "wait 2.5");
        Assert.True(drums.time > drumsTime);
        Assert.True(guitar.isPlaying);
    }

    [Fact]
    public void CrowdStopsAtOnceWithNoFadeLength () {
        EnterGame();
        // With a fade length of 0, the crowd stops without fading and its volume stays at 1.
        Get<CrowdApplause>("crowd").fadeLength = 0f;
        Run("tap Play", "wait 2.1");
        Assert.False(Get<AudioSource>("crowd").isPlaying);
        Assert.Equal(1f, Get<AudioSource>("crowd").volume);
    }

    [Fact]
    public void DrumsAreMutedInEachHalfSecondWithoutATapAlsoAfterTheirLoop () {
        EnterGame();
        Run("tap Play", "wait 2.5");
        AudioSource drums = Get<AudioSource>("drums");
        // Half a second or more without a drum tap mutes the drums, and a tap unmutes them for the
        // next half second.
        Run("wait 0.6");
        Assert.True(drums.mute);
        Run("tap drums", "wait 0.5");
        Assert.False(drums.mute);
        // Seven seconds runs past the end of the drum loop, and muting still works after it.
        Run("wait 7");
        Assert.True(drums.mute);
        Run("tap drums", "wait 0.5");
        Assert.False(drums.mute);
    }

    [Fact]
    public void VolumesAreSavedOnPauseAndComeBackInTheNextRun () {
        EnterGame();
        // Call and get print the mixer's user volume. Pause saves it, and the next run sets it
        // back on the shared mixer.
        Run("call AudioLevelManager SetUserVolume userMusicVolume -20");
        Printed();
        Run("call AudioLevelManager GetUserVolume userMusicVolume");
        Assert.Equal("-20", Printed().Trim());

        Run("pause");
        NewRun();
        EnterGame();
        Assert.Equal(-20f, Scenes.mixer.parameters["userMusicVolume"]);
    }

    [Fact]
    public void PauseAndResumeSwitchSnapshotsWithAClickSound () {
        EnterGame();
        // Pause switches the mixer to the Paused snapshot and plays a one-shot click, which is
        // removed within 0.3 seconds.
        Run("tap Pause");
        Assert.Equal("Paused", Scenes.mixer.currentSnapshot.name);
        Assert.True(Get<AudioSource>("One shot audio").isPlaying);
        Run("wait 0.3");
        Assert.Null(GameObject.Find("One shot audio"));
        Run("tap Resume");
        Assert.Equal("Normal", Scenes.mixer.currentSnapshot.name);
    }
}
