using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the list of runners and whose turn it is across scenes. Runners are components added to
/// this object.
/// </summary>
public class player_manager : MonoBehaviour {

    public List<runner> runnerList;
    public int currentRunnerNum; //index of which runner it currently is in the list
    public int livingRunners; //how many runners left alive

    Manager GM;
    MusicManager MM;
    
    // Use this for initialization
    void Start ()
    {
        DontDestroyOnLoad(gameObject);
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
        MM = GameObject.Find("MUSIC_MANAGER").GetComponent<MusicManager>();
        currentRunnerNum = 0;
    }
	
	// Update is called once per frame
	void Update ()
    {

    }

    /// <summary>
    /// Creates a new runner and adds it to the runner list
    /// </summary>
    public void NewRunner(string name, int difficulty)
    {
        string seed = GM.MakeFirstSeed(difficulty); //creates the first seed for the player, is also the difficulties
        // Every runner starts with 3 lives, and CreateRunner gets a starting time of 60.
        int lives = 3; //the lives a player gets to start with

        runner newRunner = gameObject.AddComponent<runner>();
        newRunner.CreateRunner(name, seed, lives, difficulty, 0, 60f, null);
        runnerList.Add(newRunner); //adds the new runner to runner list

        livingRunners++;
    }

    public void NewSoloRunner(string name, string seed, int diff)
    {
        int lives = 3; //the lives a player gets to start with

        runner newRunner = gameObject.AddComponent<runner>();
        newRunner.CreateRunner(name, seed, lives, diff, 0, 60f, null);

        // Solo runners are not counted in livingRunners; solo mode ends through KillRunner's solo
        // branch instead.
        runnerList.Add(newRunner); //adds the new runner to runner list
    }

    /// <summary>
    /// Deletes the last added runner
    /// </summary>
    public void RemoveLastRunner()
    {
        runner lastRunner = runnerList[runnerList.Count - 1];
        runnerList.Remove(lastRunner);
        // Destroys only the runner component; this object stays.
        Destroy(lastRunner);
        livingRunners--;
    }

    /// <summary>
    /// Gets the runner of the player currently in control
    /// </summary>
    /// <returns>current runner</returns>
    public runner GetCurrentRunner()
    {
        return runnerList[currentRunnerNum];
    }

    /// <summary>
    /// Called on pregame, makes the next player in the list the current runner
    /// </summary>
    public void NextRunner()
    {
        if (!GM.soloMode)
        {
            // Wrapping back to the first runner ends the first round.
            if (currentRunnerNum == (runnerList.Count - 1))
            {
                currentRunnerNum = 0; //back to first runner
                GM.firstRound = false;
            }
            else
            {
                currentRunnerNum += 1; //up to next runner
            }
            // A runner that is out is passed over.
            if (!runnerList[currentRunnerNum].alive)
            {
                NextRunner();
            }
        }
        else
        {
            currentRunnerNum = 0; //always reset the current runner back to first person in solo mode
        }

    }

    public void ClearTempSeed()
    {
        runnerList[currentRunnerNum].R_ClearTempSeed();
    }

    public void SetTempSeed(int playerID, string seed)
    {
        runnerList[playerID].R_SetTempSeed(seed);
    }

    /// <summary>
    /// Death Method for the player, either changes to the victory/fail screen 
    /// </summary>
    public void KillRunner()
    {
        if (GM.soloMode)
        {
            GM.gameOver = true;
            GM.ChangeScenes("solo_victory");
        }
        else
        {
            runnerList[currentRunnerNum].alive = false;
            livingRunners -= 1;
        }
        // When one runner is left in multiplayer, the match ends with that runner as the winner.
        if (livingRunners == 1 && !GM.soloMode)
        {
            GM.gameOver = true;
            MM.ChangeSongs("Success");
            GM.ChangeScenes("victory"); //calls this if there's one living runner
        }
        
    }

    public void ClearAll()
    {
        Destroy(gameObject);
    }
}
