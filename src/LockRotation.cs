using UnityEngine;

/// <summary>
/// Holds the object upright every frame whatever its parent or physics do.
/// </summary>
public class LockRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.rotation = Quaternion.identity;
	}
}
