/*
 * Runs the runner setup screen. The screen fades in from black, collects up to four runners in
 * player_manager and mirrors their names in the label slots. It also shows or hides the add,
 * remove and go buttons according to the runner count. LoadScene starts a fade back to black, and
 * Update calls ChangeScenes once the overlay is opaque.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class add_runner : MonoBehaviour
{
    player_manager PM;
    Manager GM;
    MusicManager MM;
    [SerializeField] private InputField name_text;
    [SerializeField] private Dropdown diff_drop;
    [SerializeField] private Text[] playerNameText;
    [SerializeField] private Image fadeoutIMG;

    /// <summary>
    /// transitionDone false means the fade-in is running, and fadedOut false means the fade-out is
    /// running. transitionTP is the overlay alpha for both fades.
    /// </summary>
    bool transitionDone = false;
    bool fadedOut = true;
    float transitionTP;
    float transitionSpeed = 1f;

    string sceneTransition;

    [SerializeField] GameObject go_button;
    [SerializeField] GameObject add_button;
    [SerializeField] GameObject remove_button;

    List<string> randomNames = new List<string>
    { "TheLegend27",
        "Benev",
        "CandleEater87",
        "R4nD0m",
        "BULLYHUNTER_77",
        "HighBl00dPressure",
        "Life--Alert",
        "Phil Swift",
        "Dave Morisssette",
        "Andrea Borcelli",
        "Terrified Spaghetti",
        "scorpee-o",
        "RunnerUNKNOWN"
    };

    // Start is called before the first frame update
    void Start()
    {
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
        MM = GameObject.Find("MUSIC_MANAGER").GetComponent<MusicManager>();
        go_button.SetActive(false);
        remove_button.SetActive(false);
        transitionTP = 1f;
        transitionSpeed = 1f;
        fadedOut = true;
        diff_drop.value = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if(transitionDone == false)
        {
            // Alpha falls by transitionSpeed per second, so at speed 1 the fade-in lasts about one
            // second.
            transitionTP -= (transitionSpeed * Time.deltaTime);
            fadeoutIMG.color = new Color(0, 0, 0, transitionTP);
            if (transitionTP <= 0)
            {
                transitionDone = true;
                fadeoutIMG.enabled = false;
            }
        }

        if(fadedOut == false)
        {
            fadeoutIMG.enabled = true;
            fadeoutIMG.color = new Color(0, 0, 0, 0);
            // Alpha climbs back toward 1. ChangeScenes is called on each frame where alpha has
            // reached 1.
            transitionTP += (transitionSpeed * Time.deltaTime);
            fadeoutIMG.color = new Color(0, 0, 0, transitionTP);
            if (transitionTP >= 1)
            {
                GM.ChangeScenes(sceneTransition);
            }
        }

        //Enable adding a runner when there's text
        if(name_text.text == "")
        {
            // This depends only on the text. The four-runner limit is enforced in MakeTheRunner.
            add_button.SetActive(false);
        }
        else
        {
            add_button.SetActive(true);
        }
    }

    public void MakeTheRunner()
    {
        if(PM.runnerList.Count < 4)
        {
            string runnerName = name_text.text;
            // A blank name draws from randomNames without replacement. Once all thirteen are used,
            // the name becomes "Runner#" plus a number from 0 to 999.
            if(runnerName == "" && randomNames.Count > 0)
            {
                int id = Random.Range(0, randomNames.Count);
                runnerName = randomNames[id];
                randomNames.RemoveAt(id);
            }
            else if(runnerName == "" && randomNames.Count == 0)
            {
                runnerName = "Runner#" + Random.Range(0, 1000).ToString();
            }
            // The dropdown index is offset by 3, so the default value 1 passes 4.
            PM.NewRunner(runnerName, (diff_drop.value + 3));

            //Update UI
            for (int i = 0; i < PM.runnerList.Count; i++)
            {
                // Every label is rewritten from runnerList, so playerNameText needs one entry for
                // each runner slot, four in all.
                playerNameText[i].text = PM.runnerList[i].R_GetName();
            }

            //reset
            name_text.text = "";
            diff_drop.value = 1;
            remove_button.SetActive(true);
        } //If there's at least 4 runners, turn off the button

        if(PM.runnerList.Count > 1)
        {
            // Starting requires at least two runners.
            go_button.SetActive(true);
        }

        if(PM.runnerList.Count == 4)
        {
            add_button.SetActive(false);
        }
    }

    public void RemoveLastRunner()
    {
        if(PM.runnerList.Count > 0)
        {
            // The last index is taken before removal so that its label can be reset afterwards.
            int count = PM.runnerList.Count - 1;
            PM.RemoveLastRunner();
            playerNameText[count].text = "ENTER RUNNER";
            add_button.SetActive(true);
            // The go button drops away below two runners, matching the check in MakeTheRunner.
            if(PM.runnerList.Count < 2)
            {
                go_button.SetActive(false);
            }
        }

        if(PM.runnerList.Count == 0)
        {
            remove_button.SetActive(false);
        }
        
    }

    public void LoadScene(string s)
    {
        sceneTransition = s;
        // Setting transitionDone stops any fade-in still running, so the two fades never fight
        // over the overlay alpha.
        transitionDone = true;
        fadedOut = false;
        MM.ChangeSongs("Pregame");
    }

    public void ReturnToMenu()
    {
        GM.ReturnToMenu();
    }
}
