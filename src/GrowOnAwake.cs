/*
 * Makes the object pop in each time it is enabled: the resting scale is captured once, the scale
 * is zeroed on enable, and Update lerps it back by sizeLerp per frame.
 */
using UnityEngine;

public class GrowOnAwake : MonoBehaviour {
    private Vector3 startSize;
    private bool isUI;
    public float sizeLerp = 0.5f;
    private RectTransform rectTransform;

	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
        if (startSize == Vector3.zero)
        {
            rectTransform = GetComponent<RectTransform>();
            // A RectTransform marks a UI element, whose scale is then set through that component;
            // otherwise the plain transform is used.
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
        // Awake runs before the first OnEnable, so isUI and rectTransform are already set here.
        if (isUI)
        {
            rectTransform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
    }
    // Update is called once per frame
	void Update () {
        if (isUI)
        {
            rectTransform.localScale = Vector3.Lerp(rectTransform.localScale, startSize, sizeLerp);
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, startSize, sizeLerp);
        }
	}
}
