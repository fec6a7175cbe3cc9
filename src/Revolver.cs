/*
 * A six-chamber revolver driven by touch. Update reads the touches: a downward drag cocks the
 * hammer, or dumps the shells while the cartridge is open. A long leftward drag opens the
 * cartridge and a long rightward drag closes it. A quick tap on the aim zone fires when the gun is
 * cocked and closed. A quick tap elsewhere while the cartridge is open loads the next empty
 * chamber. The bullets array, currentbullet and the cocked, cartridgeOut and dumped flags are
 * shared by these paths. Every frame, position, scale, rotation and cartridge spin are eased
 * toward their targets.
 */
using UnityEngine;

public class Revolver : MonoBehaviour
{
    /// <summary>
    /// While true, Update ignores all touches, but the easing animations below it still run.
    /// </summary>
    public bool safety;

    /// <summary>
    /// Percentage checked in loadBullet against Random.Range(0, 100): with 5, any roll of 5 or less
    /// makes the chamber explosive.
    /// </summary>
    [Range(0.0f, 100.0f)]
    [Space(10)]
    public float explosiveBulletChance = 5;

    //Tutorial tap location
    [Space(10)]
    public GameObject aimZone;

    [Space(5)]
    public GameObject bulletPrefab;
    public GameObject bulletExpPrefab;

    public GameObject fallingShellPrefab;

    public GameObject smallPoof;

    public GameObject muzzleFlash;
    public GameObject hammerSparks;

    /// <summary>
    /// World position where bullets spawn; the firing angle is measured from this point to the tap.
    /// </summary>
    public Vector3 bulletOrigin;

    public Sprite shellNormalSprite;
    public Sprite shellExpSprite;

    public GameObject hammerNorm;
    public GameObject hammerBack;

    /// <summary>
    /// Children 0 to 5 are the loaded shell sprites, one per chamber; children 6 to 11 are the
    /// fired-shell sprites of the same chambers, reached as GetChild(i + 6).
    /// </summary>
    public GameObject cartridge;
    public Vector2 cartridgeInPos;
    public Vector2 cartridgeOutPos;
    /// <summary>
    /// This and the other lerp factors are the fraction of the remaining distance covered in each
    /// Update call; they are not scaled by deltaTime.
    /// </summary>
    public float cartridgeLerp = 0.3f;

    /// <summary>
    /// Drag distance in world units for a vertical swipe; horizontal swipes need twice this.
    /// </summary>
    public float swipeDistance = 0.3f;

    [Space(15)]
    public Vector3 recoilSize;
    public float recoilInitialLerp = 0.6f;
    public float recoilReturnLerp = 0.25f;
    /// <summary>
    /// Recoil ends once the scale is within this distance of recoilSize.
    /// </summary>
    public float minDifference = 0.1f;
    public float upLerp = 0.5f;

    public float shellInSizeMult = 1.25f;
    public float shellInLerp = 0.3f;

    /// <summary>
    /// Degrees of z rotation set at once when the cartridge opens (positive) or closes (negative);
    /// Update then eases it back to 0.
    /// </summary>
    public float flickOutRotation = 11;
    public float flickReturnLerp = 0.2f;

    public float cartridgeSpinLerp = 0.5f;
    

    //reload icon
    [Space(15)]
    public GameObject reloadIcon;

    //sfx
    [Space(15)]
    public AudioClip hammerCockClip;
    public AudioClip hammerClickInClip;

    public AudioClip fireClip;
    public AudioClip fireLastClip;

    public AudioClip cartridgeOutClip;
    public AudioClip cartridgeInClip;
    public AudioClip shellsFallingClip;

    public AudioClip bulletInClip;
    public AudioClip bulletExpInClip;
    private AudioSource audioSource;

    /// <summary>
    /// Set when a touch begins; used for the 0.2 second tap test and as the origin of swipe
    /// offsets.
    /// </summary>
    private float touchTime;
    private Vector2 touchPos;

