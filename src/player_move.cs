/*
 * Drives the player through the tunnel and the two result scenes. Start looks up the game, player
 * and music managers by object name and sets up the scene according to its name. Update runs the
 * fade-in, the red hurt flash, pause, the Space-key exits, keyboard movement and the HUD.
 * OnTriggerEnter reacts to tagged colliders: it ends the run, respawns the player after a hit, or
 * leaves a result scene. The Space and trigger exits share the touchedExit flag, so only the first
 * of them in a scene reaches the managers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class player_move : MonoBehaviour
{
    /// <summary>
    /// Base speed in units per second. In a tunnel, Start multiplies it by the runner's slow rate,
    /// e.g. 12 * 0.5 = 6.
    /// </summary>
    private float moveSpeed = 12.0f;
    /// <summary>
    /// Applied as a fresh downward push each frame rather than accumulated, because moveDirection
    /// is rebuilt from input every frame.
    /// </summary>
    private float gravity = 1000.0f;
    Vector3 moveDirection = Vector3.zero;

    /// <summary>
    /// Chooses which HUD gets written (TextMesh when true, Text otherwise), and when true it also
    /// turns off keyboard movement and the hurt flash.
    /// </summary>
    [SerializeField]
    private bool inVr;
    private CharacterController playerController;
    private Manager GM;
    private player_manager PM;
    private MusicManager MM;
    private Vector3 startSpot;


    [SerializeField]
    private Text strikes;
    [SerializeField]
    private Text time;
    [SerializeField]
    private Text progress;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private InputField pauseSeed;

    [SerializeField]
    private TextMesh strikeVR;
    [SerializeField]
    private TextMesh timeVR;
    [SerializeField]
    private TextMesh progressVR;
    
    [SerializeField]
    private GameObject quitPanel;
    
    [SerializeField]
    private Image fadeoutIMG;
    [SerializeField]
    private Image hurtIMG;
    
    bool transitionDone;
    /// <summary>
    /// The black overlay and the hurt overlay both take their alpha from this value, so a hit
    /// resets it to 1 and the flash fades from there.
    /// </summary>
    float transitionTP;
    float transitionSpeed;
    float transitionSpeedHurt;

    /// <summary>
    /// Seconds left before canGetHit turns back on. A hit sets it to 0.25, and input movement stops
    /// until it runs out.
    /// </summary>
    float hitCooldown;
    bool canGetHit;
    float currentProgress;
    /// <summary>
    /// Highest progress reached in this scene. It only grows, so respawning at the start doesn't
    /// lower the shown percentage.
    /// </summary>
    float maxProgress;
    bool inTunnel;
    /// <summary>
    /// Guards the Space and return-trigger exits, so holding Space or touching two exit triggers
    /// changes scenes once.
    /// </summary>
    bool touchedExit;
    string currentScene;
    // Start is called before the first frame update
    void Start()
    {
        // A speed of 1 with alpha starting at 1 gives a one-second fade-in from black.
        transitionSpeed = 1f;
        transitionSpeedHurt = 1f;
        transitionTP = 1f;
        startSpot = gameObject.transform.position;
        playerController = GetComponent<CharacterController>();
        quitPanel.SetActive(false);
        fadeoutIMG.enabled = true;

        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
        MM = GameObject.Find("MUSIC_MANAGER").GetComponent<MusicManager>();

        runner currentRunner = PM.GetCurrentRunner();

        currentScene = SceneManager.GetActiveScene().name;
        // Tunnel scenes are matched by name; any other scene name skips the cursor lock, the seed
        // field and the slow-down.
        if(currentScene == "the_tunnel" || currentScene == "TunnelVR")
        {
            GM.inTunnel = true;
            GM.SetProgress(0);
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            inTunnel = true;
            hurtIMG.enabled = false;
            // R_GetSeed also sets GM.hasTempSeed, according to whether the runner holds a
            // temporary seed.
            pauseSeed.text = PM.GetCurrentRunner().R_GetSeed();
            if(currentRunner.R_GetSlowed() == true)
            {
                // The slow lasts one tunnel run, because the post scenes below call R_RemoveSlow
                // before the next run.
                moveSpeed *= currentRunner.R_GetSlowRate();
            }
        }
        else if(currentScene == "post_complete" || currentScene == "post_fail")
        {
            currentRunner.R_RemoveSlow();
            GM.inTunnel = false;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!transitionDone)
        {
            // deltaTime is zero while Time.timeScale is 0, so the fade freezes with the pause.
            transitionTP -= transitionSpeed * Time.deltaTime;
            fadeoutIMG.color = new Color(0f, 0f, 0f, transitionTP);
            if(transitionTP <= 0)
            {
                transitionDone = true;
                fadeoutIMG.enabled = false;
            }
        }

        // Runs only after a hit has enabled hurtIMG, taking transitionTP from 1 down to 0 over
        // about a second.
        if(inTunnel && hurtIMG.enabled)
        {
            transitionTP -= transitionSpeedHurt * Time.deltaTime;
            hurtIMG.color = new Color(255f, 0f, 0f, transitionTP);
            if(transitionTP <= 0f)
            {
                hurtIMG.enabled = false;
                print("Hurt Image should be off");
            }
        }

        // GetKey is true every frame the key is held, so the same pause state is re-applied each
        // frame. ClosePanel undoes each of these steps.
        if (Input.GetKey(KeyCode.Escape))
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            GM.paused = true;
            quitPanel.SetActive(true);
            hurtIMG.enabled = false;
            fadeoutIMG.enabled = false;
            Time.timeScale = 0f;
            MM.PauseCurrentSong(true);
        }

        // Space is acted on only in the two result scenes, and touchedExit stops a held key from
        // repeating the transition.
        if (Input.GetKey(KeyCode.Space))
        {
            if(currentScene == "post_complete")
            {
                if(touchedExit == false)
                {
                    touchedExit = true;
                    // The timer and strikes are reset and the difficulty raised before NextRunner
                    // moves on and the next scene loads.
                    GM.SetTime(0);
                    GM.MakeItHarder();
                    PM.ClearTempSeed();
                    GM.ClearStrikes();
                    PM.NextRunner();
                    if(GM.soloMode)
                    {
                        GM.soloTunnelsComplete++;
                        MM.ChangeSongs("Pregame");
                        GM.ChangeScenes("solo_pregame");
                    }
                    else
                    {
                        MM.ChangeSongs("Pregame");
                        GM.ChangeScenes("pregame");
                    }
                }
                
            }

            else if(currentScene == "post_fail")
            {
                if(touchedExit == false)
                {
                    touchedExit = true;
                    // A runner with lives left goes back to a pregame. Otherwise the runner is
                    // killed, and GM.gameOver, read after KillRunner, decides whether another
                    // runner's pregame loads here.
                    if(PM.GetCurrentRunner().R_GetLives() > 0)
                    {
                        GM.SetTime(0);
                        GM.ClearStrikes();
                        PM.ClearTempSeed();
                        PM.NextRunner();
                        if(GM.soloMode)
                        {
                            MM.ChangeSongs("Pregame");
                            GM.ChangeScenes("solo_pregame");
                        }
                        else
                        {
                            MM.ChangeSongs("Pregame");
                            GM.ChangeScenes("pregame");
                        }
                    }
                    else
                    {
                        GM.SetTime(0);
                        GM.ClearStrikes();
                        PM.KillRunner();
                        if(GM.gameOver == false)
                        {
                            PM.NextRunner();
                            MM.ChangeSongs("Pregame");
                            GM.ChangeScenes("pregame");
                        }
                    }
                }
                
            }
        }
        
        if(canGetHit == false)
        {
            hitCooldown -= Time.deltaTime;

            if(hitCooldown <= 0f)
            {
                canGetHit = true;
            }
        }

        // Movement is skipped during the hit cooldown and in VR.
        if(canGetHit == true && inVr == false)
        {
            // Axes are read in local space and turned into world space, so forward follows the
            // player's facing.
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= moveSpeed;

            moveDirection.y -= gravity * Time.deltaTime;
            playerController.Move(moveDirection * Time.deltaTime);
        }

        if(GM.inTunnel == true)
        {
            if(GM.paused == false)
            {
                // Maps z from -60 (the respawn point) to 50 onto 0–100%; e.g. z = -5 gives (55 /
                // 110) * 100 = 50%.
                currentProgress = ((transform.position.z + 60) / 110) * 100;

                if(currentProgress > maxProgress)
                {
                    maxProgress = currentProgress;
                }

                if(inVr == false)
                {
                    strikes.text = GM.GetStrikes().ToString();
                    progress.text = Mathf.RoundToInt(maxProgress).ToString() + "%";
                    time.text = System.Math.Round(GM.timeRemaining, 2).ToString();
                }
                else
                {
                    strikeVR.text = GM.GetStrikes().ToString();
                    progressVR.text = Mathf.RoundToInt(maxProgress).ToString() + "%";
                    timeVR.text = System.Math.Round(GM.timeRemaining, 2).ToString();
                }
            }
        }

    }

    /// <summary>
    /// Restores normal time before leaving, since the pause set it to 0.
    /// </summary>
    public void ExitGame()
    {
        Time.timeScale = 1f;
        GM.ReturnToMenu();
    }

    /// <summary>
    /// Reverses the Escape pause: it unfreezes time, hides the panel, relocks the cursor and
    /// resumes the music.
    /// </summary>
    public void ClosePanel()
    {
        Time.timeScale = 1f;
        quitPanel.SetActive(false);
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        GM.paused = false;
        MM.PauseCurrentSong(false);

    }



    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "goal")
        {
            // A goal contact only notifies the game manager, which handles what follows.
            GM.TunnelComplete();
        }
        else if(other.gameObject.tag == "return")
        {
            // The "return" trigger repeats the post_complete Space path, including the solo tunnel
            // count.
            if(touchedExit == false)
            {
                touchedExit = true;
                GM.SetTime(0);
                GM.MakeItHarder();
                PM.ClearTempSeed();
                GM.ClearStrikes();
                PM.NextRunner();
                if(GM.soloMode)
                {
                    GM.soloTunnelsComplete++;
                    MM.ChangeSongs("Pregame");
                    GM.ChangeScenes("solo_pregame");
                }
                else
                {
                    MM.ChangeSongs("Pregame");
                    GM.ChangeScenes("pregame");
                }
            }
        }
        else if(other.gameObject.tag == "lethal")
        {
            // Contacts inside the 0.25 s cooldown are ignored, so one touch can't stack strikes.
            if(canGetHit == true)
            {
                // Respawns at z = -60, which is 0% on the progress scale, facing the default
                // direction.
                gameObject.transform.position = new Vector3(0f, 1.3f, -60f);
                gameObject.transform.rotation = Quaternion.identity;
                canGetHit = false;
                GM.AddStrikes(1);
                hitCooldown = 0.25f;

                // Stores the best progress so far, rounded, e.g. 63.6 becomes 64.
                GM.SetProgress(Mathf.RoundToInt(maxProgress));

                if(inVr == false)
                {
                    transitionTP = 1f;
                    hurtIMG.enabled = true;
                }
            }
        }
        else if(other.gameObject.tag == "returnFail")
        {
            // The "returnFail" trigger repeats the post_fail Space path.
            if(touchedExit == false)
            {
                touchedExit = true;
                if(PM.GetCurrentRunner().R_GetLives() > 0)
                {
                    GM.SetTime(0);
                    GM.ClearStrikes();
                    PM.ClearTempSeed();
                    PM.NextRunner();
                    if(GM.soloMode)
                    {
                        MM.ChangeSongs("Pregame");
                        GM.ChangeScenes("solo_pregame");
                    }
                    else
                    {
                        MM.ChangeSongs("Pregame");
                        GM.ChangeScenes("pregame");
                    }
                }
                else
                {
                    GM.SetTime(0);
                    GM.ClearStrikes();
                    PM.KillRunner();
                    if(GM.gameOver == false)
                    {
                        PM.NextRunner();
                        MM.ChangeSongs("Pregame");
                        GM.ChangeScenes("pregame");
                    }
                }
            }
        }
    }
}
