/*
 * When the bullet collides with a Target-tagged object, it shakes the main camera, spawns the
 * explosion prefab at its own position and destroys itself; other collisions are ignored.
 */
using UnityEngine;

public class ExplosiveBullet : MonoBehaviour {
    public GameObject explosionPrefab;
    public float shakeDuration = 0.3f;


	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.gameObject.tag == "Target")
        {
            Camera.main.GetComponent<CameraShake>().shake(shakeDuration);
            GameObject newExplosion = Instantiate(explosionPrefab);
            newExplosion.transform.position = transform.position;
            Destroy(gameObject);
        }
    }
}
