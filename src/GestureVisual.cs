/*
 * Loops a hint animation: each frame the object eases toward startPos + moveBy, grows from zero
 * toward its initial scale, or both, fading in while it is far from the goal. Within minDifference
 * of the goal it fades out; once alpha reaches zero, it is reset to the start, which is far from
 * the goal again, so it fades in and repeats.
 */
using UnityEngine;

public class GestureVisual : MonoBehaviour {
    public Vector3 moveBy;
    public float minDifference;
    public float moveLerp;
    public float colorLerpIn;
    public float colorLerpOut;
    public bool moveIn = true;
    public bool growIn;
    public float growLerp;

    private SpriteRenderer sr;
    private Vector3 startPos;
    private Vector3 startSize;

	// Use this for initialization
	void Start () {
        sr = GetComponent<SpriteRenderer>();
        startPos = transform.position;
        startSize = transform.localScale;
        if (growIn)
        {
            transform.localScale = Vector3.zero;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (moveIn)
        {
            transform.position = Vector3.Lerp(transform.position, startPos + moveBy, moveLerp);
            if ((transform.position - (startPos + moveBy)).magnitude < minDifference)
            {
                // Lerping alpha toward -0.5 rather than 0 lets it actually cross zero, which the
                // reset check needs; aiming at 0 would only approach it.
                sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, Mathf.Lerp(sr.color.a, -0.5f, colorLerpOut));
                if (sr.color.a <= 0f)
                {
                    transform.position = startPos;
                }
            }
            else
            {
                sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, Mathf.Lerp(sr.color.a, 1f, colorLerpIn));
            }
        }
        if (growIn)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, startSize, growLerp);
            if((transform.localScale - startSize).magnitude < minDifference)
            {
                sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, Mathf.Lerp(sr.color.a, -0.5f, colorLerpOut));
                if(sr.color.a <= 0f)
                {
                    // Resetting to zero scale puts the object far from startSize, so the growing
                    // and fading in start over.
                    transform.localScale = Vector3.zero;
                }
            }
            else
            {
                sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, Mathf.Lerp(sr.color.a, 1f, colorLerpIn));
            }
        }
	}
}
