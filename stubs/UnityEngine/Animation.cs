// Stand-in for Unity's Animator: parameters, states entered by triggers, behaviours, clip events.
using System.Collections.Generic;

namespace UnityEngine;

public struct AnimatorStateInfo {
}

public class StateMachineBehaviour : ScriptableObject {
    public virtual void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    }
}

public class AnimationEvent {
    public float time;
    public string functionName;
}

public class AnimatorState {
    public string name;
    // The trigger that enters this state from any other.
    public string trigger;
    // The state that follows once length has passed; none stays.
    public string next;
    public float length;
    public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
    public List<AnimationEvent> events = new List<AnimationEvent>();
}

public class Animator : Behaviour {
    private float stateTime;

    // The controller's states, as the scene sets them.
    public List<AnimatorState> states = new List<AnimatorState>();
    public AnimatorState state { get; private set; }
    // The parameters that were set, by name.
    public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

    public void SetBool (string name, bool value) {
        // This stub only stores the bool; unlike Unity, no transition reads it.
        parameters[name] = value;
    }

    public void SetTrigger (string name) {
        parameters[name] = "trigger";
        // Unity only sets the trigger for later transitions to use; this stub enters the first
        // state with that trigger at once, or stays put if none matches.
        Enter(states.Find((AnimatorState s) => s.trigger == name));
    }

    public T GetBehaviour<T> () where T : StateMachineBehaviour {
        foreach (AnimatorState s in states) {
            if (s.behaviours.Find((StateMachineBehaviour b) => b is T) is T found) {
                return found;
            }
        }
        return null;
    }

    private void Enter (AnimatorState target) {
        if (target != null) {
            state = target;
            stateTime = 0f;
            target.behaviours.ForEach((StateMachineBehaviour b) => b.OnStateEnter(this, new AnimatorStateInfo(), 0));
        }
    }

    internal override void Tick (float deltaTime) {
        if (state == null) {
            return;
        }
        float previous = stateTime;
        stateTime += deltaTime;
        foreach (AnimationEvent clipEvent in state.events) {
            if (clipEvent.time >= previous && clipEvent.time < stateTime) {
                gameObject.SendMessage(clipEvent.functionName);
            }
        }
        if (stateTime >= state.length) {
            Enter(states.Find((AnimatorState s) => s.name == state.next));
        }
    }
}
