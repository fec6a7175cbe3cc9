using UnityEngine;

public class ShieldedTarget : MonoBehaviour
{
    public float rotationSpeed;

    float currRot;

    bool rotate;

    // Start is called before the first frame update
    void Start()
    {
        // Each target starts at a random angle from 0 to 360.
        currRot = Random.Range(0f, 360f);
        rotate = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(rotate)
        {
            currRot += rotationSpeed * Time.deltaTime;
            // With t = 1, Slerp returns the target, so this sets the angle directly.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(new Vector3(0, 0, currRot)), 1.0f);
        }
    }

    public void setRotate(bool b)
    {
        rotate = b;
    }
}
