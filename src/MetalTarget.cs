/*
 * Shows damage on a metal target by watching its Target hit count: while the count differs from a
 * local copy, the copy steps down by one per frame.
 */
using UnityEngine;

public class MetalTarget : MonoBehaviour {
    public Sprite damagedSprite1;
    public Sprite damagedSprite2;
    public AudioClip damagedClip1;
    public AudioClip damagedClip2;
    private Target target;
    private AudioSource audioSource;
    private SpriteRenderer sr;
    private int currentHits;

	// Use this for initialization
	void Start () {
        target = GetComponent<Target>();
        audioSource = GameObject.Find("GameManager").GetComponent<AudioSource>();
        sr = GetComponent<SpriteRenderer>();
        currentHits = target.hits;
	}
	
	// Update is called once per frame
	void Update () {
        if(target.hits != currentHits)
        {
            // Reaching 2 swaps in the first damaged sprite and sound, and reaching 1 swaps in the
            // second.
            currentHits--;
            if(currentHits == 2)
            {
                sr.sprite = damagedSprite1;
                audioSource.PlayOneShot(damagedClip1);
            }
            else if(currentHits == 1)
            {
                sr.sprite = damagedSprite2;
                audioSource.PlayOneShot(damagedClip2);
            }
        }
	}
}
