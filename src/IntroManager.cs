/*
 * Starts the game by firing the drummer's countIn animator trigger and then raising OnGameStarted
 * for any subscribers.
 */
using UnityEngine;

public delegate void GameStarted ();

public class IntroManager : MonoBehaviour {
    public event GameStarted OnGameStarted;

    public void StartGame () {
        GameObject.Find("drummer").GetComponent<Animator>().SetTrigger("countIn");

        if (OnGameStarted != null) {
            OnGameStarted();
        }
    }
}
