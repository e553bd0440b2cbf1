/*
 * Spawns an enlarged floating label for an ad reward at this object's position, with the amount
 * shown to two decimals.
 */
using UnityEngine;

public class AdScoreSpawner : MonoBehaviour {
    public GameObject scoredTextPrefab;

    public void SpawnAdScore (float score) {
        Vector3 spawnPos = transform.position;

        GameObject scoreText = (GameObject)Instantiate(scoredTextPrefab, spawnPos, Quaternion.identity);

        scoreText.transform.localScale = new Vector3(5f, 5f, 5f);
        scoreText.GetComponent<TextMesh>().text = "$" + score.ToString("F2");
        ScoredText scoredText = scoreText.GetComponent<ScoredText>();
        // These values are set before the label's own Start runs, so ScoredText schedules its
        // destruction with the longer 1.5 s lifespan.
        if (scoredText != null) {
            scoredText.lifeSpan = 1.5f;
            scoredText.fadeDelay = 0.5f;
        }
    } 
}
