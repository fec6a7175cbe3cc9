/*
 * Decides whether the first touch is tracing a circle by keeping a sliding window of its recent
 * screen positions. Once the window is full, the code averages it, moves the sprite to that
 * centre, and marks the gesture positive (green) when the newest point lies within a distance band
 * from the centre and the window's two ends nearly meet. isCircleGesture returns true only after
 * positive has held for more than 0.7 seconds. Frames without a touch leave the state unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DetectCircleGesture : MonoBehaviour {
    public int frameCount = 30;
    public float minDistFromAvg = 30f;
    public float maxDistFromAvg = 300f;
    public float maxDistBetweenEnds = 80f;
    private Queue<Vector2> positions;
    private bool positive;
    private float positiveStart;
    private SpriteRenderer sr;

	// Use this for initialization
	void Start () {
        sr = GetComponent<SpriteRenderer>();
        positions = new Queue<Vector2>();
        positive = false;
        positiveStart = 0f;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0)
        {
            Vector2 lastPos = Input.GetTouch(0).position;
            positions.Enqueue(lastPos);
            // The dequeue leaves frameCount - 1 points; with frameCount 30, the 30th touch frame
            // runs the first test on 29 points.
            if (positions.Count >= frameCount)
            {
                positions.Dequeue();
                Vector2 avg = Vector2.zero;
                Vector2 lastInLine = Vector2.zero;

                // Moving each point out and back in sums the queue and keeps its order; Count
                // stays fixed, so i == Count - 1 selects the newest point.
                for (int i = 0; i < positions.Count; i++)
                {
                    Vector2 pos = positions.Dequeue();
                    avg += pos;
                    positions.Enqueue(pos);
                    if (i == positions.Count - 1)
                    {
                        lastInLine = pos;
                    }
                }

                avg /= positions.Count;

                transform.position = Camera.main.ScreenToWorldPoint(new Vector3(avg.x, avg.y, 0f));
                float distBetweenEnds = Mathf.Abs((lastInLine - positions.Peek()).magnitude);
                float distFromAvg = Mathf.Abs((lastPos - avg).magnitude);

                if (distFromAvg <= maxDistFromAvg && distFromAvg >= minDistFromAvg && distBetweenEnds < maxDistBetweenEnds)
                {
                    // positiveStart is set only on the change into positive, so it marks when the
                    // current run began.
                    if (!positive) positiveStart = Time.time;
                    positive = true;
                    sr.color = Color.green;
                }
                else
                {
                    positive = false;
                    sr.color = Color.red;
                }
            }
            else
            {
                positive = false;
                sr.color = Color.red;
            }
        }
	}

    public bool isCircleGesture()
    {
        if (positive)
        {
            return ((Time.time - positiveStart) > 0.7f);
        }
        return false;
    }
}
