/*
 * Picks one target prefab by weighted roll as soon as it exists and hides its own placeholder
 * sprites. After spawnDelay seconds it replaces itself with that prefab at the same position and
 * rotation.
 */
using System;
using UnityEngine;

public class TargetSpawn : MonoBehaviour {
    public GameObject[] targetTypes;
    public float[] spawnRates;
    [Space(3)]
    public float spawnDelay;

    private GameObject chosenType;
    private float birth;

    void Awake(){
        GetComponent<SpriteRenderer>().enabled = false;
        foreach (SpriteRenderer sr in transform.GetComponentsInChildren<SpriteRenderer>()) {
            sr.enabled = false;
        }
        birth = Time.time;
        float roll = UnityEngine.Random.Range(0.0f, 100.0f);
        int index = 0;
        float totalSum = 0;
        // Rates act as cumulative percentages: with rates 30 and 70, a roll of 45 fails 30, then
        // passes the sum 100 and picks index 1. A roll above the total keeps index 0.
        for (int i = 0; i < spawnRates.Length; i++) {
            totalSum += spawnRates[i];
            if (roll <= totalSum) {
                index = i;
                break;
            }
        }
        chosenType = targetTypes[index];
    }

    void Update() {
        if (Time.time > (birth + spawnDelay)) {
            GameObject spawnedGO = Instantiate(chosenType);
            spawnedGO.transform.position = transform.position;
            spawnedGO.transform.rotation = transform.rotation;
            Destroy(gameObject);
        }
    }
}
