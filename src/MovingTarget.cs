using UnityEngine;

/// <summary>
/// Sets a constant velocity along its own right axis once at spawn.
/// </summary>
public class MovingTarget : MonoBehaviour {
    public float velocity;
    private Rigidbody2D rb;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = transform.right * velocity;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
