/*
 * Spawns a floating score label near this object, with the amount shown to two decimals.
 */
using UnityEngine;

public class ScoredTextSpawner : MonoBehaviour {
    public GameObject scoredText;
    public float randomSpawnDistance = 0.5f;

    public void SpawnScoreText (float score) {
        Vector3 spawnPos = transform.position;

        spawnPos += randomSpawnDistance * Random.insideUnitSphere;
        // z is restored, so the random offset of up to randomSpawnDistance stays in the x-y plane.
        spawnPos.z = transform.position.z;

        GameObject scoreText = (GameObject)Instantiate(scoredText, spawnPos, Quaternion.identity);

        scoreText.GetComponent<TextMesh>().text = "$" + score.ToString("F2");
    }
}
