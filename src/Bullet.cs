using UnityEngine;

/// <summary>
/// Flies along its own up axis and counts as a miss once lifetime passes without being destroyed
/// first.
/// </summary>
public class Bullet : MonoBehaviour {
	public float velocity;
	public float lifetime;
	private Rigidbody2D rb;
	private float birthTime;

	// Use this for initialization
	void Start () {
		rb = GetComponent <Rigidbody2D>();
		rb.velocity = transform.up * velocity;
		birthTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Any bullet that reaches its lifetime is recorded as a miss, so a hit must destroy the
		// bullet before then.
		if (Time.time - birthTime >= lifetime) {
			GameObject.Find ("GameManager").GetComponent<GameManager> ().addMiss ();
			Destroy (this.gameObject);
		}
	}
}
