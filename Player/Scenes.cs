/*
 * Builds the intro and main-game scenes in code for the engine to load by build index. The engine
 * wakes the created objects only after a build method returns, in creation order. BuildMainGame
 * wires instruments, buttons, audio, ads and managers through a few helpers, setting inspector
 * fields and listener order by hand. The click clip and mixer are static fields, set early because
 * AddButton and AddSnapshot read them. The score popup is built once and then taken out of the
 * scene as a template.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

// Builds the game's two scenes from the real scripts, with the inspector fields and button
// listeners that the scene files would hold. Clips and meshes are blank placeholders.
public static class Scenes {
    /// <summary>
    /// Set at the start of BuildMainGame, before any AddButton call copies it onto a button's click
    /// effect.
    /// </summary>
    private static AudioClip clickClip;

    // The mixer of the MainGame scene last built.
    public static AudioMixer mixer;

    public static void Register () {
        Engine.RegisterScene(0, "Intro", BuildIntro);
        Engine.RegisterScene(1, "MainGame", BuildMainGame);
    }

    private static void BuildIntro () {
        GameObject manager = new GameObject("IntroScreenManager");
        LevelLoader loader = manager.AddComponent<LevelLoader>();
        manager.AddComponent<IntroAudioManager>().fadeRate = 0.02f;
        AddSource(manager, "introMusic", 30f, true).Play();

        // A tap on IntroScreen goes straight to OnIntroScreenTap, with no click sound, since this
        // button is not built by AddButton.
        new GameObject("IntroScreen").AddComponent<Button>().onClick.AddListener(loader.OnIntroScreenTap);

        IntroPrompt prompt = new GameObject("IntroPrompt").AddComponent<IntroPrompt>();
        // Prompt and Loading start inactive, so they stay out of Show and their components do not
        // wake until activated.
        prompt.prompt = AddHidden("Prompt", prompt.transform).AddComponent<Image>();
        prompt.loading = AddHidden("Loading", prompt.transform).AddComponent<Image>();

        GameObject debugText = new GameObject("DebugText");
        debugText.AddComponent<Text>();
        debugText.AddComponent<DebugTextDisplay>();
    }

    // SaveManager wakes first, as Unity may have it.
    private static void BuildMainGame () {
        clickClip = new AudioClip("click", 0.2f);
        SaveManager save = new GameObject("SaveManager").AddComponent<SaveManager>();

        ScoreManager scoreManager = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        scoreManager.scoreboard = new GameObject("Scoreboard").AddComponent<Text>();
        new GameObject("StatManager").AddComponent<StatManager>();

        GameObject drummer = new GameObject("drummer");
        drummer.AddComponent<Animator>().states = BuildDrummerStates();
        drummer.AddComponent<DrumstickEventTrigger>().drumstickSFX = AddSource(drummer, "drumstick", 0.3f, false);

        GameObject popup = new GameObject("ScoredText");
        popup.AddComponent<TextMesh>();
        popup.AddComponent<MeshRenderer>();
        popup.AddComponent<ScoredText>();
        AddChild("Coin", popup.transform).AddComponent<SpriteRenderer>();
        // Taking the popup and its Coin child out of the object list keeps them from waking or
        // appearing in Show. It serves as the template handed to the spawners below.
        Engine.Asset(popup);

        // Level 0 earns 1 and level 1 costs 10, so with a score of 10 an upgrade leaves 0 and
        // raises the multiplier to 2. Guitar and keys start at multiplier 0.
        GameObject drums = AddInstrument("drums", -3f, new float[] {1, 2, 5, 10}, new float[] {0, 10, 50, 200}, popup);
        drums.AddComponent<StartMusic>();
        drums.AddComponent<AudioManager>();
        // The guitar gets an AutoScorer too, but at level 0 its multiplier is 0, so at first only
        // the drums earn on their own.
        drums.AddComponent<AutoScorer>();

        GameObject guitar = AddInstrument("guitar", 0f, new float[] {0, 2, 4, 8}, new float[] {0, 5, 40, 150}, popup);
        guitar.AddComponent<EnabledStateManager>();
        InstrumentMusicPlayer riffs = guitar.AddComponent<InstrumentMusicPlayer>();
        // Its clips follow one another, so its track does not loop.
        guitar.GetComponent<AudioSource>().loop = false;
        riffs.musicClips = new List<AudioClip> {new AudioClip("riffA", 2f), new AudioClip("riffB", 3f), new AudioClip("riffC", 4f)};
        guitar.AddComponent<AutoScorer>();

        GameObject keys = AddInstrument("keys", 3f, new float[] {0, 3, 6, 12}, new float[] {0, 25, 80, 300}, popup);
        keys.AddComponent<EnabledStateManager>();
        keys.AddComponent<SpriteRenderer>();
        keys.AddComponent<SoundPlay>();

        InstrumentManager instruments = new GameObject("InstrumentManager").AddComponent<InstrumentManager>();
        // Each GetComponentInChildren finds the model child's Animator, since the instrument
        // object itself has none. The list order is drums, guitar, keys.
        instruments.instruments = new List<Animator> {drums.GetComponentInChildren<Animator>(), guitar.GetComponentInChildren<Animator>(), keys.GetComponentInChildren<Animator>()};
        IntroManager intro = new GameObject("IntroManager").AddComponent<IntroManager>();
        // One press plays the click, then StartGame, then StartPlaying, in that order.
        AddButton("Play", null, intro.StartGame, instruments.StartPlaying);

        GameObject crowd = new GameObject("crowd");
        AddSource(crowd, "applause", 5f, true).Play();
        crowd.AddComponent<CrowdApplause>().fadeLength = 2f;

        new GameObject("AchievementManager").AddComponent<AchievementManager>();

        mixer = new AudioMixer {name = "MainMixer"};
        // The mixer's SetFloat only changes names already present, so each VolumeType member is
        // registered here at 0 as an exposed parameter.
        foreach (VolumeType volumeType in Enum.GetValues<VolumeType>()) {
            mixer.parameters[volumeType.ToString()] = 0f;
        }
        new GameObject("AudioLevelManager").AddComponent<AudioLevelManager>().mixer = mixer;
        PauseManager pause = new GameObject("PauseManager").AddComponent<PauseManager>();
        pause.normalAudio = AddSnapshot("Normal");
        pause.pausedAudio = AddSnapshot("Paused");
        // Making Normal current now gives Show a snapshot name to print; without it,
        // currentSnapshot would be null.
        pause.normalAudio.TransitionTo(0f);
        AddButton("Pause", null, pause.Pause);
        AddButton("Resume", null, pause.Unpause);

        AdManager ads = new GameObject("AdManager").AddComponent<AdManager>();
        ads.upgradeObject = drums.GetComponent<UpgradableObject>();
        ads.adPopupSFX = AddSource(ads.gameObject, "adPopup", 0.5f, false);
        // The panel starts hidden, so the Watch and No buttons under it do not wake until it is
        // shown. After the click sound, each button hides the panel before its ad action runs.
        ads.AdPanel = AddHidden("AdPanel", null);
        AddButton("Watch", ads.AdPanel.transform, () => ads.AdPanel.SetActive(false), ads.ShowRewardAd).AddComponent<DelayActiveButton>();
        AddButton("No", ads.AdPanel.transform, () => ads.AdPanel.SetActive(false), ads.RefuseAd).AddComponent<DelayActiveButton>();
        ads.AdFailedPanel = AddHidden("AdFailedPanel", null);
        AddButton("OK", ads.AdFailedPanel.transform, () => ads.AdFailedPanel.SetActive(false));
        ads.scoreSpawner = new GameObject("AdScoreSpawner").AddComponent<AdScoreSpawner>();
        ads.scoreSpawner.scoredTextPrefab = popup;

        GameObject adsToggle = new GameObject("Ads");
        adsToggle.AddComponent<Toggle>().onValueChanged.AddListener(ads.UserEnableAds);
        adsToggle.AddComponent<AdPreferences>().adMgr = ads;

        GameReset reset = new GameObject("GameReset").AddComponent<GameReset>();
        AddButton("Reset", null, reset.ResetGame);

        AddButton("Clear save", null, save.ClearSavedGame);
    }

    // countIn → a count-in whose clip claps the sticks on each beat → playing, with MusicStarter.
    private static List<AnimatorState> BuildDrummerStates () {
        // Claps fall at 0, 0.5, 1 and 1.5 seconds of the 2-second count-in, with next naming the
        // playing state.
        AnimatorState countIn = new AnimatorState {name = "countIn", trigger = "countIn", length = 2f, next = "playing"};
        for (int beat = 0; beat < 4; beat++) {
            countIn.events.Add(new AnimationEvent {time = beat * 0.5f, functionName = "drumstick_clap"});
        }
        AnimatorState playing = new AnimatorState {name = "playing"};
        playing.behaviours.Add(new MusicStarter());
        return new List<AnimatorState> {countIn, playing};
    }

    private static GameObject AddInstrument (string name, float x, float[] multipliers, float[] costs, GameObject popup) {
        GameObject instrument = new GameObject(name);
        // Positions are world space, so the popup spawner below sets its own x again rather than
        // inheriting it.
        instrument.transform.position = new Vector3(x, 0f, 0f);
        UpgradableObject upgradable = instrument.AddComponent<UpgradableObject>();
        upgradable.multipliers = multipliers;
        upgradable.upgradeCosts = costs;
        // The track loops and is not started here. The guitar's track is switched to not loop
        // after this returns.
        AddSource(instrument, name + "Track", 8f, true);
        // The instrument itself is a Button, so tapping its name scores through ClickScorer.Click,
        // without the click sound AddButton adds.
        instrument.AddComponent<Button>().onClick.AddListener(instrument.AddComponent<ClickScorer>().Click);
        AddButton(name + " upgrade", null, upgradable.Upgrade);

        GameObject model = AddChild(name + " model", instrument.transform);
        model.AddComponent<Animator>();
        model.AddComponent<MeshRenderer>();

        GameObject spawner = AddChild(name + " popups", instrument.transform);
        spawner.transform.position = new Vector3(x, 1f, 0f);
        spawner.AddComponent<ScoredTextSpawner>().scoredText = popup;
        return instrument;
    }

    // A UI button: its press plays the click sound, then calls each action in turn.
    private static GameObject AddButton (string name, Transform parent, params UnityAction[] actions) {
        GameObject go = AddChild(name, parent);
        Button button = go.AddComponent<Button>();
        ButtonClickSFX sfx = go.AddComponent<ButtonClickSFX>();
        sfx.sfxClip = clickClip;
        button.onClick.AddListener(sfx.PlayButtonClickEffect);
        foreach (UnityAction action in actions) {
            button.onClick.AddListener(action);
        }
        return go;
    }

    private static AudioSource AddSource (GameObject go, string clipName, float length, bool loop) {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clipName, length);
        source.loop = loop;
        return source;
    }

    /// <summary>
    /// Reads the static mixer, so it must follow the mixer's creation in BuildMainGame.
    /// </summary>
    private static AudioMixerSnapshot AddSnapshot (string name) => new AudioMixerSnapshot {name = name, audioMixer = mixer};

    private static GameObject AddChild (string name, Transform parent) {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    private static GameObject AddHidden (string name, Transform parent) {
        GameObject go = AddChild(name, parent);
        // Deactivated while the scene is still building and nothing has woken, so its components
        // wake only when it is first activated.
        go.SetActive(false);
        return go;
    }
}
