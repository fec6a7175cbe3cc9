/*
 * Lets a finger drag a 2D handle and fling it on release. A touch that begins within grapDist
 * pixels of the handle's screen position grabs it, makes the handle kinematic and lets the
 * revolver body move under physics. Later frames follow that same finger by fingerId. Moving drags
 * the handle, and lifting or cancelling hands the handle back to physics with a throw velocity.
 */
using UnityEngine;

public class SpinHandle : MonoBehaviour {

    public Rigidbody2D revolverRb;
    private Collider2D col;

    /// <summary>
    /// Touch is a value type, so this is a snapshot that must be replaced every frame to see the
    /// finger's new phase and position.
    /// </summary>
    private Touch holdTouch;
    private bool held;
    private Rigidbody2D rb;
    private RectTransform rt;

    public float forceMult = 2;
    public float posLerp = 20;
    public float grapDist = 300;

    private Vector2 lastPos;

    void Start() {
        col = GetComponent<Collider2D>();
        rb = GetComponent<Rigidbody2D>();
        rt = GetComponent<RectTransform>();
    }

    private void Update() {
        for (int i = 0; i < Input.touchCount; i++) {
            Touch t = Input.GetTouch(i);

            if (t.phase == TouchPhase.Began) {
                Vector2 screenPoint = Camera.main.WorldToScreenPoint(rt.position);
                // Distance is measured in screen pixels between where the touch first landed and
                // the handle's projected position.
                if ((t.rawPosition - screenPoint).magnitude < grapDist) {
                    holdTouch = t;
                    held = true;
                    revolverRb.isKinematic = false;
                    // Kinematic while held, so gravity and collisions do not fight the drag;
                    // zeroed velocity drops any leftover spin.
                    rb.isKinematic = true;
                    rb.velocity = Vector2.zero;
                    lastPos = t.position;
                }
            }
            else if (held && t.fingerId == holdTouch.fingerId) {
                holdTouch = t;
            }
        }

        if (held) {
            if (holdTouch.phase == TouchPhase.Moved) {
                // Vector2.Lerp clamps its fraction to 1, so with posLerp at 20 the handle jumps
                // straight to the touch.
                rb.position = Vector2.Lerp(rb.position, holdTouch.position, posLerp);
                // Storing the position before this move means release velocity reflects only the
                // final move's delta.
                lastPos = holdTouch.position - holdTouch.deltaPosition;
            }
            else if (holdTouch.phase == TouchPhase.Ended || holdTouch.phase == TouchPhase.Canceled) {
                held = false;
                // Release velocity is the last move's touch delta scaled by forceMult, e.g. delta
                // (10,0) with 2 gives (20,0).
                rb.velocity = (holdTouch.position - lastPos) * forceMult;
                rb.isKinematic = false;
                print("hinge velocity: " + rb.velocity);
            }
        }
    }
}
