using UnityEngine;
using CI.QuickSave;

public class ResetScoreAndCoins : MonoBehaviour
{
    void Start()
    {
        // Start runs once when this object starts, so merely loading its scene sets both stored
        // values to zero.
        QuickSaveRaw.SaveString("HighScore.txt", 0.ToString());
        QuickSaveRaw.SaveString("Coins.txt", 0.ToString());
    }

    // Update is called once per frame
    void Update()
    {

    }

}
