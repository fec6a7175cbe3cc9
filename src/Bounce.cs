/*
 * Drives a rigidbody back and forth around its starting x position: once right of it, the body is
 * sent along -transform.right at startSpeed.
 */
using UnityEngine;

public class Bounce : MonoBehaviour {
	public float startSpeed = 1f;
    public float lerp = 0.2f;
    public float minDistance = 2f;
    private Vector3 startPos;
    private Rigidbody2D rb;

	// Use this for initialization
	void Start () {
		startPos = transform.position;
        rb = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.position.x > startPos.x)
        {
            rb.velocity = -transform.right * startSpeed;
        }
        else
        {
            // Left of the start, the velocity eases toward twice startSpeed along transform.right
            // by lerp per frame.
            rb.velocity = Vector2.Lerp(rb.velocity, transform.right * startSpeed * 2, lerp);
        }
	}
}
