/*
 * Restarts the game by reloading the scene at build index 0.
 */
using UnityEngine;

public class GameReset : MonoBehaviour {
    public void ResetGame () {
        Application.LoadLevel(0);
    }
}
