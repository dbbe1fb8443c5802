/*
 * The solo pre-run screen. Start finds the game, player and music managers by object name, shows
 * the current runner's stats and rule hints, and hands the runner's seed to the game manager as
 * the tunnel seed. Update opens the quit panel on Escape and fades in from black. After
 * LoadTheTunnel is called, it fades back to black, then switches the song and loads the plain or
 * VR tunnel scene. BuyItem spends cash on a life or on time and refreshes the labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class solo_pregame : MonoBehaviour
{
    [SerializeField]
    private Text nameText,
        livesText,
        tunnelsText,
        cashText,
        timeText,
        rulesInstructions,
        rulesTimeReduce,
        rulesCash;
    [SerializeField]
    private GameObject btn_buyLife,
        btn_buyTime;
    [SerializeField]
    private Image fadeoutIMG;
    [SerializeField]
    private GameObject quitPanel;
    private Manager GM;
    private player_manager PM;
    private MusicManager MM;
    private int extraLifeCost,
        extraTimeCost;
    private runner currentRunner;
    private bool transitionDone,
        fadedOut;
    private float transitionTP,
        transitionSpeed;
    private bool vrEnabled;  // used to determine which tunnel to load based on pregame toggle
    // Start is called before the first frame update
    void Start()
    {
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
        MM = GameObject.Find("MUSIC_MANAGER").GetComponent<MusicManager>();

        GM.inTunnel = false;
        transitionTP = 1.0f;
        transitionSpeed = 1.0f;
        // fadedOut starts true, so the fade-out block stays idle until LoadTheTunnel clears it.
        fadedOut = true;

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        currentRunner = PM.GetCurrentRunner();
        nameText.text = currentRunner.R_GetName();
        tunnelsText.text = "Tunnel: " + (GM.soloTunnelsComplete + 1);
        rulesCash.enabled = false;
        rulesInstructions.enabled = false;
        rulesTimeReduce.enabled = false;

        // A first tunnel with all 3 lives shows the instructions, and the second tunnel shows the
        // time-reduction hint. The cash hint is checked separately, so it can appear alongside the
        // instructions.
        if (GM.soloTunnelsComplete == 0 && PM.GetCurrentRunner().R_GetLives() == 3)
            rulesInstructions.enabled = true;
        else if (GM.soloTunnelsComplete == 1)
            rulesTimeReduce.enabled = true;

        if (currentRunner.R_GetCash() == 0 && GM.soloTunnelsComplete == 0)
        {
            rulesCash.enabled = true;
        }

        // Tunnel2019Builder later reads this seed back through GetTunnelSeed when the tunnel scene
        // starts.
        GM.SetTunnelSeed(currentRunner.R_GetSeed());
        quitPanel.SetActive(false);
        UpdateGUI();

        // These prices are only read by BuyItem, so setting them after the first UpdateGUI call
        // has no effect on the labels.
        extraLifeCost = 1000;
        extraTimeCost = 500;
    }

    // Update is called once per frame
    void Update()
    {
        // This only opens the panel; HideQuitPanel closes it.
        if (Input.GetKey(KeyCode.Escape))
            quitPanel.SetActive(true);

        if (!transitionDone)
        {
            // At transitionSpeed 1, the alpha falls from 1 to 0 in about one second, after which
            // the overlay is disabled.
            transitionTP -= transitionSpeed * Time.deltaTime;
            fadeoutIMG.color = new Color(0,0,0, transitionTP);
            if (transitionTP <= 0)
            {
                transitionDone = true;
                fadeoutIMG.enabled = false;
            }
        }

        // LoadTheTunnel sets the alpha to 0, so this block raises it back to 1 over about one
        // second before changing the song and the scene.
        if (!fadedOut)
        {
            fadeoutIMG.enabled = true;
            fadeoutIMG.color = new Color(0, 0, 0, 0);
            transitionTP += transitionSpeed * Time.deltaTime;
            fadeoutIMG.color = new Color(0, 0, 0, transitionTP);
            if (transitionTP >= 1)
            {
                MM.ChangeSongs("Game");
                // vrEnabled comes from the argument passed to LoadTheTunnel.
                if (!vrEnabled)
                    GM.ChangeScenes("the_tunnel");
                else
                    GM.ChangeScenes("TunnelVR");
            }
        }
    }

    private void UpdateGUI()
    {
        // Clears the UI selection so no button stays selected after a purchase.
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
        cashText.text = "Cash: $" + PM.GetCurrentRunner().R_GetCash();
        livesText.text = "Lives Remaining: " + currentRunner.R_GetLives();
        timeText.text = "Time to Run: " + currentRunner.R_GetTime().ToString() + " s";
        // The shop buttons show only while lives are below 3 and time is under 60 s.
        btn_buyLife.SetActive(currentRunner.R_GetLives() < 3);
        btn_buyTime.SetActive(currentRunner.R_GetTime() < 60);
    }

    /// <summary>
    /// itemID 1 buys a life and 2 buys time; any other value does nothing. Purchases pass negative
    /// amounts to the lose methods: -1 life or -15 seconds. For example, 1200 cash and 2 lives
    /// leaves 200 cash after buying a life.
    /// </summary>
    public void BuyItem(int itemID)
    {
        switch (itemID)
        {
            case 1:
                if (currentRunner.R_GetCash() >= extraLifeCost && currentRunner.R_GetLives() < 3)
                {
                    currentRunner.R_LoseCash(extraLifeCost);
                    currentRunner.R_LoseLife(-1);
                    UpdateGUI();
                }
                break;
            case 2:
                // The 60 s check is made before the purchase, so a runner at any time under 60 s
                // can still buy.
                if (currentRunner.R_GetCash() >= extraTimeCost && currentRunner.R_GetTime() < 60)
                {
                    currentRunner.R_LoseCash(extraTimeCost);
                    currentRunner.R_LoseTime(-15);
                    UpdateGUI();
                }
                break;
        }
    }

    public void HideQuitPanel()
    {
        quitPanel.SetActive(false);
    }

    public void ExitGame()
    {
        GM.ReturnToMenu();
    }

    /// <summary>
    /// Restarts the alpha at 0 and arms the fade-out in Update. inVR chooses TunnelVR over
    /// the_tunnel once the fade completes.
    /// </summary>
    public void LoadTheTunnel(bool inVR)
    {
        transitionTP = 0;
        vrEnabled = inVR;
        fadedOut = false;
    }

}
