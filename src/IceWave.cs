/*
 * Freezes targets with an expanding wave. It sits at zero scale until activate is called; on the
 * next Update it plays its particles, detaches and destroys its parent, grows toward expSize, and
 * destroys itself lifetime seconds later. While it is active, each Target-tagged collider it
 * touches, except coins, gets an ice overlay child and bonusLifetime added to its Target lifetime.
 */
using UnityEngine;

public class IceWave : MonoBehaviour {
    public GameObject iceOverlayPrefab;
    [Space(5f)]
    public float expSize = 1.8f;
    public float growLerp = 0.4f;
    public float lifetime = 0.5f;
    public float bonusLifetime = 3f;
    public float overlayYOffset;
    private bool activated;
    private bool exploding;
    private float expStartTime;
    private Vector3 startSize;
    private ParticleSystem ps;

	// Use this for initialization
	void Start () {
        startSize = transform.lossyScale;
        transform.localScale = Vector3.zero;
        ps = transform.GetChild(0).GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
        if (activated && !exploding)
        {
            ps.Play();
            GameObject parentObj = transform.parent.gameObject;
            // Unparenting before the parent is destroyed keeps the wave alive; the exploding flag
            // makes this block run once.
            transform.parent = null;
            Destroy(parentObj);
            exploding = true;
            expStartTime = Time.time;
            print("activated");
            print("expStartTime: " + expStartTime);
        }
        if (activated)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * expSize, growLerp);
        }
        if (exploding && Time.time >= expStartTime + lifetime)
        {
            print("destroying");
            Destroy(gameObject);
        }
	}

    public void activate()
    {
        activated = true;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(activated && collider.tag == "Target" && !collider.name.Contains("Coin"))
        {
            GameObject overlay = Instantiate(iceOverlayPrefab);
            if(collider.gameObject.name.Contains("Tiny"))
            {
                // Tiny targets get a smaller overlay and half the y offset; the offset is set
                // after parenting, so it is in the target's local space.
                overlay.transform.localScale = new Vector3(.21f, .21f, .21f);
            }
            overlay.transform.parent = collider.transform;
            overlay.transform.localPosition = Vector3.up * overlayYOffset;
            if (collider.gameObject.name.Contains("Tiny"))
            {
                overlay.transform.localPosition *= .5f;
            }

            if(collider.gameObject.name.Contains("Shielded"))
            {
                // Shielded targets stop rotating, and the overlay is set upright in world space.
                collider.gameObject.GetComponent<ShieldedTarget>().setRotate(false);
                overlay.transform.rotation = Quaternion.identity;
            }
            collider.gameObject.GetComponent<Target>().lifetime += bonusLifetime;
        }
    }
}
