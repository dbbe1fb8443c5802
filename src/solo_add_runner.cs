/*
 * Solo setup screen. Start turns on solo mode, and Update shows the Go button only while a name is
 * typed. MakeTheRunner builds a runner from the name, seed and difficulty through the player
 * manager, then fades to black and loads the scene it was given. Escape returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class solo_add_runner : MonoBehaviour
{

    player_manager PM;
    Manager GM;
    MusicManager MM;

    [SerializeField]
    private InputField name_text;

    [SerializeField]
    private InputField seed_text;

    [SerializeField]
    private Dropdown diff_drop;

    [SerializeField]
    private GameObject go_button;

    [SerializeField]
    private GameObject custom_items;

    [SerializeField]
    private GameObject custom_button;

    [SerializeField]
    private Image fadeoutIMG;


    bool transitionDone;
    bool fadedOut;
    float transitionTP;
    float transitionSpeed;

    string sceneTransition;

    // Start is called before the first frame update
    void Start()
    {
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
        MM = GameObject.Find("MUSIC_MANAGER").GetComponent<MusicManager>();
        GM.soloMode = true;
        transitionTP = 1f;
        transitionSpeed = 1f;
        fadedOut = true;
        custom_items.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the button follows the name field as the player types.
        if(name_text.text == "")
        {
            go_button.SetActive(false);
        }
        else
        {
            go_button.SetActive(true);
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

        // GetKeyDown is true once per press, so the menu is requested once.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ReturnToMenu();
        }

        if(!fadedOut)
        {
            fadeoutIMG.enabled = true;
            fadeoutIMG.color = new Color(0f, 0f, 0f, 0f);
            transitionTP += transitionSpeed * Time.deltaTime;
            fadeoutIMG.color = new Color(0f, 0f, 0f, transitionTP);
            if(transitionTP >= 1f)
            {
                GM.ChangeScenes(sceneTransition);
            }
        }
    }

    /// <summary>
    /// The scene name is stored here and loaded by Update when the fade-out reaches full black,
    /// about a second later.
    /// </summary>
    public void MakeTheRunner(string sceneName)
    {
        // Dropdown index 0 maps to difficulty 3.
        int d = diff_drop.value + 3;
        string n = name_text.text;
        string s = seed_text.text;

        // An empty or rejected seed is replaced by a fresh one made for the chosen difficulty.
        if(s == "" || GM.ValidateSeed(s) == false)
        {
            s = GM.MakeFirstSeed(d);
        }
        
        PM.NewSoloRunner(n, s, d);

        // Setting transitionDone stops the fade-in, so it can't pull alpha down while the fade-out
        // raises it.
        transitionDone = true;
        fadedOut = false;
        MM.ChangeSongs("Pregame");
        sceneTransition = sceneName;
    }

    public void ReturnToMenu()
    {
        fadeoutIMG.enabled = true;
        GM.ReturnToMenu();
    }

    public void TurnOnCustomMode()
    {
        custom_items.SetActive(true);
        custom_button.SetActive(false);
    }
}
