/*
 * Removes its coin at start unless spawnCoin is set, and destroys itself once it has no children.
 */
using UnityEngine;

public class TargetGroup : MonoBehaviour {
    public bool spawnCoin;
    public GameObject coin;
    public float delayNextGroupBy = 2;

    void Start() {
        if (!spawnCoin && coin != null) Destroy(coin);
    }

    void Update() {
        if (transform.childCount == 0) Destroy(gameObject);
    }
}
