/*
 * Raises StartPlaying whenever the animator enters the state this behaviour is attached to. The
 * applause and instrument listeners unsubscribe after their first call.
 */
using UnityEngine;

public delegate void OnStartPlaying ();

public class MusicStarter : StateMachineBehaviour {
    public event OnStartPlaying StartPlaying;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (StartPlaying != null) {
            StartPlaying();
        }
    }
}
