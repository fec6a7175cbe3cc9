using UnityEngine;

public class Shield : MonoBehaviour
{
    public GameObject ps;
    public AudioClip hitClip;

    AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object named "GameManager" that has an AudioSource.
        audioSource = GameObject.Find("GameManager").GetComponent<AudioSource>();
        // Both this object and its parent must have a Target.
        GetComponent<Target>().lifetime = transform.parent.GetComponent<Target>().lifetime;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        ps.GetComponent<ParticleSystem>().Play();
        audioSource.PlayOneShot(hitClip);
    }
}
