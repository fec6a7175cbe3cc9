using UnityEngine;

/// <summary>
/// Falls with a random downward speed and a random sideways drift set once at spawn.
/// </summary>
public class FallingShell : MonoBehaviour {
    public float minVelocity;
    public float maxVelocity;
    public float maxHorizontalVelocity;
    private Rigidbody2D rb;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = Vector2.down * Random.Range(minVelocity, maxVelocity) + Vector2.right * Random.Range(-maxHorizontalVelocity, maxHorizontalVelocity);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
