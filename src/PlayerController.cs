/*
 * Runs one lane-hopping run: it loads the chosen character, turns input into one-step moves, grows
 * a chase gauge every frame, and ends the run on collisions. Awake publishes the component as the
 * static instance and picks the character from trial data or saved preferences. Start spawns the
 * model and themes the cameras, and StartGame then sets isPlay so that Update starts handling the
 * timer, gauge and movement. Each accepted AddMovement raises the score, lowers the gauge and sets
 * moveCommand and isMoving, and Update lerps the player toward newPosition until it is within 0.1.
 * A collision starts the Dead coroutine, which may stop at a revive offer; Revive and the Resume
 * countdown then clear isBump and set isPlay again. Scores, coin timestamps and settings are kept
 * in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the component that woke most recently; other controllers and the static
    /// PickedBoneObstacle reach this object through it.
    /// </summary>
    public static PlayerController instance;
    public static bool quitAble = true;

    /// <summary>
    /// AddMovement resets timerCount to this after every accepted move, so the bark window in
    /// Update (timerCount between 1.5 and 2) comes about 3 to 3.5 seconds after the last move.
    /// </summary>
    private static float timerValue = 5f;
    /// <summary>
    /// Empty means no step is in progress, and while it is empty Update re-captures the start
    /// positions every frame. "Left" and "Right" pick lane x of -1 or 1, and any other text, such
    /// as "Forward", keeps the current x.
    /// </summary>
    private string moveCommand = string.Empty;

    #region Track

    /// <summary>
    /// Position captured while idle; the next step's z is measured from it.
    /// </summary>
    private Vector3 startPosition;
    private Vector3 newPosition;
    /// <summary>
    /// Camera rig position captured while idle; only its x and y are reused when the camera
    /// follows.
    /// </summary>
    private Vector3 startCameraPosition;
    private Vector3 newCameraPosition;
    /// <summary>
    /// Target z of the current step, one queueDistance ahead of startPosition.
    /// </summary>
    private float zPosition;
    /// <summary>
    /// Multiplied by Time.deltaTime as the Lerp factor, so a higher value closes the gap to
    /// newPosition faster.
    /// </summary>
    public float slipSpeed;

    /// <summary>
    /// True from an accepted move until the player arrives. AddMovement refuses new moves while it
    /// is set, so only one step runs at a time.
    /// </summary>
    public bool isMoving = false;
    public bool isMoveEnabled = true;

    public GameObject controlButton;
    public GameObject pausePopup;
    public GameObject pauseButton;
    public GameObject optionPopup;

    #endregion Track

    #region Player

    public Animator anim;

    /// <summary>
    /// Returns the same Animator as anim, which stays unset until Start instantiates the character.
    /// </summary>
    public Animator playerChar {
        get
        {
	        return anim;
        }
    }
    
    /// <summary>
    /// Set as soon as Dead starts and cleared only at the end of Resume. While it is true,
    /// collisions and moves are ignored.
    /// </summary>
    public bool isBump = false;
    public int score = 0;
    public int highScore;
    public int lastScore;
    public UILabel scoreLabel;
    public UILabel topLabel;
    public UILabel topLabelTitle;
    public UISprite appreciationSprite;
    /// <summary>
    /// Chooses among the four 100-point appreciation sprites and wraps from 3 back to 0.
    /// </summary>
    private int appreciationSpriteIndex = 0;
    public UIMovement scoreAppreciationMovement;
    /// <summary>
    /// Street coins counted for achievements and analytics only; they are never added to the coin
    /// store.
    /// </summary>
    public int coinGet = 0;
    /// <summary>
    /// Coins earned this run but not yet committed. Dead adds them to QueueStoreHandler and zeroes
    /// this field.
    /// </summary>
    public int coinReceive = 0;
    public UILabel coinLabel;
    public GameObject gatchaPlay;
    /// <summary>
    /// Switched on by the first accepted move; until then the idle timer and the gauge growth in
    /// Update stay off.
    /// </summary>
    public bool isTimer = false;
    public bool movingCamera = false;
    public int characterId;
    public string characterName;
    public Texture[] characterTexture;
    /// <summary>
    /// Static, so it survives scene reloads and is filled only once. Keys are texture names, and
    /// characterName must match one of them for Start to find the skin.
    /// </summary>
    public static Dictionary<String, Texture> textureDict = new Dictionary<String, Texture>();

    /// <summary>
    /// Set by Start only for characters that use a particle trail; Dead checks it before stopping
    /// the particle.
    /// </summary>
    private bool isParticle = false;
    public ParticleSystem[] particleList;
    private ParticleSystem particle;
    public Texture[] particleTexture;

    public AudioClip getCoin;
    public AudioClip freeCoin;
    public AudioSource coinSFX;

    public GameObject lightingPrefab;
    public Camera[] cameraPrefab;

    public DateTime freeCoinTime;
    public DateTime lastFreeCoin;

    #endregion Player

    #region Charcater Behaviour

    #region Dog

    public UIProgressBar progressBar;

    /// <summary>
    /// Gauge amount removed per accepted move; AddMovement never lets the gauge drop below 0.05.
    /// </summary>
    public float decreamentValue;
    /// <summary>
    /// Gauge amount added on every Update frame while the dog is chasing. It is not scaled by
    /// deltaTime, grows by addValue every 30 points up to maxValue, and ChangeIncrement scales it
    /// temporarily.
    /// </summary>
    public float increamentValue;
    public float addValue;
    public float maxValue;

    public bool isWarning = false;
    public UISprite warningRed;
    /// <summary>
    /// Alpha applied to the red overlay. It keeps its last value when the gauge falls to 0.7 or
    /// below while isWarning is still true.
    /// </summary>
    private float warningAlpha = 0;
    /// <summary>
    /// Guards BarkWarning so it runs once; the coroutine clears it about 11.5 seconds later.
    /// </summary>
    public bool isBark = false;
    public UISprite[] warningBark;
    /// <summary>
    /// Copied from warningRed in Awake so that only its alpha changes afterwards.
    /// </summary>
    public Color warningColor;
    public float blinkSpeed = 0f;

    #endregion Dog

    #endregion Character Behaviour

    #region UI

    /// <summary>
    /// While true, Update keeps restarting the bark sound whenever it stops; BoneBark clears it.
    /// </summary>
    public bool isBoneBark = false;

    /// <summary>
    /// Copied from StageGenerator in Start; it is the z distance of one forward step.
    /// </summary>
    private float queueDistance;

    /// <summary>
    /// Gates the timer, gauge, collisions and movement; StartGame and Resume set it and Dead clears
    /// it.
    /// </summary>
    public bool isPlay = false;
    public bool isPause = false;

    public GameObject hud;
    public GameObject infoPanel;

    private string query;

    public ParticleSystem coinEffect;
    public Camera coinCamera;

    public UISprite coinSpriteText;
    public UISprite playerIcon;

    public Texture[] cloudTex;

    public ParticleSystem bumpParticle;
    #endregion UI

    #region Power Ups

    /// <summary>
    /// Becomes true on the first move made outside the tutorial; the gauge only grows after that.
    /// </summary>
    private bool isFirst = false;
    /// <summary>
    /// True while a bone effect is counting down boneTimerCount in Update.
    /// </summary>
    [HideInInspector] private bool isTimerBone = false;
    public float boneTimerCount;
    [HideInInspector] public float boneTimerValue = 2f;
    /// <summary>
    /// increamentValue saved before a bone effect changes it. 0 means nothing is saved, so stacked
    /// effects keep the first saved value.
    /// </summary>
    public float normalSpeed;

    /// <summary>
    /// When the player arrives with this set, Update mirrors the target x so the player slides back
    /// to the other lane instead of stopping.
    /// </summary>
    public bool isBubble;
    /// <summary>
    /// Type passed to the last DeadBubble call; a bubbled car hit passes it in again.
    /// </summary>
    public string type;

    #endregion Power Ups


    /// <summary>
    /// Sky texture chosen once by ToggleSky and reused on later camera switches.
    /// </summary>
    private Texture tempSky;
    /// <summary>
    /// ToggleSky clears it for characters without a themed sky, and AddMovement then starts a cloud
    /// transition every 50 points.
    /// </summary>
    public bool isTheme = true;

    public UISprite nameSprite;
    public UILabel dogSpeedLabel;
    public UILabel resumeCountLabel;

    /// <summary>
    /// Recorded by the collision handlers and read by Revive to decide how the player is put back.
    /// </summary>
    public eDeadCause deadCause;

    public GameObject reviveByCoin;
    public GameObject freeCoinTutObject;

    /// <summary>
    /// Loads saved scores, the character and the skin table before any Start runs, so that Start
    /// and other scripts can rely on instance and characterName.
    /// </summary>
    void Awake()
    {
        instance = this;
        // GetInt returns 0 when the key is absent, so a first run starts with zero scores.
        highScore = PlayerPrefs.GetInt("HighScore");
        lastScore = PlayerPrefs.GetInt("LastScore");
        // Filled only while empty. Dictionary.Add throws if two textures in the folder share a
        // name.
        if (textureDict.Count <= 0)
        {
            characterTexture = Resources.LoadAll<Texture>("SelectionTexture");
            foreach (Texture texture in characterTexture)
            {
                textureDict.Add(texture.name, texture);
            }
        }
        CheckFreeCoin();
        warningColor = warningRed.color;

        // -1 means no trial character. Otherwise the trial id is one higher than characterId; for
        // example, trial id 3 gives characterId 2 and the icon "Gauge-Icon-2".
        int trialCharacterId = TrialDataController.GetCurrentCharId();
        if (trialCharacterId != -1)
        {
            characterId = trialCharacterId - 1;
            characterName = DatabaseController.RetrieveDataFromId(trialCharacterId).name;
        }
        else
        {
            characterId = PlayerPrefs.GetInt("CharacterID", 0);
            characterName = PlayerPrefs.GetString("CharacterName", "Poi");
        }

        
        playerIcon.spriteName = "Gauge-Icon-" + characterId;

        Debug.Log("Change Char");
    }

    // Use this for initialization
    void Start()
    {
        // Clears any power-up left over from an earlier run, since the type is static.
        PowerUpController.type = ePowerUpType.POWER_UP_NONE;
        #region Player

        // Allows one revive offer per scene load; Dead clears it at the first death.
        reviveAble = true;
        topLabelTitle.text = "Top: " + highScore;
        topLabelTitle.gameObject.SetActive(true);
        #endregion Player

        #region Track

        queueDistance = StageGenerator.instance.queueDistance;

        #endregion Track
        // Themes both camera backgrounds for some characters. Two branches, including the default,
        // also switch on the lighting object.
        switch (characterName)
        {
            case "Skelly":
                cameraPrefab[0].backgroundColor = new Color(59f / 255f, 61f / 255f, 64f / 255f);
                cameraPrefab[1].backgroundColor = new Color(59f / 255f, 61f / 255f, 64f / 255f);
                break;
            case "Jack Pumpkin":
                cameraPrefab[0].backgroundColor = new Color(56f / 255f, 29f / 255f, 0f);
                cameraPrefab[1].backgroundColor = new Color(56f / 255f, 29f / 255f, 0f);
                break;
            case "Dracula":
                cameraPrefab[0].backgroundColor = new Color(30f / 255f, 17f / 255f, 45f / 255f);
                cameraPrefab[1].backgroundColor = new Color(30f / 255f, 17f / 255f, 45f / 255f);
                break;
            case "Zombie":
                cameraPrefab[0].backgroundColor = new Color(0f, 28f / 255f, 8f / 255f);
                cameraPrefab[1].backgroundColor = new Color(0f, 28f / 255f, 8f / 255f);
                break;
            case "Poi":
                cameraPrefab[0].backgroundColor = new Color(0f, 28f / 255f, 8f / 255f);
                cameraPrefab[1].backgroundColor = new Color(0f, 28f / 255f, 8f / 255f);
                lightingPrefab.SetActive(true);
                break;
            default:
                lightingPrefab.SetActive(true);
                break;
        }
        #region Spawn Character
        // Loads "CharObject/" plus the character name. Renaming the clone to "Char" is what lets
        // later transform.Find("Char") calls find it.
        GameObject prefab = Instantiate(Resources.Load<GameObject>("CharObject/" + characterName));
        prefab.name = "Char";
        prefab.transform.parent = this.gameObject.transform;
        prefab.transform.localPosition = new Vector3(0, -0.45f, 0);
        anim = prefab.GetComponent<Animator>();

        UpdateCoinLabel();

        // Re-skins every direct child of the model except "Control" and "ball". The lookup throws
        // if characterName has no entry in textureDict.
        foreach (Transform child in transform.Find("Char").transform)
        {
            if (child.name != "Control"
                && child.name != "ball")
            {
                child.GetComponent<Renderer>().material.SetTexture("_MainTex",
                    textureDict[characterName]);
            }
        }


        // Picks indexes into particleList and particleTexture. Characters not listed keep
        // isParticle false and get no particle.
        int particleIndex = 0;
        int textureIndex = 0;
        switch (characterName)
        {
            case "Rocker":
                particleIndex = 0;
                textureIndex = 0;
                isParticle = true;
                break;
            case "Musician":
                particleIndex = 0;
                textureIndex = 1;
                isParticle = true;
                break;
            case "Miku":
                particleIndex = 0;
                textureIndex = 1;
                isParticle = true;
                break;
            case "Supa Man":
                particleIndex = 2;
                textureIndex = 4;
                isParticle = true;
                break;
            case "Cupid":
                particleIndex = 0;
                textureIndex = 2;
                isParticle = true;
                break;
            case "Franken CookieStein":
                particleIndex = 1;
                textureIndex = 3;
                isParticle = true;
                break;
            case "Zeus":
                particleIndex = 3;
                textureIndex = 5;
                isParticle = true;
                break;
            case "Unicorn":
                transform.Find("Trail").gameObject.SetActive(true);
                break;

        }

        if (isParticle)
        {
            particle = particleList[particleIndex];
            particle.GetComponent<Renderer>().material.SetTexture("_MainTex", particleTexture[textureIndex]);
            // This particle is moved under the model's Control child so that it follows the
            // animated body, and its first child also gets texture 4.
            if (characterName == "Supa Man")
            {
                particle.gameObject.transform.parent = prefab.transform.FindChild("Control").transform;
                particle.transform.GetChild(0).GetComponent<Renderer>().material.SetTexture("_MainTex", particleTexture[4]);
            }
            particle.Play();
        }


        #endregion

        #region Cinematics

        CinematicController.instance.SetCharacter(prefab, PlayerController.textureDict[characterName]);

        #endregion

        // A saved restart flag skips the start popup and begins the game straight away.
        if (PlayerPrefs.GetInt("isRestart", 0) == 1)
        {
            NGUIButtonController.instance.DisableGameObject(NGUIButtonController.instance.startPopup);
            NGUIButtonController.instance.trialSystemPopup.GetComponent<TrialSystemController>().OnButtonPlay();
            StartCor();
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Pause freezes the animator and skips the rest of the frame. On resume, the speed is set
        // back to 1 only if it was exactly 0, so the 0.01 speed set by a car death is left as it
        // is.
        if (isPause)
        {
            playerChar.speed = 0;
            return;
        }
        else
        {
            if (isPause == false && playerChar.speed == 0)
            {
                playerChar.speed = 1;
            }
        }

        #region DebugTools
        
            // Keyboard input is read before the isPlay check. AddMovement applies its own guards,
            // so holding an arrow key just retries every frame until the current step ends. S
            // reloads the scene.
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {
                AddMovement("Left");
            }
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                AddMovement("Right");
            }
            if (Input.GetKeyUp(KeyCode.S))
            {
                Application.LoadLevel(Application.loadedLevel);
            }
        
        #endregion

        if (!isPlay)
        {
            return;
        }

        // Trace: after a move timerCount is 5, and once it drops below 4.8 the walk animation
        // stops. About 3 seconds later it enters the 1.5 to 2 window, and a bark plays if none is
        // playing and SFX is on.
        if (timerCount < 2f && timerCount > 1.5f)
        {
            if (!BumperController.instance.audioSource.isPlaying && PlayerPrefs.GetInt("SFX") == 1)
            {
                BumperController.instance.PlayBarkSound();
            }
        }
        else if (timerCount < 4.8f)
        {
            playerChar.SetBool("boolWalk", false);
        }
		
        #region Dog

        // The countdown runs from the first move. The gauge grows only outside a death, after the
        // first non-tutorial move, and while the dog is not stopped by a power-up.
        if (isTimer)
        {
            timerCount -= Time.deltaTime;

            if (!isBump && isFirst)
            {

                // A full gauge releases the dog through isGo, which also blocks AddMovement.
                // Returning here skips the rest of Update for this frame.
                if (progressBar.value >= 1)
                {
                    BumperController.instance.isGo = true;
                    timerCount = 0;
                    return;
                }

                if (!PowerUpController.DogStop)
                {
                    progressBar.value += increamentValue;
                    dogSpeedLabel.text = increamentValue.ToString();
                    // Above 0.75 the warning turns on, and the bark coroutine starts once until it
                    // clears isBark.
                    if (progressBar.value > 0.75)
                    {
                        isWarning = true;
                        if (!isBark)
                        {
                            StartCoroutine("BarkWarning");
                            isBark = true;
                        }
                    }
                    else
                    {
                        isWarning = false;
                    }
                }
            }

        }

        if (isWarning)
        {
            warningRed.gameObject.SetActive(true);

            #region Alpha Red

            // Above 0.98 the overlay stays at 180/255. Between 0.7 and 0.98 it blinks faster as
            // the gauge rises; for example, at 0.82 PingPong runs at speed 6 between 0 and
            // 180/255.
            if (progressBar.value > 0.98f)
            {
                blinkSpeed = 0f;
                warningAlpha = 180f / 255f;
            }
            else if (progressBar.value > 0.7)
            {
                if (progressBar.value > 0.85f)
                {
                    blinkSpeed = 8f;
                } else if (progressBar.value > 0.8f)
                {
                    blinkSpeed = 6f;
                } else if (progressBar.value > 0.75f)
                {
                    blinkSpeed = 4f;
                } else if (progressBar.value > 0.7f)
                {
                    blinkSpeed = 2f;
                }
                warningAlpha = Mathf.PingPong(Time.time*blinkSpeed, 180f/255f);
            }
            warningColor.a = warningAlpha;
            warningRed.color = warningColor;

            #endregion Alpha Red

        }

        else if (!isWarning && warningRed.gameObject.activeSelf)
        {
            warningRed.gameObject.SetActive(false);
            warningColor.a = 1;
            warningRed.color = warningColor;
        }

        #endregion Dog

        #region Move Camera
        if (movingCamera)
        {
            // Keeps the rig's captured x and y and follows the target z at a fixed offset, easing
            // in at a factor of deltaTime times 5.
            newCameraPosition = new Vector3(startCameraPosition.x, startCameraPosition.y, newPosition.z + 7.85022f);
            Camera.main.transform.parent.transform.position = Vector3.Lerp(Camera.main.transform.parent.transform.position,
                    newCameraPosition, Time.deltaTime*5f);
        }
        #endregion

        // A pending command turns into a target in lane -1 or 1, or in the current x for other
        // commands, always at zPosition.
        if (moveCommand != string.Empty)
        {
            if (moveCommand == "Left")
            {
                newPosition = new Vector3(-1.0f, transform.position.y, zPosition);
            }
            else if (moveCommand == "Right")
            {
                newPosition = new Vector3(1.0f, transform.position.y, zPosition);
            }
            else
            {
                newPosition = new Vector3(transform.position.x, transform.position.y, zPosition);
            }
        }
        else
        {
            // While idle, the step origin, the camera origin and the next z are re-captured, so
            // the next step starts from where the player actually is.
            startPosition = transform.position;
            startCameraPosition = Camera.main.transform.parent.transform.position; // posisi start camera
            zPosition = startPosition.z + queueDistance;
        }

        if (isMoving)
        {
            #region Track

            // Frame-rate scaled Lerp toward the target; it only gets close, so arrival is accepted
            // within 0.1 and then snapped.
            transform.position = Vector3.Lerp(transform.position, newPosition, Time.deltaTime * slipSpeed);
            if (Vector3.Distance(transform.position, newPosition) < 0.1f)
            {
                if (TutorialController.isFirst)
                {
                    TutorialController.ActivateTutorial();
                }
                moveCommand = string.Empty;
                if (!isBubble)
                {
                    isMoving = false;
                    transform.position = newPosition;

                    startPosition = newPosition;
                    zPosition = startPosition.z + queueDistance;
                }
                else
                {
                    // With a bubble the target x is mirrored (1 becomes -1) and isMoving stays
                    // true, so the player slides back to the other lane and finishes through the
                    // normal branch.
                    newPosition.x = newPosition.x*-1f;
                    isBubble = false;
                    PowerUpController.type = ePowerUpType.POWER_UP_NONE;

                }
            }
            #endregion Track
        }

        // When the bone effect runs out, the saved speed is restored and normalSpeed is reset to
        // 0, so the next ChangeIncrement saves a fresh value.
        if (isTimerBone)
        {
            boneTimerCount -= Time.deltaTime;

            if (boneTimerCount <= 0)
            {
                isTimerBone = false;
                increamentValue = normalSpeed;
                normalSpeed = 0;
                boneTimerCount = boneTimerValue;
            }
        }

        if (isBoneBark)
        {
            if (!BumperController.instance.audioSource.isPlaying && PlayerPrefs.GetInt("SFX") == 1)
            {
                BumperController.instance.PlayBarkSound();
            }
        }





    }

    #region Collider

    /// <summary>
    /// Sorts collisions by substrings of the other object's name, and ignores them all before play
    /// starts.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (!isPlay)
        {
            return;
        }
        // Pedestrian-like obstacles. Bubble hits return early; other hits ignore further contacts
        // once isBump is set.
        if (other.gameObject.name.Contains("Control") ||
            other.gameObject.name.Contains("Char") ||
            other.gameObject.name.Contains("Queue") ||
            other.gameObject.name.Contains("Dynamic") ||
            other.gameObject.name.Contains("Dog") ||
            other.gameObject.name.Contains("Special") ||
            other.gameObject.name.Contains("Sewer") ||
            other.gameObject.name.Contains("Child") ||
            other.gameObject.name.Contains("Monkey") ||
            other.gameObject.name.Contains("Bullet"))
        {
            if (isBump) return;

            #region Bump Obstacle

            #region Set Dead Cause
            // For uppercut obstacles, Victim 0 matches the left lane (x < 0) and Victim 1 the
            // right lane. Only a lane match counts as an uppercut death; any other contact counts
            // as a pedestrian death.
            if (other.gameObject.name.Contains("Dynamic"))
            {
                UppercutObstacle uppercutController = other.gameObject.GetComponentInParent<UppercutObstacle>();
                uppercutController.Killer = true;

                if ((uppercutController.Victim == 0 && transform.position.x < 0)
                    || (uppercutController.Victim == 1 && transform.position.x > 0))
                {
                    deadCause = eDeadCause.DEAD_UPPERCUT;
                }
                else
                {
                    deadCause = eDeadCause.DEAD_PEDESTRIAN;
                }
                
            }
            else
            {
                deadCause = eDeadCause.DEAD_PEDESTRIAN;
            }
            #endregion
            // An active bubble absorbs the hit. A bullet is consumed and passed on as "Robbery",
            // which ends the power-up without a bounce, while other obstacles pass an empty type
            // and bounce the player back.
            if (PowerUpController.type == ePowerUpType.POWER_UP_BUBBLE)
            {
                string type = String.Empty;
                if (other.gameObject.name.Contains("Bullet"))
                {
                    type = "Robbery";
                    other.gameObject.SetActive(false);
                    other.transform.parent.GetComponent<RobberObstacle>().Killer = true;
                }
                DeadBubble(type);
                return;
            }

            anim.SetTrigger("trigBack");
            if (!other.gameObject.name.Contains("Sewer")
                && !other.gameObject.name.Contains("Bullet"))
            {
                transform.Find("Char").transform.LookAt(other.transform);
            }

            SFXController.instance.PlaySFX("bump");
            bumpParticle.Play();
            pauseButton.SetActive(false);
            // A delay other than 0.3 makes Dead vibrate, and Dead sets isBump before its first
            // yield.
            StartCoroutine(Dead(1f));
            AnalyticsController.LogEvent("PlayerStatistics", "DeadBy", other.gameObject.name, 1L);
            #endregion Bump Obstacle
        }

        else if (other.gameObject.name.Contains("Bumper"))
        {
            if (isBump) return;

            #region Dog Behaviour

            // A dog catch also pops any bubble; the bubble does not protect against it.
            DogBite();
            
            SFXController.instance.PlaySFX("dogCaught");
            bumpParticle.Play();
            pauseButton.SetActive(false);

            deadCause = eDeadCause.DEAD_DOG;
            StartCoroutine(Dead(1f));
            AnalyticsController.LogEvent("PlayerStatistics", "DeadBy", "Dog", 1L);

            #endregion Dog Behaviour

        }

        else if (other.gameObject.name.Contains("Car"))
        {
            if (isBump) return;

            #region Bump Car

            // A car hit while bubbled ends the power-up, tries a forward step and reuses the last
            // bubble type instead of dying.
            if (PowerUpController.type == ePowerUpType.POWER_UP_BUBBLE)
            {
                PowerUpController.type = ePowerUpType.POWER_UP_NONE;
                AddMovement("Forward");
                DeadBubble(this.type);
                return;
            }

            // Flattens the model and nearly stops its animation; Revive restores both for car
            // deaths.
            transform.Find("Char").transform.localScale = new Vector3(1.4f, 0.1f, 1.4f);
            moveCommand = string.Empty;
            deadCause = eDeadCause.DEAD_CAR;
            playerChar.speed = 0.01f;
            SFXController.instance.PlaySFX("bumpCar");
            bumpParticle.Play();
            pauseButton.SetActive(false);
            StartCoroutine(Dead(1f));
            AnalyticsController.LogEvent("PlayerStatistics", "DeadBy", "Car", 1L);

            #endregion Bump Car

        }

        // Runs after the branches above without the isBump guard, so a bullet that just started
        // Dead still changes the cause to robbery before Revive reads it.
        if (other.gameObject.name.Contains("Bullet"))
        {
            // Dead by Robbery
            deadCause = eDeadCause.DEAD_ROBBERY;
            SFXController.instance.PlaySFX("bullet");
            other.gameObject.SetActive(false);
            other.transform.parent.GetComponent<RobberObstacle>().Killer = true;
        }
    }

    #endregion Collider

    /// <summary>
    /// value 0 is a street pickup: it is added to the pending coinReceive (2 with the coin
    /// power-up, otherwise 1). Any other value goes straight into the store. The label shows store
    /// plus pending coins.
    /// </summary>
    public void RecieveCoin(int value = 0)
    {
        if (value == 0)
        {
            if (PowerUpController.type == ePowerUpType.POWER_UP_COIN)
            {
                coinReceive += 2;
            }
            else
            {
                coinReceive += 1;
            }
        }
        else
        {
            QueueStoreHandler.IncreaseCoin(value);
        }
        
        coinLabel.text = (QueueStoreHandler.Coins + coinReceive).ToString();

        // Only rewards of exactly 50 or 100 get the coin effect, the pop text and the free-coin
        // sound.
        if (value == 100 || value == 50)
        {
            coinCamera.gameObject.SetActive(true);
            coinEffect.Play();
            ShowPopText(value);
            coinSFX.clip = freeCoin;
        }
        else
        {
            coinSFX.clip = getCoin;
        }

        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            coinSFX.Play();
        }

        // Only coins already in the store count here; pending run coins do not.
        if (QueueStoreHandler.Coins >= 100)
        {
            gatchaPlay.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the sprite name from the amount, so 100 selects "Text-100-Coin".
    /// </summary>
    public void ShowPopText(int value)
    {
        nameSprite.gameObject.SetActive(false);
        coinSpriteText.spriteName = "Text-"+value+"-Coin";
        coinSpriteText.SetDimensions(650, 706);
        coinSpriteText.transform.localPosition = new Vector3(0, 0, -600);
        coinSpriteText.gameObject.SetActive(true);
        coinSpriteText.GetComponent<TweenAlpha>().enabled = true;
    }

    public void CollectCoinOnStreet()
    {
        coinGet += 1;
    }

    /// <summary>
    /// Always pops the bubble barrier and plays its sound, then switches the overlay sprite; Revive
    /// switches it back for dog deaths.
    /// </summary>
    public void DogBite()
    {
        SFXController.instance.PowerUpSFX(ePowerUpType.POWER_UP_BUBBLE);
        PowerUpController.instance.bubbleBarrier.SetActive(false);
        PowerUpController.instance.BarrierCrash();

        anim.SetTrigger("trigFront");
        warningRed.spriteName = "Warning-Red";
    }

    /// <summary>
    /// Flushes PlayerPrefs to disk whenever this component is disabled.
    /// </summary>
    void OnDisable()
    {
        PlayerPrefs.Save();
    }

    public void SetTextScore()
    {
        scoreLabel.fontSize = 150;
        scoreLabel.text = score.ToString();
    }

    #region Movement

    /// <summary>
    /// Starts at timerValue, which is 5 seconds.
    /// </summary>
    public float timerCount = PlayerController.timerValue;
    /// <summary>
    /// Static, so it keeps its value across scene reloads; Start sets it to true for each run.
    /// </summary>
    public static bool reviveAble = false;

    /// <summary>
    /// Accepts a step only when no death, step or dog release is in progress and moves are enabled.
    /// A rejected call does nothing at all.
    /// </summary>
    public void AddMovement(string move)
    {
        
        if (isBump == false && isMoving == false && isMoveEnabled && !BumperController.instance.isGo)
        {
            if (CinematicController.instance.readyGoSprite.gameObject.activeSelf)
            {
                CinematicController.instance.readyGoSprite.gameObject.SetActive(false);
            }
            movingCamera = true;
            
            if (isTimer == false)
            {
                isTimer = true;
            }
            if (!TutorialController.isFirst)
            {
                isFirst = true;
                // Floor of 0.05: for example, a gauge of 0.3 minus 0.28 would leave 0.02, so 0.05
                // is kept instead. Tutorial moves change neither the gauge nor the score.
                if (progressBar.value - decreamentValue <= 0.05)
                {
                    progressBar.value = 0.05f;
                }
                else
                {
                    progressBar.value -= decreamentValue;
                }
                score++;
            }
            else
            {
                TutorialController.DeactivateTutorial();    
            }

            isMoving = true;
          
            #region Appreciation

            int result = -1;

            // Every 50 points, for characters without a themed sky.
            if (score%50 == 0 && !isTheme && score > 0)
            {
                CloudTransitionController.StartTransition();
            }

            // 10 and 50 show fixed sprites. Other multiples of 100 go through four sprites in
            // turn. result 0 plays recordClip[0], and result 1 plays recordClip[1] at the move
            // that ties the saved high score, except at 10 or 50.
            switch (score)
            {
                case 10:
                {
                    appreciationSprite.spriteName = "Appreciation-Nice";
                    appreciationSprite.SetDimensions(494, 354);
                    appreciationSprite.GetComponent<UIMovement>().SetSpriteMovement(appreciationSprite);
                    result = 0;
                    break;
                }
                case 50:
                {
                    appreciationSprite.spriteName = "Appreciation-Great";
                    appreciationSprite.SetDimensions(660, 354);
                    appreciationSprite.GetComponent<UIMovement>().SetSpriteMovement(appreciationSprite);
                    result = 0;
                    break;
                }
                default:
                {
                    if (score%100 == 0 && score > 0)
                    {
                        string spriteName;
                        switch (appreciationSpriteIndex)
                        {
                            case (0):
                            {
                                spriteName = "Appreciation-Awesome";
                                break;
                            }
                            case (1):
                            {
                                spriteName = "Appreciation-Fantastic";
                                break;
                            }
                            case(2):
                            {
                                spriteName = "Appreciation-Amazing";
                                break;
                            }
                            default:
                            {
                                spriteName = "Appreciation-Marvelous";
                                break;
                            }
                        }
                        appreciationSprite.spriteName = spriteName;
                        appreciationSprite.SetDimensions(900, 204);
                        appreciationSprite.GetComponent<UIMovement>().SetSpriteMovement(appreciationSprite);

                        if (appreciationSpriteIndex < 3)
                        {
                            appreciationSpriteIndex += 1;
                        }
                        else
                        {
                            appreciationSpriteIndex = 0;
                        }
                        result = 0;
                    }
                    if (score == highScore && score > 0)
                        result = 1;
                    break;
                }
            }

            if (result != -1 && PlayerPrefs.GetInt("SFX") == 1)
            {
                SFXController.instance.recordSound.clip = SFXController.instance.recordClip[result];
                SFXController.instance.recordSound.Play();
            }
            
            #endregion Appreciation

            SetTextScore();

            // Resets the idle timer so the bark window and walk cutoff are measured from this
            // move.
            timerCount = PlayerController.timerValue;
            moveCommand = move;
            playerChar.SetBool("boolWalk", true);
            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                SFXController.instance.stepSound.Play();
            }

            #region Dog
            // Every 30 points the gauge speed grows by addValue and is capped; for example, 0.002
            // plus 0.001 with a max of 0.0025 gives 0.0025.
            if (score%30 == 0 && score > 0)
            {
                increamentValue = (increamentValue + addValue >= maxValue) ? maxValue : increamentValue + addValue;
            }

            #endregion Dog

            #region Obstacle
            // Difficulty tiers for obstacle spawning. obstacleCounterMax is only changed at the 50
            // and 100 tiers.
            if (score >= 200)
            {
                StageGenerator.instance.obstacleFrequencyMax = 7;
            }
            else if (score >= 150)
            {
                StageGenerator.instance.obstacleFrequencyMax = 8;
            }
            else if (score >= 100)
            {
                StageGenerator.instance.obstacleFrequencyMax = 9;
                StageGenerator.instance.obstacleCounterMax = 3;
            }
            else if (score >= 50)
            {
                StageGenerator.instance.obstacleFrequencyMax = 10;
                StageGenerator.instance.obstacleCounterMax = 2;
            }
            #endregion Obstacle

        }
    }

    #endregion Movement

    #region Checking Score
    /// <summary>
    /// Called from Dead after the score text is built, so the "New TopScore" check there still
    /// compares with the old high score.
    /// </summary>
    private void CheckingScore()
    {
        #region Highscore
        if (score > highScore)
        {
            highScore = score;
            PlayerPrefs.SetInt("HighScore", highScore);
            GooglePlayController.instance.PostScoreLeaderBoard(score);
        }
            #endregion HighScore

        #region LastScore
        lastScore = score;
        PlayerPrefs.SetInt("LastScore", lastScore);
        PlayerPrefs.Save();
        #endregion LastScore
        #region Achievement
        // The same run score is reported to seven incremental achievements, and the unlocks below
        // require the score thresholds shown.
        GooglePlayController.instance.IncrementalAchievement(0, score);
        GooglePlayController.instance.IncrementalAchievement(1, score);
        GooglePlayController.instance.IncrementalAchievement(2, score);
        GooglePlayController.instance.IncrementalAchievement(3, score);
        GooglePlayController.instance.IncrementalAchievement(4, score);
        GooglePlayController.instance.IncrementalAchievement(5, score);
        GooglePlayController.instance.IncrementalAchievement(6, score);

        if (score >= 5)
            GooglePlayController.instance.UnlockAchievement(14, 100f);
        if (score >= 100)
            GooglePlayController.instance.UnlockAchievement(15, 100f);
        if (score >= 200)
            GooglePlayController.instance.UnlockAchievement(16, 100f);
        if (score >= 300)
            GooglePlayController.instance.UnlockAchievement(17, 100f);
        if (score >= 400)
            GooglePlayController.instance.UnlockAchievement(18, 100f);
        if (score >= 500)
            GooglePlayController.instance.UnlockAchievement(19, 100f);

        #endregion Achievement
    }
    #endregion
    #region BubbleDead

    /// <summary>
    /// Pops the bubble. "Uppercut" and "Robbery" end the power-up in place; any other type sets
    /// isBubble so arrival sends the player back. isMoving restarts the slide toward the current
    /// target.
    /// </summary>
    public void DeadBubble(string type)
    {
        SFXController.instance.PowerUpSFX(ePowerUpType.POWER_UP_BUBBLE);
        PowerUpController.instance.bubbleBarrier.SetActive(false);
        PowerUpController.instance.BarrierCrash();

        this.type = type;

        if (type != "Uppercut" && type != "Robbery")
        {
            isBubble = true;
        }
        else
        {
            PowerUpController.type = ePowerUpType.POWER_UP_NONE;
        }
        
        isMoving = true;
    }

    #endregion
    #region Dead

    /// <summary>
    /// Uses the 0.3 delay, which Dead treats as the case without vibration.
    /// </summary>
    public void PlayerDead()
    {
        StartCoroutine(Dead(0.3f));
    }

    /// <summary>
    /// Ends a run in two phases. Immediate effects and coin commits happen first; then, if a revive
    /// is still allowed, it waits and may stop at the revive offer. Otherwise it goes on to the
    /// game-over screen after another delay.
    /// </summary>
    public IEnumerator Dead(float delay = 0.3f)
    {
        isBump = true;
        warningRed.gameObject.SetActive(false);
        isWarning = false;
        // Vibrates when the preference is missing or "On", but never when the delay is exactly
        // 0.3.
        if (!PlayerPrefs.HasKey("Vibration") || PlayerPrefs.GetString("Vibration") == "On")
        {
            if (delay != 0.3f)
            {
                Handheld.Vibrate();
            }
            
        }

        // Pending coins are committed before any revive offer, so they are kept whether the player
        // revives or not.
        QueueStoreHandler.IncreaseCoin(coinReceive);
        coinReceive = 0;
        
        // Only the first death of a scene reaches this branch. The offer is shown if the ad button
        // is active or the player has at least 100 coins; yield break then leaves isBump set until
        // Resume clears it.
        if (reviveAble)
        {
            yield return new WaitForSeconds(delay);
            reviveAble = false;
            if (QueueStoreHandler.Coins < 100)
            {
                reviveByCoin.SetActive(false);
            }
            if (UnityAdsOnLoad.instance.adsButtons[1].activeSelf || reviveByCoin.activeSelf)
            {
                
                NGUIButtonController.instance.EnableGameObject(NGUIButtonController.instance.reviveOfferPopup);
                yield break;
            }
            
        }

        #region Control
        if (isParticle)
        {
            particle.Stop();
        }
        #endregion

        #region UI
        if (QueueStoreHandler.Coins >= 100)
        {
            gatchaPlay.SetActive(true);
        } else gatchaPlay.SetActive(false);
        #endregion

        #region Check Firebase
        DatabaseCommonController.instance.ConstructQuery(string.Empty, true);
        #endregion

        #region Achievement
        // Street coin totals go to four achievements, and three others are advanced by one for
        // each finished run.
        if (coinGet != 0)
        {
            GooglePlayController.instance.IncrementalAchievement(7, coinGet);
            GooglePlayController.instance.IncrementalAchievement(8, coinGet);
            GooglePlayController.instance.IncrementalAchievement(9, coinGet);
            GooglePlayController.instance.IncrementalAchievement(10, coinGet);
        }
        GooglePlayController.instance.IncrementalAchievement(11, 1);
        GooglePlayController.instance.IncrementalAchievement(12, 1);
        GooglePlayController.instance.IncrementalAchievement(13, 1);
        #endregion

        // The second wait means a first death with no offer available takes two delays before game
        // over, while later deaths take one.
        yield return new WaitForSeconds(delay);
        isPlay = false;

        topLabel.effectStyle = UILabel.Effect.None;
        topLabel.fontSize = 77;

        scoreLabel.text = string.Empty;
        // highScore has not been updated yet, so this detects a new record; CheckingScore below
        // saves it.
        if (score > highScore)
        {
            topLabel.text = "New TopScore" + "\n" + score;
            topLabel.gameObject.SetActive(true);
            topLabel.transform.localPosition = new Vector2(0, 300);
            topLabel.alignment = NGUIText.Alignment.Center;
            if (GooglePlayController.instance.isConnected)
            {
                GooglePlayController.instance.PostScoreLeaderBoard(instance.highScore);
            }
        }
        else
        {
            topLabel.text = "Score: " + score + "\n" + "Top: " + highScore;
            topLabel.gameObject.SetActive(true);
            topLabel.transform.localPosition = new Vector2(0, 300);
            topLabel.alignment = NGUIText.Alignment.Left;
        }
        CheckingScore();
        NGUIButtonController.instance.DisableGameObject(controlButton);
        NGUIButtonController.instance.DisableGameObject(pausePopup);
        NGUIButtonController.instance.DisableGameObject(optionPopup);
        isWarning = false;
        warningRed.gameObject.SetActive(false);
        if (TrialDataController.IsNeedToShowPopup())
        {
            NGUIButtonController.instance.EnableGameObject(NGUIButtonController.instance.trialSystemPopup);
        }
        else
        {
            NGUIButtonController.instance.EnableGameObject(NGUIButtonController.instance.gameOverPopup);
            // Counts finished runs toward a rate reminder: every 15 runs after "Later", every 10
            // in the initial "Rate" state. For example, a stored count of 14 in the "Later" state
            // becomes 15, triggers Remind and is saved as 0.
            if (PlayerPrefs.GetString("rateState", "Rate") == "Later" || PlayerPrefs.GetString("rateState", "Rate") == "Rate")
            {
                int ratePlayNumber = PlayerPrefs.GetInt("ratePlayNumber", 0);
                int rateValue = ((PlayerPrefs.GetString("rateState", "Rate") == "Later") ? 15: 10);
                ratePlayNumber += 1;
                if (ratePlayNumber >= rateValue)
                {
                    RateController.Remind();
                    ratePlayNumber = 0;
                }
                PlayerPrefs.SetInt("ratePlayNumber", ratePlayNumber);
            }
            
        }

        #region Analytics
        int analyticIndex = 0;
        // Score buckets are 50 wide up to 250, then 100 wide, with above 500 in the last one;
        // index 8 must stay within AnalyticsController.scoreRange.
        if (score <= 250)
        {
            if (score <= 50)
            {
                analyticIndex = 0;
            } else if (score <= 100)
            {
                analyticIndex = 1;
            } else if (score <= 150)
            {
                analyticIndex =2;
            } else if (score <= 200)
            {
                analyticIndex = 3;
            }
            else
            {
                analyticIndex = 4;
            }
        }
        else if (score <= 300)
        {
            analyticIndex = 5;
        }
        else if (score <= 400)
        {
            analyticIndex = 6;
        }
        else if (score <= 500)
        {
            analyticIndex = 7;
        }
        else
        {
            analyticIndex = 8;
        }

        // Trace: a score of 275 is above 250 and at most 300, so bucket 5 is logged.
        AnalyticsController.LogEvent("PlayerStatistics", "ScoreInOneGame", AnalyticsController.scoreRange[analyticIndex], score);
        // Coin buckets are 5 wide up to 20 and 10 wide up to 50; index 7 must stay within
        // AnalyticsController.coinRange.
        if (coinGet <= 20)
        {
            if (coinGet <= 5)
            {
                analyticIndex = 0;
            } else if (coinGet <= 10)
            {
                analyticIndex = 1;
            } else if (coinGet <= 15)
            {
                analyticIndex = 2;
            }
            else
            {
                analyticIndex = 3;
            }
        }
        else
        {
            if (coinGet <= 30)
                analyticIndex = 4;
            else if (coinGet <= 40)
                analyticIndex = 5;
            else if (coinGet <= 50)
                analyticIndex = 6;
            else
                analyticIndex = 7;
        }
        // Trace: 33 street coins is above 30 and at most 40, so bucket 5 is logged.
        AnalyticsController.LogEvent("PlayerStatistics", "CoinsInOneGame", AnalyticsController.coinRange[analyticIndex], coinGet);
        // Ends the duration timing begun in StartGame.
        AnalyticsController.StopTiming("Game", "GameDuration", "MainGameScene", true);
        #endregion
    }

    /// <summary>
    /// Shows the free gift when it was never claimed or the last claim is at least 12 hours old.
    /// For example, a claim 11.98 hours ago keeps it hidden.
    /// </summary>
    private void CheckFreeCoin()
    {
        bool show = false;
        if (PlayerPrefs.HasKey("FreeCoin"))
        {
            // Parses the text written by GetFreeCoin with DateTime.ToString, so both rely on the
            // current culture's date format.
            lastFreeCoin = Convert.ToDateTime(PlayerPrefs.GetString("FreeCoin"));
            freeCoinTime = DateTime.Now;
            TimeSpan span = TimeSpan.FromTicks(freeCoinTime.Ticks - lastFreeCoin.Ticks);
            if (span.TotalHours >= 12)
            {
                show = true;
            }

        }
        else
        {
            show = true;
        }

        // The gift tutorial is shown until the first gift is claimed.
        if (show)
        {
            if (PlayerPrefs.GetString("FreeGiftTutorial", "No") == "No")
            {
                freeCoinTutObject.SetActive(true);
            }
            NGUIButtonController.instance.ToggleFreeCoin();

        }
    }

    /// <summary>
    /// Grants 100 coins straight into the store, which triggers the pop text. It then stores the
    /// claim time that CheckFreeCoin measures from and marks the tutorial done.
    /// </summary>
    public void GetFreeCoin()
    {
        RecieveCoin(100);
        PlayerPrefs.SetString("FreeGiftTutorial", "Done");
        lastFreeCoin = DateTime.Now;
        PlayerPrefs.SetString("FreeCoin", lastFreeCoin.ToString());
        freeCoinTutObject.SetActive(false);
        NGUIButtonController.instance.ToggleFreeCoin();
    }

    /// <summary>
    /// Shows three bark icons one by one, 0.5 seconds apart with a bark each, then hides them. A
    /// further 10-second wait keeps isBark set so the warning cannot restart at once.
    /// </summary>
    private IEnumerator BarkWarning()
    {
        warningBark[0].gameObject.SetActive(true);
        BumperController.instance.PlayBarkSound();
        yield return new WaitForSeconds(0.5f);
        warningBark[1].gameObject.SetActive(true);
        BumperController.instance.PlayBarkSound();
        yield return new WaitForSeconds(0.5f);
        warningBark[2].gameObject.SetActive(true);
        BumperController.instance.PlayBarkSound();

        yield return new WaitForSeconds(0.5f);
        warningBark[0].gameObject.SetActive(false);
        warningBark[1].gameObject.SetActive(false);
        warningBark[2].gameObject.SetActive(false);
        yield return new WaitForSeconds(10f);
        isBark = false;
    }

    /// <summary>
    /// Static entry point that starts BoneBark by name on the current instance.
    /// </summary>
    public static void PickedBoneObstacle()
    {
        instance.StartCoroutine("BoneBark");
    }

    /// <summary>
    /// Alternates bark icons 1 and 2 four times over about 2 seconds, leaving them to BarkWarning
    /// while it runs. It then hides both and ends the bone bark loop in Update.
    /// </summary>
    public IEnumerator BoneBark()
    {
        bool barkBool = true;
        for (int i = 0; i < 4; i++)
        {
            if (!isBark)
            {
                warningBark[1].gameObject.SetActive(barkBool);
                warningBark[2].gameObject.SetActive(!barkBool);
            }
            yield return new WaitForSeconds(0.5f);
            barkBool = !barkBool;
        }
        warningBark[1].gameObject.SetActive(false);
        warningBark[2].gameObject.SetActive(false);
        isBoneBark = false;
    }

    #endregion
    #region Camera
    /// <summary>
    /// Static, so the chosen view survives scene reloads; ToggleCamera switches it between 0 and 1.
    /// </summary>
    public static int cameraView = 0;
    public static bool mirrored;

    public void ToggleCamera()
    {
        cameraView = (cameraView == 1) ? 0 : 1;
    }

    /// <summary>
    /// Hides the current main camera, shows the chosen camera, and hands whatever Camera.main
    /// returns after the switch to ToggleSky, which looks for a "Cloud" child on it.
    /// </summary>
    public void SetCamera()
    {
        Camera.main.gameObject.SetActive(false);
        cameraPrefab[cameraView].gameObject.SetActive(true);
        ToggleSky(Camera.main);
    }
    #endregion

    /// <summary>
    /// Sets the music on every call but picks the sky texture only once. Characters without a
    /// listed sky fall to the default, which also turns on cloud transitions through isTheme.
    /// </summary>
    public void ToggleSky(Camera c)
    {
        MusicSingleton.instance.SetAudioClip(characterName);

        if (tempSky == null)
        {
            switch (characterName)
            {
                case "Unicorn":
                    tempSky = cloudTex[6];
                    break;
                case "Barongsai":
                    tempSky = cloudTex[1];
                    break;
                case "Franken CookieStein":
                    tempSky = cloudTex[1];
                    break;
                case "Jack Pumpkin":
                    tempSky = cloudTex[4];
                    break;
                case "Dracula":
                    tempSky = cloudTex[5];
                    break;
                case "Skelly":
                    tempSky = cloudTex[2];
                    break;
                case "Dancer":
                    tempSky = cloudTex[2];
                    break;
                case "Zombie":
                    tempSky = cloudTex[7];
                    break;
                case "Poi":
                    tempSky = cloudTex[0];
                    break;
                default:
                    tempSky = cloudTex[0];
                    isTheme = false;
                    break;
            }
        }
        Transform cloud = c.transform.Find("Cloud");
        cloud.GetComponent<Renderer>().material.SetTexture("_MainTex", tempSky);
    }

    #region Lighting

    public void ToggleLighting(bool isLight)
    {
    }

    #endregion

    /// <summary>
    /// Runs StartGame by name on CinematicController.
    /// </summary>
    public void StartCor()
    {
        CinematicController.instance.StartCoroutine("StartGame");
    }

    /// <summary>
    /// Stops the idle walk, shows the camera rig and the chosen camera, lets Update process play,
    /// and starts the duration timing that Dead stops.
    /// </summary>
    public void StartGame()
    {
        playerChar.SetBool("boolWalk", false);
        topLabelTitle.gameObject.SetActive(false);
        NGUIButtonController.instance.EnableGameObject(cameraPrefab[0].transform.parent.gameObject);
        SetCamera();
        isPlay = true;
        AnalyticsController.StartTiming("Game", "GameDuration", "MainGameScene");
    }

    #region Cinematic's End
    /// <summary>
    /// Resets the score display for the new run and shows the HUD.
    /// </summary>
    public void CinematicsEnd()
    {
        score = 0;
        SetTextScore();
        hud.SetActive(true);
        infoPanel.SetActive(true);
        // Runs on this component, because CinematicController is deactivated on the next line and
        // its coroutines would stop with it.
        StartCoroutine(Hide(CinematicController.instance.readyGoSprite.gameObject));
        CinematicController.instance.gameObject.SetActive(false);
    }

    public IEnumerator Hide(GameObject go)
    {
        yield return new WaitForSeconds(0.8f);
        go.SetActive(false);
    }
    #endregion

    public void TogglePauseGame()
    {
        isPause = !isPause;
    }

    #region Bone
    /// <summary>
    /// Sets a bone effect length that shrinks as the score grows; for example, a score of 450 gives
    /// 4 seconds. It then raises or lowers the gauge speed by 30 percent of its current value.
    /// </summary>
    public void ChangeIncrement(bool isIncrease)
    {
        int value = (isIncrease) ? 1 : -1;

        if (score < 200)
        {
            boneTimerValue = 5f;
        }
        else if (score < 400)
        {
            boneTimerValue = 4.5f;
        } else if (score < 600)
        {
            boneTimerValue = 4f;
        }
        else if (score < 800)
        {
            boneTimerValue = 3.5f;
        } else if (score < 1000)
        {
            boneTimerValue = 3f;
        }
        else
        {
            boneTimerValue = 2.5f;
        }

        boneTimerCount = boneTimerValue;
        isTimerBone = true;
		// Only the first effect saves the speed, so stacked effects compound; 0.01 raised twice
		// becomes 0.013 and then 0.0169, and expiry restores 0.01.
		if (normalSpeed == 0)
		{
	        normalSpeed = increamentValue;
		}
        increamentValue += increamentValue * 0.3f * value;
    }
    #endregion

    /// <summary>
    /// Shows only stored coins, without this run's pending coins.
    /// </summary>
    public void UpdateCoinLabel()
    {
        coinLabel.text = QueueStoreHandler.Coins.ToString();
    }

    /// <summary>
    /// Starts the 3-second countdown, restores the controls and puts the player back according to
    /// deadCause. The gauge is emptied in every case.
    /// </summary>
    public void Revive()
    {
        StartCoroutine(Resume());
        NGUIButtonController.instance.reviveOfferPopup.SetActive(false);
        anim.SetTrigger("trigRevive");
        pauseButton.SetActive(true);
        NGUIButtonController.instance.EnableGameObject(controlButton);
        newPosition = transform.position;
        var c = transform.Find("Char").transform;

        switch (deadCause)
        {
            case (eDeadCause.DEAD_CAR):
                // isBump is cleared only long enough for AddMovement's guard to accept the forward
                // push, then set again until Resume ends.
                isBump = false;
                AddMovement("Forward");
                isBump = true;

                c.localScale = new Vector3(1f, 1f, 1f);
                playerChar.speed = 1f;
                break;
            case (eDeadCause.DEAD_UPPERCUT):
                c.localPosition = new Vector3(0f, -0.45f, 0f);
                break;
            case (eDeadCause.DEAD_DOG):
                BumperController.instance.RepositionDog();
                warningRed.spriteName = "Warning-Red1";
                break;
            case (eDeadCause.DEAD_ROBBERY):
                break;
            default:
                // Other causes move the player to the other lane: x of 1 becomes -1, and any other
                // x becomes 1.
                newPosition.x = (newPosition.x == 1f) ? -1 : 1;
                break;
        }
        c.localRotation = new Quaternion(0f, 0f, 0f, 1f);
        transform.position = newPosition;
        progressBar.value = 0;
    }

    /// <summary>
    /// Charges the 100 coins that Dead required before offering this revive.
    /// </summary>
    public void ReviveByCoin()
    {
        QueueStoreHandler.DecreaseCoin(100);
        UpdateCoinLabel();
        Revive();
    }

    #region Resume

    /// <summary>
    /// Counts 3, 2, 1 one second apart, then clears isBump and sets isPlay so collisions and moves
    /// work again.
    /// </summary>
    private IEnumerator Resume()
    {
        NGUIButtonController.instance.resumePopup.SetActive(true);
        resumeCountLabel.text = "3";
        yield return new WaitForSeconds(1f);
        resumeCountLabel.text = "2";
        yield return new WaitForSeconds(1f);
        resumeCountLabel.text = "1";
        yield return new WaitForSeconds(1f);
        NGUIButtonController.instance.resumePopup.SetActive(false);
        isBump = false;
        isPlay = true;
    }

    #endregion

}
