using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flips each assigned icon's active state per call, so one shown and one hidden icon swap.
/// </summary>
public class ToggleIcon : MonoBehaviour {
    public GameObject icon1;
    public GameObject icon2;

    void Start() {

    }

    void Update() {

    }

    public void toggle() {
        if (icon1 != null) icon1.SetActive(!icon1.activeSelf);
        if (icon2 != null) icon2.SetActive(!icon2.activeSelf);
    }
}
