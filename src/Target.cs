/*
 * Runs a breakable target. It grows in from zero scale, shrinks away after its lifetime, and
 * breaks after a set number of hits from bullets, exploding bullets, explosions or knives. On
 * breaking it sends score, bonus time and a hit count to the GameManager found by name at start.
 * It also shows a signed time pop-up, plays particles and a sound, then destroys itself or runs a
 * custom destroy event. A new target touching another target in its first second removes itself.
 */
using UnityEngine;
using System;

public class Target : MonoBehaviour {
    [Space(5)]
    public GameObject popUpPrefab;
    public GameObject psPrefab;
    public int hits = 1;
    public float points;
    public float bonusTime;
    public float lifetime = 3;
    public float sizeLerp = 0.2f;

    [Space(5)]
    public bool destroyBullet = true;
    public bool specialDestroyBehavior;
    public UnityEngine.Events.UnityEvent destroyBehavior;
    public bool playBreakSound = true;
    [Space(5)]
    public AudioClip breakClip;

    private GameManager gm;
    private float birthTime;
    private Vector3 startSize;

    void Start() {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        birthTime = Time.time;
        startSize = transform.localScale;
        transform.localScale = Vector3.zero;
    }

    void Update() {
        if (Time.time - birthTime >= lifetime) {
            // Aiming just below zero lets the scale actually cross zero after a few frames and
            // trigger the destroy; lerping to zero would only approach it.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * -0.1f, sizeLerp);
            if (transform.localScale.x < 0) Destroy(gameObject);
        }
        else {
            transform.localScale = Vector3.Lerp(transform.localScale, startSize, sizeLerp);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        string cTag = collision.collider.gameObject.tag;
        if (cTag == "Bullet" || cTag == "ExpBullet" || cTag == "Explosion" || cTag == "Knife") {
            hits--;
            if (destroyBullet && cTag == "Bullet") Destroy(collision.collider.gameObject);
            // Checked with ==, so only the hit that brings the count to exactly zero breaks the
            // target; later hits push it negative and do nothing more.
            if (hits == 0) {
                gm.addScore(points);
                gm.addTime(bonusTime);

                if (bonusTime != 0) {
                    GameObject popUpGO = Instantiate(popUpPrefab);
                    popUpGO.transform.position = transform.position;
                    string toDisplay = string.Empty;
                    // A positive bonus shows as "+2"; a negative one keeps its own minus sign and
                    // is coloured red below.
                    if (bonusTime > 0) toDisplay += "+";
                    toDisplay += bonusTime;
                    popUpGO.GetComponent<PopUp>().setText(toDisplay);
                    if (bonusTime < 0) popUpGO.GetComponent<PopUp>().text.color = Color.red;
                }

                if (psPrefab != null) {
                    GameObject ps = Instantiate(psPrefab);
                    ps.transform.position = transform.position;
                    ps.GetComponent<ParticleSystem>().Play();
                }

                if (playBreakSound) gm.GetComponent<AudioSource>().PlayOneShot(breakClip);

                if (specialDestroyBehavior) destroyBehavior.Invoke();
                else Destroy(gameObject);
                gm.addHit();
            }
        }
        else if (collision.collider.gameObject.tag == "Target" && (Time.time - birthTime) < 1) {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Targets whose name contains "Moving" are exempt from this overlap cleanup.
        if (collider.gameObject.tag == "Target" && !name.Contains("Moving") && (Time.time - birthTime) < 1) {
            Destroy(gameObject);
        }
    }
}
