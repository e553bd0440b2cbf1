/*
 * Runs the game from standard input, one command a line. Main builds and boots the intro, steps
 * one frame, then passes each line to Execute until input ends or quit returns false. Commands
 * reach the scripts only through the engine's object list, UI components, reflection and broadcast
 * messages. Time moves only when wait steps the engine in frames of FrameTime. A failing command
 * prints an error line, and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

// The console player: does the host's part for the scripts of src/, one typed command a line.
public static class Program {
    public const float FrameTime = 1f / 30f;

    public static void Main () {
        Start();
        string line;
        // At end of input ReadLine gives null, and the loop stops without broadcasting
        // OnApplicationQuit.
        while ((line = Console.ReadLine()) != null && Execute(line)) {
        }
    }

    // Registers the scenes, loads the intro and plays its first frame.
    public static void Start () {
        Scenes.Register();
        Engine.Boot(0);
        Engine.Step(FrameTime);
    }

    // Runs one command; false once the player quits.
    public static bool Execute (string line) {
        // Extra spaces collapse and the rest is rejoined with single spaces, so names like "drums
        // upgrade" still match. An empty line reaches case null and does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = string.Join(" ", words.Skip(1));
        try {
            switch (words.FirstOrDefault()) {
                case null:
                    break;
                case "tap":
                    if (!FindObject(name).GetComponent<Button>().Press()) {
                        Console.WriteLine(name + " does not respond");
                    }
                    break;
                case "toggle":
                    Toggle toggle = FindObject(name).GetComponent<Toggle>();
                    // XOR flips isOn only while the toggle's object is active in its hierarchy, so
                    // a hidden toggle keeps its state.
                    toggle.isOn ^= toggle.gameObject.activeInHierarchy;
                    break;
                case "call":
                    // Here the object name is a single word, and the words after the method name
                    // are its arguments, e.g. "call drums Upgrade".
                    Call(FindObject(words[1]), words[2], words.Skip(3).ToArray());
                    break;
                case "wait":
                    // Seconds become whole frames: 0.5 gives 15, while 0.01 rounds to 0 and steps
                    // nothing.
                    for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); frames > 0; frames--) {
                        Engine.Step(FrameTime);
                    }
                    break;
                case "pause":
                case "resume":
                    Engine.Broadcast("OnApplicationPause", words[0] == "pause");
                    break;
                case "ad":
                    Advertisement.nextResult = Enum.Parse<ShowResult>(words[1], true);
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                case "quit":
                    Engine.Broadcast("OnApplicationQuit");
                    return false;
                default:
                    throw new FormatException("unknown command " + words[0]);
            }
        } catch (Exception e) {
            // Call's Invoke wraps a script's exception in TargetInvocationException, so the inner
            // one carries the script's own message.
            Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
        return true;
    }

    /// <summary>
    /// Inactive objects count too. With duplicate names, only the first one created can be reached.
    /// </summary>
    private static GameObject FindObject (string name) =>
        Engine.Objects.FirstOrDefault((GameObject go) => go.name == name) ?? throw new ArgumentException("no object named " + name);

    // A public method of a component on that object; numbers, true/false and enum names as arguments.
    private static void Call (GameObject target, string methodName, string[] words) {
        // The first component, in the order added, with a public method of that name and parameter
        // count wins. Inherited methods count too.
        foreach (Component component in target.GetComponents<Component>()) {
            MethodInfo method = component.GetType().GetMethods().FirstOrDefault((MethodInfo m) => m.Name == methodName && m.GetParameters().Length == words.Length);
            if (method != null) {
                ParameterInfo[] parameters = method.GetParameters();
                // Enum names must match in case. Other types go through Convert.ChangeType, so "5"
                // fits an int or float parameter and "true" fits a bool.
                object[] args = words.Select((string word, int i) => parameters[i].ParameterType.IsEnum ? Enum.Parse(parameters[i].ParameterType, word)
                    : Convert.ChangeType(word, parameters[i].ParameterType, CultureInfo.InvariantCulture)).ToArray();
                object result = method.Invoke(component, args);
                if (method.ReturnType != typeof(void)) {
                    Console.WriteLine(Convert.ToString(result, CultureInfo.InvariantCulture));
                }
                return;
            }
        }
        throw new ArgumentException(target.name + " has no method " + methodName + " taking " + words.Length + " arguments");
    }

    // One line for each part of an active object that shows or plays something.
    public static string Show () {
        string screen = "scene " + Engine.ActiveScene + "\n";
        foreach (GameObject go in Engine.Objects.Where((GameObject go) => go.activeInHierarchy)) {
            foreach (string shown in go.GetComponents<Component>().Select(Describe).Where((string shown) => shown != null)) {
                screen += go.name + ": " + shown + "\n";
            }
        }
        // Only the MainGame build sets the mixer and its snapshot, so other scenes get no mixer
        // line.
        if (Engine.ActiveScene == "MainGame") {
            screen += "mixer:" + string.Concat(Scenes.mixer.parameters.Select((p) => " " + p.Key + "=" + F2(p.Value))) + ", snapshot " + Scenes.mixer.currentSnapshot.name + "\n";
        }
        return screen;
    }

    private static string Describe (Component component) => component switch {
        Text text => "text \"" + text.text + "\"",
        TextMesh text => "text \"" + text.text + "\"",
        Renderer renderer => component.GetType().Name + (renderer.enabled ? " shown" : " hidden") + ", alpha " + F2(renderer.material.color.a),
        Image image => "image, alpha " + F2(image.alpha),
        AudioSource source => "audio " + source.clip.name + (source.isPlaying ? " playing" : " stopped") + (source.mute ? ", muted" : "") + ", volume " + F2(source.volume),
        Button button => button.interactable ? "button" : "button, not interactable",
        Toggle toggle => "toggle " + (toggle.isOn ? "on" : "off"),
        Animator animator when animator.parameters.Count > 0 =>
            "animator" + string.Concat(animator.parameters.Select((p) => " " + p.Key + "=" + p.Value)) + (animator.state != null ? ", state " + animator.state.name : ""),
        _ => null
    };

    private static string F2 (float value) => value.ToString("F2", CultureInfo.InvariantCulture);
}
