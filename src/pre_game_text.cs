/*
 * Runs the pre-run screen for the current runner. Start reads the runner from the player manager,
 * fills in name, lives and time, sets the tunnel seed, and builds the item slots and target
 * buttons from the item manager. Using an item takes two steps: SelectTarget stores the clicked
 * slot in buttonID and opens the target panel, then UseItem applies the item to the chosen runner
 * and relabels the slots. Update fades in from black; once LoadTheTunnel clears fadedOut, it fades
 * back out, switches to the game music and loads the tunnel.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class pre_game_text : MonoBehaviour
{

    Manager GM;
    player_manager PM;
    Item_Manager IM;

    MusicManager MM;
    runner currentRunner;
    /// <summary>
    /// Runner index passed to every item manager call, so inventory lookups match the runner on
    /// screen.
    /// </summary>
    int currentRunnerInt;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text livesText;
    [SerializeField]
    private Text descText;
    [SerializeField]
    private Text timeText;
    [SerializeField]
    private Text rulesInstructions;
    [SerializeField]
    private Text rulesCash;

    [SerializeField]
    private Image fadeoutIMG;

    [SerializeField]
    private GameObject quitPanel;

    int invSize;


    [SerializeField]
    private GameObject targetPanel;
    [SerializeField]
    private GameObject[] panelButtons;
    /// <summary>
    /// Item slot chosen in SelectTarget and read by the next UseItem call.
    /// </summary>
    public int buttonID;

    [SerializeField]
    private System.Collections.Generic.List<Button> item_buttons;

    [SerializeField]
    private System.Collections.Generic.List<GameObject> button_Objects;

    bool transitionDone;
    bool fadedOut;
    float transitionTP;
    float transitionSpeed;
    // Start is called before the first frame update
    void Start()
    {
        
        // set variables equal to gameObjects
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
        IM = GameObject.Find("ITEM_MANAGER").GetComponent<Item_Manager>();
        MM = GameObject.Find("MUSIC_MANAGER").GetComponent<MusicManager>();

        // ensure that inTunnel boolean set to false (not necessary if first scene, but we feel like it's still good practice)
        GM.inTunnel = false;

        // transition variables (Used for fadeout)
        transitionTP = 1f;
        transitionSpeed = 1f;
        // True means no fade-out is pending; LoadTheTunnel sets it to false to start one.
        fadedOut = true;

        // set cursor visibility and lock
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        

        // set current for current runner through player_manager
        currentRunner = PM.GetCurrentRunner();
        // an integer for the current number, used in some other functions
        currentRunnerInt = PM.currentRunnerNum;


        // update UI text
        nameText.text = currentRunner.R_GetName();
        livesText.text = "Lives Remaining: " + currentRunner.R_GetLives().ToString();
        timeText.text = "Time to Run: " + currentRunner.R_GetTime().ToString() + " s";


        // Print rules if first and only round
        if(GM.firstRound == true)
        {
            rulesInstructions.enabled = true;
            rulesCash.enabled = true;
        }
        else
        {
            rulesInstructions.enabled = false;
            rulesCash.enabled = false;
        }

        // Clears any leftover description text.
        HideDescription();

        // Uses R_GetSeed, so a temporary seed replaces the runner's own seed for this run.
        GM.SetTunnelSeed(PM.GetCurrentRunner().R_GetSeed());
       
        // set up the player's inventory
        invSize = IM.GetCurrentPlayerInv(currentRunnerInt).Count;

        for(int i = 0; i < invSize; i++)
        {
            // One slot object per inventory entry, so button_Objects must hold at least invSize
            // entries.
            button_Objects[i].SetActive(true);
        }

        // All four target buttons are hidden first, then one is shown and named for each runner in
        // runnerList.
        for(int z = 0; z < 4; z++)
        {
            panelButtons[z].SetActive(false);
        }

        for(int t = 0; t < PM.runnerList.Count; t++)
        {
            panelButtons[t].SetActive(true);
            panelButtons[t].GetComponentInChildren<Text>().text = PM.runnerList[t].R_GetName();
        }

        targetPanel.SetActive(false);
        quitPanel.SetActive(false);

        // Labels are set for inventories of one to three items; other counts leave the labels
        // unchanged.
        switch(invSize)
        {
            case 1:
                item_buttons[0].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[0].GetName();
                break;
            case 2:
                item_buttons[0].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[0].GetName();
                item_buttons[1].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[1].GetName();
                break;
            case 3:
                item_buttons[0].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[0].GetName();
                item_buttons[1].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[1].GetName();
                item_buttons[2].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[2].GetName();
                break;
            default:
                break;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.Escape))
        {
            // Only opens the quit panel; time keeps running on this screen.
            quitPanel.SetActive(true);
        }
        
        if(!transitionDone)
        {
            transitionTP -= transitionSpeed * Time.deltaTime;
            fadeoutIMG.color = new Color(0f, 0f, 0f, transitionTP);
            if(transitionTP <= 0)
            {
                transitionDone = true;
                fadeoutIMG.enabled = false;
            }
        }

        // After LoadTheTunnel, alpha climbs from its current value at one per second. Starting
        // from 0, it reaches 1 after about a second, and then the song and scene change.
        if(!fadedOut)
        {
            fadeoutIMG.enabled = true;
            fadeoutIMG.color = new Color(0f, 0f, 0f, 0f);
            transitionTP += transitionSpeed * Time.deltaTime;
            fadeoutIMG.color = new Color(0f, 0f, 0f, transitionTP);
            if(transitionTP >= 1f)
            {
				MM.ChangeSongs("Game");
                GM.ChangeScenes("the_tunnel");
            }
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
    /// Applies the item in slot buttonID to targetID, then rebuilds the slots from the new
    /// inventory count. E.g. using one of three items leaves two: labels 0 and 1 are rewritten and
    /// slot 2 is hidden.
    /// </summary>
    public void UseItem(int targetID)
    {
        // turn everything back on so index positions are updated
        for(int j = 0; j < button_Objects.Count; j++)
        {
            button_Objects[j].SetActive(true);
        }
        
        // use the item
        IM.UseItem(buttonID, currentRunnerInt, targetID);

        // update item list
        invSize = IM.GetCurrentPlayerInv(currentRunnerInt).Count;

        // update UI
        switch(invSize)
        {
            // An empty inventory hides every slot.
            case 0:
                for(int k = 0; k < button_Objects.Count; k++)
                {
                    button_Objects[k].SetActive(false);
                }
                break;
            case 1:
                item_buttons[0].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[0].GetName();
                button_Objects[1].SetActive(false);
                button_Objects[2].SetActive(false);
                break;
            case 2:
                item_buttons[0].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[0].GetName();
                item_buttons[1].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[1].GetName();
                button_Objects[2].SetActive(false);
                break;
            case 3:
                item_buttons[0].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[0].GetName();
                item_buttons[1].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[1].GetName();
                item_buttons[2].GetComponentInChildren<Text>().text = IM.GetCurrentPlayerInv(currentRunnerInt)[2].GetName();
                break;
            default:
                break;
        }

        targetPanel.SetActive(false);
    }

    /// <summary>
    /// Must run before UseItem, which reads the stored buttonID.
    /// </summary>
    public void SelectTarget(int bID)
    {
        buttonID = bID;
        targetPanel.SetActive(true);
    }

    public void CancelItem()
    {
        targetPanel.SetActive(false);
    }

    public void LoadMarket()
    {
        GM.ChangeScenes("market");
    }

    // proceed to the tunnel
    public void LoadTheTunnel()
    {
        transitionDone = true;
        fadedOut = false;
    }

    // change the description text to the item's description
    public void ShowDescription(int itemID)
    {
        // itemID indexes the current runner's inventory, so it must be below that runner's item
        // count.
        descText.text = IM.GetCurrentPlayerInv(currentRunnerInt)[itemID].GetDesc();
    }

    // change description back to nothing
    public void HideDescription()
    {
        descText.text = null;
    }


}
