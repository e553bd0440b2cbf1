// Stand-in for the Unity engine: objects, components and their messages. No drawing, no sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
    public string name;
    internal bool destroyed;

    // A destroyed object equals null and tests false, as in Unity.
    public static implicit operator bool (Object obj) => !IsNull(obj);
    public static bool operator == (Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
    public static bool operator != (Object a, Object b) => !(a == b);
    private static bool IsNull (Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

    public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
        // Only a GameObject can be cloned in this stub, as the cast fails for anything else,
        // whereas Unity's Instantiate also copies a component together with its object.
        GameObject copy = ((GameObject)original).Copy(null);
        copy.transform.position = position;
        copy.Wake(true);
        return copy;
    }

    // The delay runs as a coroutine of the object, so it stops if the object is deactivated.
    public static void Destroy (Object obj, float delay = 0f) {
        // Components cannot be destroyed here, as the cast throws for them, while Unity destroys
        // just the component.
        Engine.StartCoroutine((GameObject)obj, DestroyAfter((GameObject)obj, delay));
    }

    private static IEnumerator DestroyAfter (GameObject go, float delay) {
        if (delay > 0f) {
            yield return new WaitForSeconds(delay);
        }
        go.DestroyTree();
    }

    public static void DontDestroyOnLoad (Object target) {
        ((GameObject)target).persistent = true;
    }

    public static T[] FindObjectsOfType<T> () where T : Object =>
        Engine.objects.Where((GameObject go) => go.activeInHierarchy).SelectMany((GameObject go) => go.GetComponents<T>()).ToArray();
}

public class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool persistent;
    private bool active = true;

    public Transform transform { get; }
    public bool activeSelf => active;
    public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject (string name) {
        this.name = name;
        transform = new Transform();
        transform.gameObject = this;
        components.Add(transform);
        Engine.objects.Add(this);
    }

    // Activation wakes the components that have not woken yet and sends OnEnable again.
    public void SetActive (bool value) {
        bool wasActive = activeInHierarchy;
        active = value;
        if (!wasActive && activeInHierarchy) {
            Wake(true);
        }
    }

    public T AddComponent<T> () where T : Component, new() {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        if (activeInHierarchy && Engine.IsLive(this)) {
            component.Wake();
        }
        return component;
    }

    public T GetComponent<T> () where T : class => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T> () where T : class => components.OfType<T>().ToArray();

    // Depth first, this object first, active objects only.
    public T GetComponentInChildren<T> () where T : class {
        T found = activeInHierarchy ? GetComponent<T>() : null;
        foreach (Transform child in transform.children) {
            found = found ?? child.gameObject.GetComponentInChildren<T>();
        }
        return found;
    }

    public static GameObject Find (string name) => Engine.objects.Find((GameObject go) => go.name == name && go.activeInHierarchy);

    /// <summary>
    /// A name that no script defines is skipped silently here, whereas Unity's SendMessage by
    /// default logs an error when no component receives it.
    /// </summary>
    public void SendMessage (string methodName) {
        foreach (Component component in components.ToArray()) {
            component.Send(methodName);
        }
    }

    internal void Wake (bool withChildren) {
        if (!activeInHierarchy || !Engine.IsLive(this)) {
            return;
        }
        foreach (Component component in components.ToArray()) {
            component.Wake();
        }
        foreach (Transform child in withChildren ? transform.children.ToArray() : new Transform[0]) {
            child.gameObject.Wake(true);
        }
    }

    internal GameObject Copy (Transform parent) {
        GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
        copy.active = active;
        copy.transform.parent = parent;
        copy.transform.position = transform.position;
        copy.transform.localScale = transform.localScale;
        foreach (Component component in components.FindAll((Component c) => !(c is Transform))) {
            copy.components.Add(component.CopyTo(copy));
        }
        foreach (Transform child in transform.children) {
            child.gameObject.Copy(copy.transform);
        }
        return copy;
    }

    internal void DestroyTree () {
        foreach (Transform child in transform.children.ToArray()) {
            child.gameObject.DestroyTree();
        }
        transform.parent = null;
        destroyed = true;
        components.ForEach((Component component) => {
            if (component.awoken) {
                component.Send("OnDestroy");
            }
            component.destroyed = true;
        });
        Engine.objects.Remove(this);
    }
}

