/*
 * Floats a text popup upward: it records where it spawned and each frame eases toward distance
 * units above that point; setText replaces the shown text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour {
    public Text text;
    public float birth;
    [Space(5f)]
    public float distance = 0.6f;
    public float lerpRate = 0.5f;
    public Vector3 startPos;

	// Use this for initialization
	void Start () {
        startPos = transform.position;
        birth = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = Vector3.Lerp(transform.position, startPos + Vector3.up * distance, lerpRate);
	}

    public void setText (string newText) {
        text.text = newText;
    }
}
