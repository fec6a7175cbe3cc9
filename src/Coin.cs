using UnityEngine;

/// <summary>
/// Makes a coin target pop off when a Bullet or ExpBullet hits it: the kinematic body turns dynamic
/// with gravity and gets a random sideways kick and spin, a sound plays, and the GameManager is
/// credited.
/// </summary>
public class Coin : MonoBehaviour {
	[Space (5f)]
	public AudioClip collectClip;
	public float popUpVelocity = 3f;
	public float maxSideVelocity = 1f;
	public float gravityScale = 1f;
	public float maxAngularVelocity = 40f;

	private Rigidbody2D rb;
	private AudioSource audioSource;
	private GameManager gm;
	private bool collected;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody2D> ();
		audioSource = GameObject.Find ("GameManager").GetComponent<AudioSource> ();
		gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		collected = false;
	}

	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter2D (Collision2D collision) {
		if (collision.collider.gameObject.tag == "Bullet" || collision.collider.gameObject.tag == "ExpBullet") {
			rb.isKinematic = false;
			rb.gravityScale = gravityScale;
			rb.velocity = new Vector2 (Random.Range (-maxSideVelocity, maxSideVelocity), popUpVelocity);
			rb.angularVelocity = Random.Range (-maxAngularVelocity, maxAngularVelocity);
			audioSource.PlayOneShot (collectClip);
			// Every qualifying hit, not only the first, adds 10 to the Target component's
			// lifetime.
			this.GetComponent<Target> ().lifetime += 10f;
			// The collected flag means repeat hits still pop the coin and play the sound but
			// credit only one coin.
			if (!collected) {
				gm.addCoin ();
			}
			collected = true;
		}
	}
}
