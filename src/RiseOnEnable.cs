/*
 * Makes a UI element rise and turn from a lowered pose into its original anchored position and
 * rotation whenever it is enabled. Start records that rest pose and then lowers the element. On
 * later enables OnEnable lowers it again, and Update eases it back each frame. On the first enable
 * rt is still null, because OnEnable runs before Start.
 */
using UnityEngine;

public class RiseOnEnable : MonoBehaviour
{
    public float lowerY;
    public float lowerRot;
    public float posLerp;
    public float rotLerp;

    RectTransform rt;
    Vector2 startPos;
    float startRot;

    // Start is called before the first frame update
    void Start()
    {
        rt = GetComponent<RectTransform>();
        startPos = rt.anchoredPosition;
        startRot = rt.transform.rotation.eulerAngles.z;
        if (startRot < 0)
        {
            startRot = 360 + startRot;
        }

        setAtLower();
    }

    void OnEnable()
    {
        if (rt != null)
        {
            setAtLower();
        }
    }

    // Update is called once per frame
    void Update()
    {
        rt.anchoredPosition = Vector3.Lerp(rt.anchoredPosition, startPos, posLerp);

        // Eases the z angle toward startRot by rotLerp of the remaining difference each frame.
        rt.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Lerp(rt.transform.rotation.eulerAngles.z, startRot, rotLerp)));
    }

    void setAtLower()
    {
        rt.anchoredPosition = new Vector2(startPos.x, lowerY);
        rt.transform.rotation = Quaternion.Euler(0, 0, lowerRot);
    }
}