    private bool cocked;
    private bool dumped;
    private bool cartridgeOut;

    private float currCartridgeRot;
    /// <summary>
    /// Target angle, lowered by 60 on each shot and never wrapped; currCartridgeRot eases toward
    /// it.
    /// </summary>
    private float cartridgeRot;

    /// <summary>
    /// Index 0 to 5 of the chamber under the hammer.
    /// </summary>
    private int currentbullet;
    private BulletState[] bullets;

    private Vector3 startSize;

    private bool recoiling;

    private Vector3 startPos;

    private Vector3 shellStartSize;

    /// <summary>
    /// Set to "swipe" when a drag dumps the shells, so releasing that same touch is not read as a
    /// loading tap; reset to "none" at every touch end.
    /// </summary>
    private string touchType;

    //Value: 0 = normal, 1 = explosive
    public enum BulletType { normal, explosive };

    /// <summary>
    /// A fired chamber stays loaded until the shells are dumped, so fired implies loaded.
    /// </summary>
    public class BulletState
    {
        public bool loaded;
        public bool fired;
        public BulletType bType;
    }

    /// <summary>
    /// Drops the gun to y -10 so that Update's lerp toward startPos makes it rise into place each
    /// time it is enabled.
    /// </summary>
    void OnEnable()
    {
        transform.position = new Vector3(0, -10, 0);

        cockHammer(false);
    }

