/*
 * Keeps a speedloader button beside a revolver. While the revolver reports its cartridge out, the
 * button eases toward a sideways offset and is disabled. Otherwise it eases back and is enabled.
 * Pressing it empties the revolver, loads all six chambers, closes the cartridge and destroys the
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Speedloader : MonoBehaviour {
    public GameObject revolverObj;
    private Revolver revolver;
    private Button slButton;

    private Vector3 startPos;
    private Vector3 outPos;
    public float xOffset = -50;
    public float lerpRate = 0.3f;


    void Start() {
        revolver = revolverObj.GetComponent<Revolver>();
        slButton = GetComponent<Button>();
        startPos = transform.position;
        // Only x shifts: a start x of 200 with xOffset -50 gives 150.
        outPos = new Vector3(startPos.x + xOffset, startPos.y, startPos.z);
    }

    void Update() {
        if (revolver.isActiveAndEnabled) {
            if (revolver.isCartridgeOut()) {
                transform.position = Vector3.Lerp(transform.position, outPos, lerpRate);
                slButton.enabled = false;
            }
            else {
                transform.position = Vector3.Lerp(transform.position, startPos, lerpRate);
                slButton.enabled = true;
            }
        }
    }

    public void load() {
        revolver.dumpShells();
        // Chambers are filled by index 0 to 5 after the dump, so every chamber ends up loaded.
        for (int i = 0; i < 6; i++) revolver.loadBullet(i);
        revolver.moveCartridgeOut(false);
        Destroy(gameObject);
    }
}
