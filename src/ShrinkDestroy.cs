/*
 * Shrinks the object once lifetime seconds have passed since it was last enabled, then disables or
 * destroys it. Awake records the rest scale. OnEnable restores that scale and restarts the timer,
 * so a disabled object can be reused. The scale is eased toward a slightly negative size, and the
 * object is removed when its x scale drops below zero.
 */
using UnityEngine;

public class ShrinkDestroy : MonoBehaviour
{
    public float lifetime;
    public float sizeLerp;

    [Space(5)]
    public bool onlyDisable;

    float birthTime;

    Vector3 startSize;

    bool isUI;
    RectTransform rectTransform;

    void Awake()
    {

        // The rest size is captured only while it is still zero.
        if(startSize == Vector3.zero)
        {
            rectTransform = GetComponent<RectTransform>();
            isUI = rectTransform != null;
            if (isUI)
            {
                startSize = rectTransform.localScale;
            }
            else
            {
                startSize = transform.localScale;
            }
        }
    }

    void OnEnable()
    {
        birthTime = Time.time;
        if (isUI)
        {
            rectTransform.localScale = startSize;
        }
        else
        {
            transform.localScale = startSize;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (Time.time - birthTime >= lifetime)
        {
            // The target of -0.1 lets the lerp cross zero in a finite number of steps. With
            // sizeLerp 0.5, a scale of 1 goes to 0.45, 0.175, 0.0375, then -0.03125, and the
            // object is removed on that fourth frame.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * -0.1f, sizeLerp);
            if (transform.localScale.x < 0)
            {
                if(onlyDisable)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    Destroy(gameObject);
                }
                
            }
        }
    }
}
