/*
 * Runs the game loop: a countdown leads into play, during which the clock ticks down, target
 * groups spawn on a timer with an occasional coin, and other objects report hits, misses, score
 * and coins. When the clock runs out, play(false) shows the results and saves the high score, and
 * coins are saved and an ad may be shown. High score and coins persist as text files through
 * QuickSaveRaw, and a first-run flag is kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    public bool startInPlay = true;
	/// <summary>
	/// Used as a modulus when showing ads; a value of zero shows no ads.
	/// </summary>
	public int gamesBetweenAds = 0;

    /// <summary>
    /// Round length in seconds: Start copies it into startLength, each play(true) restores it,
    /// updateClock counts it down and addTime extends it.
    /// </summary>
    [Space (10f)]
	public float gameTime;
    public float score = 0f;

    [Space(5f)]
    public bool spawnTargets = true;
    public GameObject[] targetGroupPrefabs;
    public float targetSpawnRate = 2f;
    public float targetSpawnXRange = 3f;
    public float targetSpawnYMin;
    public float targetSpawnYMax;

    [Space(5f)]
    public Text timerText;
    public Text msTimerText;
    public Text scoreText;
	public Text coinText;
    /// <summary>
    /// Percent added to the coin chance for each spawned group; it resets to zero when a group gets
    /// a coin, so with 5 a coin comes by the 20th group at the latest.
    /// </summary>
    [Space(5f)]
    public float coinSpawnChanceRoundIncrement = 5f;

    public GameObject inGameUI;
    public GameObject gameOverUI;
    public GameObject mainMenuUI;
    public GameObject countDownUI;
    public GameObject tutorialObj;

    public Text finalScoreText;
    public Text highScoreText;
    public Text targetsHitText;
    public Text totalTimeText;
	public Text accuracyText;

    public GameObject revolver;
    public GameObject aimZone;
    public GameObject tutorialMarker;

	[Space (5f)]
	public float numberIncStretchSize = 1.3f;
	public float numberUnstretchLerp = 0.2f;

    [Space (10f)]
    [Header("DEBUG")]
    public bool useTestGroups;

    //private
    private bool playing;
	private int gamesPlayed;
    private float gameStartTime;
    private float nextSpawnTime;
    private float startLength;
    private int hits;
    private int misses;
	private int coins;
    private float currentCoinSpawnChance;
    private AdController adC;
    private AudioSource audioSource;

    bool countingDown;
    float countdownStart;

    /// <summary>
    /// Resting y scales of the timer and score texts, read in Start; updateLerps eases the texts
    /// back to them after they are stretched.
    /// </summary>
    float timerScaleY;
    float scoreScaleY;

    GameObject[] targetGroups;

    // Use this for initialization
    void Start () {
		// Seeding both files with "0" lets the later Int32.Parse calls read them on a first run.
		if (!CI.QuickSave.QuickSaveRaw.Exists ("HighScore.txt")) {
			CI.QuickSave.QuickSaveRaw.SaveString ("HighScore.txt", "0");
		}
		if(!CI.QuickSave.QuickSaveRaw.Exists("Coins.txt")) {
			CI.QuickSave.QuickSaveRaw.SaveString ("Coins.txt", "0");
		}
        audioSource = GetComponent<AudioSource>();
        adC = GameObject.Find("AdManager").GetComponent<AdController>();
        gamesPlayed = 0;
        score = 0f;
        nextSpawnTime = 0f;
        startLength = gameTime;

        checkFirstTime();

        // play(false) here also runs the results branch, which reads the high-score file, so the
        // seeding above must come first; it also clears Target objects before the menu shows.
        play(false);
        mainMenu();

        Object[] loadedItems;
        if (useTestGroups)
        {
            loadedItems = Resources.LoadAll("Testing");
        }
        else
        {
            loadedItems = Resources.LoadAll("TargetGroups");
        }
        
        targetGroups = new GameObject[loadedItems.Length];
        for(int i = 0; i < loadedItems.Length; i++)
        {
            targetGroups[i] = (GameObject) loadedItems[i];
        }
        timerScaleY = timerText.GetComponent<RectTransform>().localScale.y;
        scoreScaleY = scoreText.GetComponent<RectTransform>().localScale.y; 

	}

    //make sure the next one isn't the same as the last
    int lastIndex = -1;

	// Update is called once per frame
	void Update () {
        if (playing)
        {
	
            updateClock ();
            if (spawnTargets)
            {
                if (Time.time >= nextSpawnTime)
                {
                    Random.InitState((int) Time.time);
                    // Redraws until the index differs from lastIndex, so the same group does not
                    // spawn twice in a row; play(true) resets lastIndex to -1.
                    int index = (int)Random.Range(0f, targetGroups.Length);
                    while(index == lastIndex)
                    {
                        index = (int)Random.Range(0f, targetGroups.Length);
                    }
                    lastIndex = index;
                    GameObject newGroup = Instantiate(targetGroups[index]);
                    newGroup.transform.position = Vector3.zero;
                    // The wait before the next spawn comes from the new group's delayNextGroupBy.
                    nextSpawnTime = Time.time + newGroup.GetComponent<TargetGroup>().delayNextGroupBy;
                    currentCoinSpawnChance += coinSpawnChanceRoundIncrement;
                    // The roll comes after the increment: with 5, the first group has a 5% chance,
                    // the second 10%, and so on until a coin resets it.
                    float randNum = Random.Range(0f, 100);
                    if (randNum <= currentCoinSpawnChance)
                    {
                        newGroup.GetComponent<TargetGroup>().spawnCoin = true;
                        currentCoinSpawnChance = 0f;
                    }
                }

             }

            if (gameTime <= 0f)
            {
				// Coins are written to disk only here, when the clock runs out.
				CI.QuickSave.QuickSaveRaw.SaveString ("Coins.txt", "" + coins);
                play(false);
                //ads
				if (gamesBetweenAds > 0 && (gamesPlayed - 1) % gamesBetweenAds == 0) {
					// The C# remainder keeps the sign, so the first game gives -1; with
					// gamesBetweenAds 3, gamesPlayed runs 0,1,2,3,4 and ads follow the 2nd and 5th
					// games.
					adC.fetchVideoAd ();
				}

				gamesPlayed++;
            }
        }
        else
        {
            if (countingDown)
            {
                // Timeline from countdownStart: countDown shows child 0, child 1 appears during
                // 1.0–1.1 s, child 2 during 2.0–2.1 s, and after 3 s play begins with the Revolver
                // safety off.
                if(Time.time > countdownStart + 3f) {
                    countingDown = false;
                    playing = true;
                    revolver.GetComponent<Revolver>().safety = false;
                }
                else if(Time.time > countdownStart + 2f && Time.time < countdownStart + 2.1f)
                {
                    countDownUI.transform.GetChild(2).gameObject.SetActive(true);
                }
                else if (Time.time > countdownStart + 1f && Time.time < countdownStart + 1.1f)
                {
                    countDownUI.transform.GetChild(1).gameObject.SetActive(true);
                } 
            }
        }
        updateLerps();
    }

    /// <summary>
    /// play(true) only starts the countdown, so playing stays false until Update finishes it, while
    /// play(false) stops play at once; both then toggle the in-game UI, game-over UI, Revolver and
    /// aim zone.
    /// </summary>
    public void play (bool b) {
        if (b)
        {
            countDown();
        }
        else
        {
            playing = b;
        }
        inGameUI.SetActive(b);
        gameOverUI.SetActive(!b);
        revolver.SetActive(b);
        aimZone.SetActive(b);
        if (b) {
            Random.InitState((int) Time.time);
            currentCoinSpawnChance = 0f;
            nextSpawnTime = Time.time + 2f;
            gameTime = startLength;
            score = 0f;
            hits = 0;
            misses = 0;
            gameStartTime = Time.time;
            lastIndex = -1;
            mainMenuUI.SetActive(false);
            revolver.GetComponent<Revolver>().resetAndLoad();
			// Coins are reloaded from the file at each round start, and addCoin counts on top of
			// that total.
			coins = System.Int32.Parse (CI.QuickSave.QuickSaveRaw.LoadString ("Coins.txt"));
			coinText.text = "$" + coins;
        }
        else {
            revolver.GetComponent<Revolver>().safety = true;
            finalScoreText.text = scoreText.text;
            targetsHitText.text = "" + hits;
            totalTimeText.text = "" + (int)(Time.time - gameStartTime);
            // Mathf.Max keeps the divisor at least 1: 3 hits and 1 miss give 0.75, shown as 75%,
            // and no shots give 0%.
            float accuracy = ((float)hits / Mathf.Max(hits + misses, 1));
            print("hits: " + hits + "  misses: " + misses + "  accuracy: " + accuracy);
            accuracyText.text = "" + (int)(accuracy * 100f) + "%";
            int curHS = System.Int32.Parse(CI.QuickSave.QuickSaveRaw.LoadString("HighScore.txt"));
            int curScore = (int)score;
            if(curScore > curHS)
            {
                CI.QuickSave.QuickSaveRaw.SaveString("HighScore.txt", "" + curScore);
                curHS = curScore;
            }
            highScoreText.text = "" + curHS;

            killTargets();
        }
    }

    public void mainMenu()
    {
        gameOverUI.SetActive(false);
        mainMenuUI.SetActive(true);

        killTargets();
    }

    public void countDown()
    {
        revolver.GetComponent<Revolver>().safety = true;
        countDownUI.transform.GetChild(0).gameObject.SetActive(true);
        countingDown = true;
        countdownStart = Time.time;
    }

    public void tutorial()
    {
        tutorialMarker.SetActive(false);
        mainMenuUI.SetActive(false);
        gameOverUI.SetActive(false);
        inGameUI.SetActive(false);
        // The Revolver is armed with its safety off, but playing stays false, so no clock runs and
        // no groups spawn.
        revolver.SetActive(true);
        revolver.GetComponent<Revolver>().resetAndLoad();
        revolver.GetComponent<Revolver>().safety = false;
        aimZone.SetActive(true);
        tutorialObj.SetActive(true);
    }

    public void startGame()
    {
        tutorialMarker.SetActive(false);
        play(true);
    }

    public void addHit()
    {
        hits++;
    }

    public void addMiss()
    {
        misses++;
    }

    public void toggleAudio()
    {
        audioSource.enabled = !audioSource.enabled;
        AudioSource otherSource = revolver.GetComponent<AudioSource>();
        otherSource.enabled = !otherSource.enabled;
    }

    public void pause()
    {
        // A time scale of 0 freezes scaled time, so the clock and spawn timer stop; the Revolver
        // is disabled so its Update no longer runs.
        Time.timeScale = 0f;
        revolver.GetComponent<Revolver>().enabled = false;
    }

    public void resume()
    {
        Time.timeScale = 1f;
        revolver.GetComponent<Revolver>().enabled = true;
    }

    public void addTime(float f) {
        gameTime += f;
		timerText.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1f, numberIncStretchSize, 1f);
    }

    public void addScore(float f)
    {
        score += f;
		scoreText.gameObject.GetComponent<RectTransform> ().localScale = Vector3.one * numberIncStretchSize;
    }

	public void addCoin() {
		coins++;
		coinText.text = "$" + coins;
	}

    private void checkFirstTime()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the tutorial marker shows only until
        // the first run sets the flag.
        int hasPlayed = PlayerPrefs.GetInt("HasPlayed");
        if(hasPlayed == 0)
        {
            tutorialMarker.SetActive(true);
            PlayerPrefs.SetInt("HasPlayed", 1);
        }
        else
        {
            tutorialMarker.SetActive(false);
        }
    }

    private void updateClock () {
        gameTime -= Time.deltaTime;
        int timer = (int)(gameTime);
        timerText.text = "" + timer;
        // Tenths digit: with gameTime 12.37 the timer reads 12, and (int)123.7 % 10 = 3 is shown
        // as .3.
        int ms = (int)(gameTime * 10) % 10;
        msTimerText.text = "." + ms;
        scoreText.text = "" + (int)score;
    }

	private void updateLerps() {
		RectTransform timerRect = timerText.gameObject.GetComponent<RectTransform> ();
		RectTransform scoreRect = scoreText.gameObject.GetComponent<RectTransform> ();
		// Only y is eased and x is forced to 1, so the uniform stretch from addScore keeps only
		// its height after this runs.
		timerRect.localScale = new Vector3 (1f, Mathf.Lerp (timerRect.localScale.y, timerScaleY, numberUnstretchLerp), 1f);
		scoreRect.localScale = new Vector3 (1f, Mathf.Lerp (scoreRect.localScale.y, scoreScaleY, numberUnstretchLerp), 1f);
	}

    private void killTargets () {
        GameObject[] targets = GameObject.FindGameObjectsWithTag ("Target");
        foreach (GameObject g in targets) {
            Destroy (g);
        }
    }
}
