/*
 * Jitters the object around its start position while shakeDuration is positive, counting it down
 * by deltaTime times dampingSpeed, then snaps it back; shake only sets that countdown.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	public float shakeMagnitude = 0.7f;
	public float shakeDuration;
	public float dampingSpeed = 1f;

	private Vector3 startPos;

	void Start () {
		startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (shakeDuration > 0) {
			transform.localPosition = startPos + Random.insideUnitSphere * shakeMagnitude;
			shakeDuration -= Time.deltaTime * dampingSpeed;
		} else {
			shakeDuration = 0f;
			transform.localPosition = startPos;
		}
	}

	public void shake (float duration) {
		shakeDuration = duration;
	}
}
