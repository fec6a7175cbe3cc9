/*
 * Runs a step-by-step tutorial over the revolver. On enable it spawns a copy of a target set with
 * only the first target active. Each frame it reads the revolver's cocked, loaded, fired and
 * cartridge state to show the hint for the next action. The number of destroyed targets picks
 * which fire hint shows, and each change activates the next target. Once none remain, it starts
 * the game through the GameManager and disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {
    public GameObject RevolverObj;
    [Space(5)]
    public GameObject targetsPrefab;
    public GameObject fireGestures;
    public GameObject hammerGesture, cartridgeOutGesture, cartridgeInGesture, dumpGesture, loadGesture;
    public GameObject twoThumbs;

    private Revolver revolver;
    private GameManager gm;
    private int index;
    private int startTargets;
    private GameObject currTargets;

    void Start() {
        revolver = RevolverObj.GetComponent<Revolver>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        index = 0;
        // Counted on the prefab, which never loses children, so the instance's shrinking count
        // measures progress.
        startTargets = targetsPrefab.transform.childCount;
        disableAll();
    }

    private void OnEnable() {
        currTargets = Instantiate(targetsPrefab);
        currTargets.transform.position = Vector3.zero;
        currTargets.transform.GetChild(0).gameObject.SetActive(true);
        for (int i = 1; i < targetsPrefab.transform.childCount; i++) currTargets.transform.GetChild(i).gameObject.SetActive(false);
        twoThumbs.SetActive(true);
    }

    void Update() {
        // Branches are checked in order and the first match wins, so a cocked revolver with rounds
        // left shows a fire hint before any reload hint.
        if (!revolver.isCocked() && revolver.bulletsLoaded() > 0 && revolver.bulletsFired() < 6 && !revolver.isCartridgeOut()) {
            disableAllBut(hammerGesture);
            fireGestures.transform.GetChild(index).gameObject.SetActive(false);
        }
        else if (revolver.isCocked() && revolver.bulletsFired() < 6 && !revolver.isCartridgeOut()) {
            hammerGesture.SetActive(false);
            fireGestures.transform.GetChild(index).gameObject.SetActive(true);
            // Fire hints are indexed by targets destroyed; the previous step's hint is turned off
            // as the next one appears.
            if (index > 0) fireGestures.transform.GetChild(index - 1).gameObject.SetActive(false);
        }
        else if (revolver.bulletsFired() == revolver.bulletsLoaded() && !revolver.isCartridgeOut()) {
            disableAllBut(cartridgeOutGesture);
            fireGestures.transform.GetChild(index).gameObject.SetActive(false);
        }
        else if (revolver.bulletsFired() == revolver.bulletsLoaded() && revolver.bulletsLoaded() > 0 && revolver.isCartridgeOut()) {
            disableAllBut(dumpGesture);
        }
        else if (revolver.bulletsLoaded() < 6 && revolver.isCartridgeOut()) {
            disableAllBut(loadGesture);
        }
        else if (revolver.bulletsLoaded() == 6 && revolver.isCartridgeOut()) {
            cartridgeInGesture.SetActive(true);
            disableAllBut(cartridgeInGesture);
        }

        print("target count:  " + currTargets.transform.childCount);
        int lastIndex = index;
        // Targets destroyed so far: 5 in the prefab with 3 left gives index 2.
        index = startTargets - currTargets.transform.childCount;
        if (lastIndex != index)
        {
            if (currTargets.transform.childCount > 0) {
                // Destroyed targets drop out of the child list, so child 0 is always the next one
                // still standing.
                currTargets.transform.GetChild(0).gameObject.SetActive(true);
            }
            else {
                gm.startGame();
                gameObject.SetActive(false);
            }
        }
    }

    void disableAll() {
        for (int i = 0; i < fireGestures.transform.childCount; i++) fireGestures.transform.GetChild(i).gameObject.SetActive(false);
        hammerGesture.SetActive(false);
        cartridgeOutGesture.SetActive(false);
        cartridgeInGesture.SetActive(false);
        dumpGesture.SetActive(false);
        loadGesture.SetActive(false);
    }

    void disableAllBut(GameObject g) {
        hammerGesture.SetActive(hammerGesture == g);
        cartridgeOutGesture.SetActive(cartridgeOutGesture == g);
        cartridgeInGesture.SetActive(cartridgeInGesture == g);
        dumpGesture.SetActive(dumpGesture == g);
        loadGesture.SetActive(loadGesture == g);
        // Only the first fire hint is hidden here; later fire hints are switched by index in
        // Update.
        fireGestures.transform.GetChild(0).gameObject.SetActive(false);
    }
}
