/*
 * Waits until a touch begins above world y = -2, then throws itself toward that point at velocity,
 * turns to face the throw heading, and destroys itself lifetime seconds later.
 */
using UnityEngine;

public class Knife : MonoBehaviour {
    public float velocity;
    public float rotLerp = 30f;
    public float lifetime;
    private Rigidbody2D rb;
    private float thrownAt;
    private bool thrown;
    private float throwRot;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
    void Update()
    {
        if (!thrown)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                Touch thisTouch = Input.touches[i];
                // Several touches can begin in the same frame, and each qualifying one overwrites
                // the throw, so the last one wins.
                if (thisTouch.phase == TouchPhase.Began)
                {
                    Vector3 wp = Camera.main.ScreenToWorldPoint(thisTouch.position);
                    if (wp.y > -2f)
                    {
                        Vector3 direction = (wp - transform.position).normalized;
                        // Atan2 gives the heading from +x; subtracting 90 aligns the sprite's up
                        // axis with it and adding 360 keeps it positive, so straight up gives 90 -
                        // 90 + 360 = 360.
                        throwRot = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f + 360f;
                        rb.velocity = (wp - transform.position).normalized * velocity;
                        thrownAt = Time.time;
                        thrown = true;
                    }
                }
            }
        }
        else
        {
            // Mathf.Lerp clamps t to 1, so with the default rotLerp of 30 the rotation is set
            // straight to throwRot.
            transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Mathf.Lerp(transform.rotation.eulerAngles.z, throwRot, rotLerp)));
            if (Time.time > thrownAt + lifetime)
            {
                Destroy(gameObject);
            }
        }
	}
}