public class Component : Object {
    private static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
    internal bool awoken, started;

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T> () where T : class => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T> () where T : class => gameObject.GetComponentInChildren<T>();

    // Calls a script's message method by name, private ones too.
    internal void Send (string methodName, params object[] args) {
        if (!(this is MonoBehaviour) || destroyed) {
            return;
        }
        (Type, string, int) key = (GetType(), methodName, args.Length);
        if (!messages.TryGetValue(key, out MethodInfo method)) {
            messages[key] = method = Array.Find(GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
                (MethodInfo m) => m.Name == methodName && m.GetParameters().Length == args.Length);
        }
        method?.Invoke(this, args);
    }

    internal void Wake () {
        if (this is Behaviour behaviour) {
            if (!awoken) {
                awoken = true;
                Send("Awake");
            }
            if (behaviour.enabled) {
                Send("OnEnable");
            }
        }
    }

    internal virtual void Tick (float deltaTime) {
    }

    internal virtual Component CopyTo (GameObject owner) {
        // MemberwiseClone leaves lists, arrays and object references shared with the original.
        // Unity's Instantiate copies serialized lists and arrays and points references within the
        // copied hierarchy at the copies.
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        copy.awoken = copy.started = false;
        return copy;
    }
}

public class Behaviour : Component {
    private bool isEnabled = true;

    public bool enabled {
        get => isEnabled;
        set {
            bool wasEnabled = isEnabled;
            isEnabled = value;
            if (value && !wasEnabled && awoken && gameObject.activeInHierarchy) {
                Send("OnEnable");
            }
        }
    }
}

public class MonoBehaviour : Behaviour {
    public Coroutine StartCoroutine (IEnumerator routine) => Engine.StartCoroutine(gameObject, routine);

    public Coroutine StartCoroutine (string methodName) =>
        StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
}

// Positions are in world space; objects are never rotated here.
public class Transform : Component {
    internal readonly List<Transform> children = new List<Transform>();
    private Transform parentTransform;

    public Vector3 position, localScale = new Vector3(1f, 1f, 1f);
    public Vector3 up => new Vector3(0f, 1f, 0f);
    public Vector3 forward => new Vector3(0f, 0f, 1f);

    public Transform parent {
        get => parentTransform;
        set {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }
}

public class ScriptableObject : Object {
}

public sealed class Coroutine {
    internal GameObject owner;
    internal IEnumerator routine;
    private double resumeTime;

    // Runs to the next yield; false once the routine is over. Any yield waits a frame at least.
    internal bool Advance () {
        bool running = routine.MoveNext();
        resumeTime = Engine.time + Math.Max((routine.Current as WaitForSeconds)?.seconds ?? 0f, 1e-3);
        return running;
    }

    internal bool IsReady () => routine.Current is AsyncOperation operation ? operation.isDone : Engine.time >= resumeTime - 1e-4;
}

public sealed class WaitForSeconds {
    internal readonly float seconds;

    public WaitForSeconds (float seconds) {
        this.seconds = seconds;
    }
}

public class AsyncOperation {
    public bool allowSceneActivation = true;
    public float progress;
    public bool isDone;
    internal int sceneIndex;
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute {
    /// <summary>
    /// The types are ignored here: AddComponent never adds the required components, as Unity does.
    /// </summary>
    public RequireComponent (params Type[] types) {
    }
}

public sealed class RangeAttribute : Attribute {
    public RangeAttribute (float min, float max) {
    }
}
