/*
 * Plays a sound, detaches and starts its child particle system, then grows the object from zero
 * toward expSize and destroys it after lifetime seconds.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
    [Space(5f)]
    public AudioClip expClip;
    public float expSize = 5f;
    public float psSize = 0.3f;
    public float growLerp = 0.4f;
    public float lifetime = 0.5f;
    private float birth;
    private Vector3 startSize;


	// Use this for initialization
	void Start () {
        GameObject.Find("GameManager").GetComponent<AudioSource>().PlayOneShot(expClip);
        Transform ps = transform.GetChild(0);
        // The particle child is unparented first so it survives the explosion's destruction and is
        // not scaled with it.
        ps.parent = null;
        ps.localScale = Vector3.one * psSize;
        ps.GetComponent<ParticleSystem>().Play();

        startSize = transform.lossyScale;
        transform.localScale = Vector3.zero;
        birth = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * expSize, growLerp);
        
        if(Time.time >= birth + lifetime)
        {
            Destroy(gameObject);
        }
	}
}
