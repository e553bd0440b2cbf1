// Stand-in for the Unity player loop, scenes, time, PlayerPrefs and the log; the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Engine {
    internal static readonly List<GameObject> objects = new List<GameObject>();
    private static readonly List<Coroutine> coroutines = new List<Coroutine>();
    private static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
    private static AsyncOperation sceneLoad;
    private static bool building;

    internal static double time;
    internal static float deltaTime;

    public static IList<GameObject> Objects => objects.AsReadOnly();
    public static string ActiveScene { get; private set; }

    public static void RegisterScene (int buildIndex, string name, Action build) {
        scenes[buildIndex] = (name, build);
    }

    // A new run: every object, kept ones too, and every clock go; then the scene loads.
    public static void Boot (int buildIndex) {
        foreach (GameObject go in objects.ToArray()) {
            go.DestroyTree();
        }
        coroutines.Clear();
        sceneLoad = null;
        time = 0;
        AudioSettings.dspTime = 0;
        LoadScene(buildIndex);
    }

    // A scene's objects all exist before any of them wakes; then each wakes in creation order.
    private static void LoadScene (int buildIndex) {
        objects.FindAll((GameObject go) => !go.persistent && go.transform.parent == null).ForEach((GameObject go) => go.DestroyTree());
        int first = objects.Count;
        building = true;
        try {
            scenes[buildIndex].build();
        } finally {
            building = false;
        }
        ActiveScene = scenes[buildIndex].name;
        objects.GetRange(first, objects.Count - first).ForEach((GameObject go) => go.Wake(false));
    }

    // Takes a built object and its children out of the scene, as a prefab asset.
    public static GameObject Asset (GameObject go) {
        objects.Remove(go);
        foreach (Transform child in go.transform.children) {
            Asset(child.gameObject);
        }
        return go;
    }

    internal static bool IsLive (GameObject go) => !building && objects.Contains(go);

    // A scene load goes on over the next frames; one that is already loaded is made at the next.
    internal static AsyncOperation LoadScene (int buildIndex, float progress) =>
        sceneLoad = new AsyncOperation {sceneIndex = buildIndex, progress = progress};

    internal static int SceneIndex (string name) => scenes.First((KeyValuePair<int, (string name, Action build)> scene) => scene.Value.name == name).Key;

    internal static Coroutine StartCoroutine (GameObject owner, IEnumerator routine) {
        Coroutine coroutine = new Coroutine();
        coroutine.owner = owner;
        coroutine.routine = routine;
        if (coroutine.Advance()) {
            coroutines.Add(coroutine);
        }
        return coroutine;
    }

    // One frame: scene loads, Start, Update, animators and audio, then coroutines.
    public static void Step (float frameTime) {
        deltaTime = frameTime;
        time += frameTime;
        AudioSettings.dspTime += frameTime;

        if (sceneLoad != null && sceneLoad.progress < 0.9f) {
            // Progress holds at 0.9 until activation is allowed, as in Unity.
            sceneLoad.progress = Math.Min(0.9f, sceneLoad.progress + 0.3f);
        } else if (sceneLoad != null && sceneLoad.allowSceneActivation) {
            AsyncOperation done = sceneLoad;
            sceneLoad = null;
            LoadScene(done.sceneIndex);
            done.progress = 1f;
            done.isDone = true;
        }

        foreach (Behaviour behaviour in LiveBehaviours()) {
            if (!behaviour.started && behaviour.awoken) {
                behaviour.started = true;
                behaviour.Send("Start");
            }
        }
        foreach (Behaviour behaviour in LiveBehaviours()) {
            if (behaviour.started) {
                behaviour.Send("Update");
            }
        }
        LiveBehaviours().ForEach((Behaviour behaviour) => behaviour.Tick(frameTime));

        // A coroutine ends with its object, or when the object is deactivated.
        foreach (Coroutine coroutine in coroutines.ToArray()) {
            if (!coroutine.owner.activeInHierarchy || (coroutine.IsReady() && !coroutine.Advance())) {
                coroutines.Remove(coroutine);
            }
        }
    }

    // Sends a message such as OnApplicationPause to every script of every active object.
    public static void Broadcast (string message, params object[] args) {
        LiveBehaviours().ForEach((Behaviour behaviour) => behaviour.Send(message, args));
    }

    private static List<Behaviour> LiveBehaviours () =>
        objects.FindAll((GameObject go) => go.activeInHierarchy).SelectMany((GameObject go) => go.GetComponents<Behaviour>()).Where((Behaviour b) => b.enabled).ToList();
}

public static class Time {
    public static float deltaTime => Engine.deltaTime;
}

public static class Application {
    // A folder for the game under the user's local application data folder.
    public static string persistentDataPath {
        get {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn", "MainGame");
            Directory.CreateDirectory(path);
            return path;
        }
    }

    // The scene is replaced at the start of the next frame.
    public static void LoadLevel (int index) {
        Engine.LoadScene(index, 0.9f);
    }

    public static AsyncOperation LoadLevelAsync (string levelName) => Engine.LoadScene(Engine.SceneIndex(levelName), 0f);
}

// Kept as lines of key and value in a plain file in persistentDataPath.
public static class PlayerPrefs {
    private static string PrefsPath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

    private static Dictionary<string, string> Read () => !File.Exists(PrefsPath) ? new Dictionary<string, string>() :
        File.ReadAllLines(PrefsPath).Select((string line) => line.Split('\t')).ToDictionary((string[] pref) => pref[0], (string[] pref) => pref[1]);

    private static void Set (string key, IFormattable value) {
        Dictionary<string, string> prefs = Read();
        prefs[key] = value.ToString(null, CultureInfo.InvariantCulture);
        File.WriteAllLines(PrefsPath, prefs.Select((KeyValuePair<string, string> pref) => pref.Key + "\t" + pref.Value));
    }

    public static int GetInt (string key, int defaultValue = 0) => Read().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
    public static float GetFloat (string key, float defaultValue = 0f) => Read().TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
    public static void SetInt (string key, int value) => Set(key, value);
    public static void SetFloat (string key, float value) => Set(key, value);

    public static void DeleteAll () {
        File.Delete(PrefsPath);
    }
}

public static class Debug {
    public static void Log (object message) {
        Console.WriteLine(message);
    }
}