    void Awake()
    {
        // Captured here, before OnEnable first moves the gun down.
        startPos = transform.position;

        audioSource = GetComponent<AudioSource>();

        //initialize cartridge info
        cartridge.transform.localPosition = cartridgeInPos;
        currCartridgeRot = 0;
        cartridgeRot = 0;
        currentbullet = 0;

        //initialize bullet sates
        bullets = new BulletState[6];
        // All six chambers start loaded and unfired, with the enum's default type, normal.
        for(int i = 0; i < 6; i++)
        {
            bullets[i] = new BulletState();
            bullets[i].loaded = true;
        }

        startSize = transform.localScale;

        // Child 0's scale is used as the rest size for all six shell sprites.
        shellStartSize = cartridge.transform.GetChild(0).localScale;

        recoiling = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(!safety)
        {
            //detect touches
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    //start potential tap timer
                    touchTime = Time.time;
                    touchPos = Camera.main.ScreenToWorldPoint(touch.position);
                }

        
                else if (touch.phase == TouchPhase.Moved)
                {
                    Vector2 currPos = Camera.main.ScreenToWorldPoint(touch.position);
        
                    //check for flicks
                    if (currPos.y - touchPos.y <= -swipeDistance)
                    {
                        if (cartridgeOut & !dumped)
                        {
                            touchType = "swipe";

                            //dump shells
                            dumpShells(); 

                        }
                        else if (!cartridgeOut && !cocked)
                        {
                            //cock hammer
                            cockHammer(true);
                        }
                    }
                    else if(!cartridgeOut && currPos.x - touchPos.x <= -swipeDistance*2)
                    {
                        //open cartridge
                        moveCartridgeOut(true);
        
                    }
                    else if(cartridgeOut && currPos.x - touchPos.x >= swipeDistance*2)
                    {
                        //close cartridge
                        moveCartridgeOut(false);
                        dumped = false;
                    }
        
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    Vector3 touchWorldPos = Camera.main.ScreenToWorldPoint(touch.position);

                    // A release within 0.2 seconds of the touch start counts as a tap, however far
                    // the finger moved.
                    if(Time.time - touchTime <= 0.2f)
                    {
                        //check if tap
                        //Aim Zone Interactions
                        if (aimZone.GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchWorldPos))
                        {
                            // Firing needs a cocked hammer and a closed cartridge. The hammer is
                            // uncocked after any aim-zone tap, even on an empty or spent chamber,
                            // so each shot needs a fresh downward swipe.
                            if (cocked && !cartridgeOut)
                            {
                                //if current chamber has a bullet
                                if (bullets[currentbullet].loaded)
                                {
                                    //fire bullet
                                    if (!bullets[currentbullet].fired)
                                    {
                                        //make bullet with correct type
                                        GameObject bullet;
                                        if (bullets[currentbullet].bType == BulletType.normal)
                                        {
                                            bullet = Instantiate(bulletPrefab);
                                        }
                                        else
                                        {
                                            bullet = Instantiate(bulletExpPrefab);
                                        }

                                        bullet.transform.position = bulletOrigin;

                                        //make proper angle rotation
                                        Vector3 dif = (touchWorldPos - bulletOrigin).normalized;
                                        // Atan2 gives the angle from the +x axis. Subtracting 90
                                        // turns the object's local up axis toward the tap; for
                                        // example, a tap straight above the origin gives r = 90
                                        // and a rotation of 0.
                                        float r = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
                                        bullet.transform.rotation = Quaternion.Euler(0, 0, r - 90);

                                        //unhide falling shell
                                        cartridge.transform.GetChild(currentbullet + 6).gameObject.SetActive(true);
                                        cartridge.transform.GetChild(currentbullet + 6).rotation = Quaternion.identity;


                                        bullets[currentbullet].fired = true;

                                        //Sfx handling
                                        muzzleFlash.GetComponent<ParticleSystem>().Play();
                                        hammerSparks.GetComponent<ParticleSystem>().Play();
                                        // The count is taken after this chamber is marked fired.
                                        // With 6 loaded, the sixth shot makes fired 6, which is
                                        // not below 6, so fireLastClip plays.
                                        if (bulletsFired() < bulletsLoaded())
                                        {
                                            audioSource.PlayOneShot(fireClip);
                                        }
                                        else
                                        {
                                            audioSource.PlayOneShot(fireLastClip);
                                        }

                                        // The chamber advances only after a shot that was actually
                                        // fired.
                                        rotateCartridge();

                                        //start recoil
                                        recoiling = true;
                                    }
                                }
                            }

                            //uncock hammer
                            cockHammer(false);
                        }
                        //console out reloading
                        else if (touchType != "swipe" && cartridgeOut && bulletsLoaded() < 6)
                        {
                            //load bullet into chamber (find next empty chamber first)
                            int toLoad;
                            // The search starts at currentbullet and wraps from 5 to 0. With
                            // currentbullet 4 and chambers 4 and 5 loaded, chamber 0 is loaded.
                            // The loop ends because fewer than six chambers are loaded.
                            toLoad = currentbullet;
                            while (bullets[toLoad].loaded)
                            {
                                toLoad += 1;
                                if (toLoad == 6)
                                {
                                    toLoad = 0;
                                }
                            }
                            loadBullet(toLoad);

                            
                        }
                    }

                    touchType = "none";
                }
            }
        }

        // Everything from here on runs every frame, with or without touches or safety.
        updateCartridge();


        //handle recoil
        handleRecoil();
        //zoom back to start
        transform.position = Vector3.Lerp(transform.position, startPos, upLerp);

        //return flick
        float z = transform.rotation.eulerAngles.z;
        // eulerAngles gives 0 to 360, so 349 becomes -11 and eases to 0 the short way instead of
        // climbing toward 360.
        if(z > 180)
        {
            z -= 360;
        }
        transform.rotation = Quaternion.Euler(Vector3.forward * Mathf.Lerp(z,0,flickReturnLerp));

        //update shell sizes
        shellSizeLerps();
        checkIfEmpty();
    }


    /// <summary>
    /// Updates hammer to be positioned cocked or not
    /// TRUE is cocked, FALSE is uncocked
    /// </summary>
    ///
    void cockHammer(bool b)
    {
        // Swaps the two hammer objects and plays a click on every call, even if the state does not
        // change.
        hammerNorm.SetActive(!b);
        hammerBack.SetActive(b);
        cocked = b;

        //only if audioSource is initialized
        if(audioSource != null)
        {
            if (cocked)
            {
                audioSource.PlayOneShot(hammerCockClip);
            }
            else
            {
                audioSource.PlayOneShot(hammerClickInClip);
            }
        }
    }

    public bool isCocked()
    {
        return cocked;
    }

    /// <summary>
    /// Sets the cartridge state between IN and OUT
    /// TRUE is OUT, FALSE is IN
    /// </summary>
    ///
    public void moveCartridgeOut(bool b)
    {
        cartridgeOut = b;

        // The flick rotation is set at once; Update's return-flick step eases it back.
        if(cartridgeOut)
        {
            //add flick rotation
            transform.rotation = Quaternion.Euler(Vector3.forward * flickOutRotation);


            //play sfx
            audioSource.PlayOneShot(cartridgeOutClip);
        }
        else
        {
            //add flick rotation
            transform.rotation = Quaternion.Euler(Vector3.forward * -flickOutRotation);
            print(transform.rotation.eulerAngles.z);

            //play sfx
            audioSource.PlayOneShot(cartridgeInClip);

            dumped = false;
        }
    }

    /// <summary>
    /// Does the smooth lerping of the cartridge for opening and closing
    /// </summary>
    ///
    void updateCartridge()
    {
        // Eases the cartridge toward its open or closed position and its spin toward cartridgeRot.
        // Because cartridgeRot is never wrapped, after 12 shots the target is -720.
        Vector3 target;

        if(cartridgeOut)
        {
            target = cartridgeOutPos;
        }
        else
        {
            target = cartridgeInPos;
        }

        //set proper position
        cartridge.transform.localPosition = Vector3.Lerp(cartridge.transform.localPosition,target, cartridgeLerp);

        currCartridgeRot = Mathf.Lerp(currCartridgeRot, cartridgeRot, cartridgeSpinLerp);
        cartridge.transform.rotation = Quaternion.Euler(new Vector3(0, 0, currCartridgeRot));
    }


    /// <summary>
    /// Performs the recoil animation of the revolver
    /// </summary>
    ///
    void handleRecoil()
    {
        // Recoil has two phases: the scale grows toward recoilSize until it is within
        // minDifference of it, then it eases back to startSize.
        if(recoiling)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, recoilSize, recoilInitialLerp);
            if ((recoilSize - transform.localScale).magnitude <= minDifference)
            {
                recoiling = false;
            }
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, startSize, recoilReturnLerp);

        }
    }

    /// <summary>
    /// Rotates the cartridge by one bullet
    /// </summary>
    ///
    void rotateCartridge()
    {
        // One chamber is 360 / 6 = 60 degrees.
        cartridgeRot -= 360.0f / 6.0f;
        currentbullet += 1;
        if (currentbullet == 6)
        {
            currentbullet = 0;
        }

        //reset all falling shells' rotations
        for(int i = 6; i < 6+6; i++)
        {
            cartridge.transform.GetChild(i).rotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Returns the amount of loaded bullets in the gun at the moment
    /// </summary>
    /// 
    public int bulletsLoaded()
    {
        int num = 0;
        // Guards against being called before Awake creates the array.
        if (bullets != null)
        {
            foreach (BulletState b in bullets)
            {
                if (b.loaded)
                {
                    num++;
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Returns the amount of fired bullets in the gun at the moment
    /// </summary>
    /// 
    public int bulletsFired()
    {
        int num = 0;
        foreach (BulletState b in bullets)
        {
            if (b.fired)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Creates a falling shell object and resets the bullets
    /// </summary>
    ///
    public void dumpShells()
    {
        // A falling shell is spawned for every loaded chamber, fired or not. Then every chamber is
        // cleared, and both shell sets are hidden.
        for(int i = 0; i < 6; i++)
        {
            if(bullets[i].loaded)
            {
                // Reseeds Unity's shared random generator with the chamber index plus the time in
                // milliseconds, which also affects later Random calls such as the type roll in
                // loadBullet.
                Random.InitState(i + (int)(Time.time * 1000));
                GameObject shell = Instantiate(fallingShellPrefab);
                shell.transform.position = cartridge.transform.GetChild(i).position;
                shell.transform.rotation = cartridge.transform.GetChild(i).rotation;
                // Normal shells keep the prefab's own sprite.
                if(bullets[i].bType == BulletType.explosive)
                {
                    shell.GetComponent<SpriteRenderer>().sprite = shellExpSprite;
                }
            }

            //reset bullet state
            bullets[i].loaded = false;
            bullets[i].fired = false;

            //hide shells and fallingshells in cartridge
            cartridge.transform.GetChild(i).gameObject.SetActive(false);
            cartridge.transform.GetChild(i+6).gameObject.SetActive(false);
        }

        // Blocks further dumps from the same drag until the cartridge is closed.
        dumped = true;

        audioSource.PlayOneShot(shellsFallingClip);
    }

    /// <summary>
    /// Loads bullet into the gun, given the index of the empty shell
    /// </summary>
    /// 
    public void loadBullet(int index)
    {
        Transform loadShell = cartridge.transform.GetChild(index);
        float shellType = Random.Range(0.0f,100.0f);
        // A roll at or below the chance gives an explosive round; the sprite, effects and sound
        // follow the type.
        if(shellType <= explosiveBulletChance)
        {
            //explosive bullet
            bullets[index].bType = BulletType.explosive;
            loadShell.GetComponent<SpriteRenderer>().sprite = shellExpSprite;

            //Spawn explosive bullet loading
            GameObject p = Instantiate(smallPoof);
            p.transform.position = loadShell.position;
            p.GetComponent<ParticleSystem>().Play();

            //Sfx
            audioSource.PlayOneShot(bulletExpInClip);
        }
        else
        {
            //normal bullet
            bullets[index].bType = BulletType.normal;
            loadShell.GetComponent<SpriteRenderer>().sprite = shellNormalSprite;

            //Sfx
            audioSource.PlayOneShot(bulletInClip);
        }
        //scale to starting size * mult
        loadShell.localScale = (shellStartSize)*shellInSizeMult;


        //Unhide shell
        cartridge.transform.GetChild(index).gameObject.SetActive(true);

        bullets[index].loaded = true;
    }

    /// <summary>
    /// Handles the shell size changes after loading each one
    /// </summary>
    ///
    void shellSizeLerps()
    {
        // Every shell is eased toward its rest size each frame, including hidden ones.
        for (int i = 0; i < 6; i++)
        {
            Transform t = cartridge.transform.GetChild(i);
            t.localScale = Vector3.Lerp(t.localScale, shellStartSize, shellInLerp);
        }
    }

    /// <summary>
    /// Activates the reload icon when all loaded bullets are fired
    /// </summary>
    void checkIfEmpty()
    {
        // Also true when nothing is loaded and nothing fired, for example right after a dump.
        reloadIcon.SetActive(bulletsFired() == bulletsLoaded());
    }

    /// <summary>
    /// Gets rid of all bullets and loads in 6 new ones with 0 explosives
    /// </summary>
    public void resetAndLoad()
    {
        // The chance is set to 0 for the duration so that all six new rounds are normal, then
        // restored.
        float placeHolder = explosiveBulletChance;

        explosiveBulletChance = 0;

        dumpShells();
        for (int i = 0; i < 6; i++)
        {
            loadBullet(i);
        }

        
        // Closing plays the closing sound and flick and clears dumped, whatever state the
        // cartridge was in before.
        moveCartridgeOut(false);

        explosiveBulletChance = placeHolder;
    }

    /// <summary>
    /// Returns the status of the cartridge
    /// </summary>
    public bool isCartridgeOut()
    {
        return cartridgeOut;
    }
}
