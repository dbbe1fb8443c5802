using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Game-wide state that survives scene loads. It owns the current tunnel seed, the round timer, the
/// strike count and the cash maths, and builds or changes seeds in the format "NN-DD" plus one
/// letter-digit pair per trap.
/// </summary>
public class Manager : MonoBehaviour {

    //-----All Scenarios-----
    string tunnelSeed; //the differentiation and number of traps
    //-----

    //Starting Scenario-----
    public bool hasTempSeed; //when using special items
    /// <summary>
    /// Must match the first two digits of tunnelSeed. The UpdateSeed overloads write this value
    /// back into the seed, so it has to be correct before they run.
    /// </summary>
    int howManyTraps; //number of traps in the current tunnel seed
    
    public bool firstRound; //1 traps are not timed, rest of rounds are timed
    //-----

    //Game Over / End Game-----
    string runnerName;
    int difficulty;
    float completionTime;
    int totalDeaths;
    //-----


    //-----Internally used in Manager.cs-----
    float currentTime;
    public float timeRemaining;
    player_manager PM;
    Item_Manager IM;
    MusicManager MM;

    int currentStrikes; //gets called when the player dies, dropping 1 in the hole, death > 3 = fail, reset strikes on new round
    float progress; //when the player passes a timed trap, increase progress by 2 or 1 depending on difficulty, use trap_spawn to determine timed difficulty, progress = 100 -> success

    //currency gets multiplied by the difficulty after the round is over, based on percent completed, what % was left after death, or if it was failed out by time
    public int multipliedByDiff; //temporarily holds over the multiplied by diff calculation for use in post_complete winnings screen
    public int totalCashEarned; //final cash earned to be displayed in post_complete
    

    public bool inTunnel;
    public bool paused;
    public bool gameOver;

    /// <summary>
    /// The only letters accepted as trap IDs: s, l, b, z, p.
    /// </summary>
    char[] trapIDs;

    //-----

    public bool soloMode;
    public int soloTunnelsComplete;

    // Use this for initialization
    void Start () {
        // Kept across scenes; ReturnToMenu destroys it explicitly.
        DontDestroyOnLoad(gameObject);
        trapIDs = new char[]{'s', 'l', 'b', 'z', 'p'};
        MM = GameObject.Find("MUSIC_MANAGER").GetComponent<MusicManager>();
        firstRound = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // player_manager is looked up lazily, and only off the "menu" scene, which has no
        // PLAYER_MANAGER.
        if (PM == null)
        {
            if (SceneManager.GetActiveScene().name != "menu")
            {
                PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
            }
        }

        if (inTunnel && !paused)
        {
            currentTime += Time.deltaTime;
            timeRemaining -= Time.deltaTime;

            // Running out of time costs one life and counts as a fail, and strikes reset for the
            // next round.
            if (timeRemaining <= 0)
            {
                PM.GetCurrentRunner().R_LoseLife(1);
                MM.ChangeSongs("FailTime");
                ChangeScenes("post_fail");
                ClearStrikes();
            }
        }

        
        
    }

    public void ChangeScenes(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Called when the player wants to restart a multiplayer match,
    /// or when a match has ended
    /// </summary>
    public void ReturnToMenu()
    {
        // Tears down every object except this one, including other DontDestroyOnLoad managers, so
        // the menu starts from scratch; this object goes last.
        foreach (GameObject go in FindObjectsOfType<GameObject>()) //find all game objects
        {
            if (go != gameObject) //if the gameObject doesn't equal manager, delete it.
            {
                Destroy(go);
            }
        }
        SceneManager.LoadScene("menu"); //load menu
        Destroy(gameObject); //destroy game manager at the end
    }

    /// <summary>
    /// Called when the player wants to restart a solo run,
    /// or when a solo run has ended
    /// </summary>
    public void Restart()
    {
        ChangeScenes("game");
    }

    public void SetTunnelSeed(string newSeed)
    {
        tunnelSeed = newSeed;
        // Parses the first two characters as the trap count, so the seed must hold at least two
        // digit characters here.
        howManyTraps = Int32.Parse(tunnelSeed[0].ToString() + tunnelSeed[1].ToString()); //update howmanytraps when a new seed is generated
    }
    
    public string GetTunnelSeed()
    {
        return tunnelSeed;
    }

    public bool ValidateSeed(string seedInput)
    {
        //min 7 characters
        //first 2 characters is a number, the amount of traps
        //3rd character == "-"
        //4th and 5th characters is a number representing how far the traps are apart
        //6th character is a letter, either "s, l, z, b, p"
        //7th character is a number indicating how different it is from the previous trap
        //pattern continues for the amount of traps indicated by the first 2 numbers
        //amount of traps * distance between traps <= 100

        if(seedInput.Length < 7)
        {
            return false;
        }

        string trapCountText = (seedInput[0].ToString() + seedInput[1].ToString());
        int howManyTrapsTemp;
        int spaceBetween;
        string spacingText = (seedInput[3].ToString() + seedInput[4].ToString());

        // The checks run in order: digits in 0-1 and 3-4, a dash at 2, then an exact length, then
        // the letter-digit pairs, then the space cap. For example, "02-20s3l1" has 2 traps, length
        // 5+4=9, and 2*20=40 is within 100.
        if (Int32.TryParse(trapCountText, out howManyTrapsTemp) && Int32.TryParse(spacingText, out spaceBetween) && seedInput[2] == '-') //seed validation 1 for first 2 numbers and the dash
        {

            // Each trap adds two characters after the five-character header; a count of 00
            // therefore needs length 5, which the earlier length check already rejects.
            if (seedInput.Length != 5 + (2 * howManyTrapsTemp)) //seed checking for only the right amount of characters
            {
                return false;
            }

            for (int i = 5; i < (howManyTrapsTemp * 2) + 5; i += 2) //seed validation 4 for checking each difficulty setting and structure
            {

                int temp;
                // A pair passes only when its first character is a valid trap letter and its
                // second is a digit. Any other pair falls through and returns false.
                if (!Int32.TryParse(seedInput[i].ToString(), out temp) && seedInput[i] != '-') //check if character i is not a number or a dash
                {
                    if (Int32.TryParse(seedInput[i + 1].ToString(), out temp) && IsValidTrapID(seedInput[i])) //check if character i+1 is a number and character i is one of the correct letters
                    {
                        continue;
                    }
                }

                return false;
            }
             

            // The product of trap count and spacing is capped at 100.
            int tunnelLength = howManyTrapsTemp * spaceBetween;

            if (tunnelLength > 100)
            {
                return false;
            }


        }
        else
        {
            return false;
        }

        return true;
    }

    public bool IsValidTrapID(char check)
    {
        for (int i = 0; i < trapIDs.Length; i++)
        {
            if (check == trapIDs[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Generates the first seed for a new game
    /// </summary>
    /// <param name="difficultyScaling"> the starting difficulty of the tunnel, range from 3-6 </param>
    public string MakeFirstSeed(int difficultyScaling)
    {
        string newSeed = null;
        // For a difficulty from 3 to 6 this gives a budget of 11 to 14 points. For example,
        // difficulty 3 with spacing 17 and 3 traps leaves 11-3-3=5 points.
        int budget = 10 + (difficultyScaling - 2);
        // Unity's int Random.Range excludes the upper bound, so spacing is 15 to 20 and the trap
        // count on 311 is 2 to 4.
        int spaceBetween = UnityEngine.Random.Range(15, 21);

        //adjusting max difficulty
        int differenceFrom20 = 20 - spaceBetween;
        budget -= differenceFrom20;

        howManyTraps = UnityEngine.Random.Range(2, 5); //2 to 4 traps to start based on a random range
        budget -= howManyTraps; //subtracted from the max difficulty the player can get to adjust for 
        string randomTraps;

        //add a 0 to the number of traps if it's only a single digit
        if (howManyTraps < 10)
        {
            randomTraps = "0" + howManyTraps.ToString();
        }
        else
        {
            randomTraps = howManyTraps.ToString();
        }


        //add a 0 to the space distance if it's only a single digit
        string distance;
        if (spaceBetween < 10)
        {
            distance = "0" + spaceBetween.ToString();
        }
        else
        {
            distance = spaceBetween.ToString();
        }

        newSeed = randomTraps + "-" + distance;

        for (int i = 0; i < howManyTraps; i++)
        {
            int randTrap = UnityEngine.Random.Range(0, trapIDs.Length);
            char trap = trapIDs[randTrap]; //gets one of the five valid id tags

            int difficulty = 0;
            // Earlier traps take a random share of the budget and the last trap takes what is
            // left. If the budget is zero or negative, every trap gets 0.
            if (budget > 0) //if there is some cumulative difficulty left to evenly distribute among the traps
            {
                if (i == howManyTraps-1) //if the last trap, dump remaining difficulty points into it
                {
                    difficulty = budget;
                    budget = 0;
                }
                else //if not the last trap, randomly distribute the remaining difficulty
                {
                    difficulty = UnityEngine.Random.Range(0, budget + 1);
                    budget -= difficulty;
                }
            }

            // Each difficulty must be a single digit to keep the seed's two-characters-per-trap
            // layout.
            if (difficulty > 9) //if difficulty is too high, set it to 9
            {
                difficulty = 9;
            }

            newSeed += trap.ToString();
            newSeed += difficulty.ToString();

        }

        return newSeed;
    }

    /// <summary>
    /// Generates the Seed for solo (random)
    /// </summary>
    public string MakeRandomSeed()
    {
        string newSeed = null;

        // The count is capped at 90/spacing, so for example spacing 19 allows at most 4 traps.
        int spaceBetween = UnityEngine.Random.Range(3, 20); //3-19 spaces between the traps for the random tunnels
        int maxTraps = 90 / spaceBetween; //most traps allowed for this distance
        int trapCount = UnityEngine.Random.Range(1, maxTraps + 1);
        string randomTraps;
        string distance;

        //add a 0 to the number of traps if it's only a single digit
        if (trapCount < 10)
        {
            randomTraps = "0" + trapCount.ToString();
        }
        else
        {
            randomTraps = trapCount.ToString();
        }


        //add a 0 to the space distance if it's only a single digit
        if (spaceBetween < 10)
        {
            distance = "0" + spaceBetween.ToString();
        }
        else
        {
            distance = spaceBetween.ToString();
        }

        newSeed = randomTraps + "-" + distance;

        // Adds trapCount letter-digit pairs, each with a difficulty from 0 to 9.
        for (int i = 0; i < trapCount; i++)
        {
            int randTrap = UnityEngine.Random.Range(0, trapIDs.Length);
            char trap = trapIDs[randTrap]; //gets one of the five valid id tags
            int difficulty = UnityEngine.Random.Range(0, 10); //0-9 difficulty 
            newSeed += trap.ToString();
            newSeed += difficulty.ToString();

        }

        return newSeed;
    }

    /*public and private methods below are used to change the seed*/


    //-----UPDATE SEED-----

    public void UpdateSeed()
    {
        string newSeed = null;

        if(howManyTraps < 10)
        {
            newSeed += "0" + howManyTraps.ToString();
        }
        else
        {
            newSeed += howManyTraps.ToString();
        }
        // Rebuilds the two-digit count header from howManyTraps and keeps the spacing and trap
        // pairs unchanged. This is used after a trap is appended.
        newSeed = newSeed + "-" + tunnelSeed[3].ToString() + tunnelSeed[4].ToString();

        string restOfSeed = tunnelSeed.Substring(5);

        newSeed += restOfSeed;
        tunnelSeed = newSeed;
    }

    //update seed specific trap's difficulty
    public void UpdateSeed(int trapNum, int x)
    {
        // Trap numbers start at 1: trap n's difficulty digit sits at index 4+2n, so trap 1 is at
        // index 6.
        int seedIndex = 4 + (2 * trapNum);
        int num = Int32.Parse(tunnelSeed[seedIndex].ToString());
        num += x;
        if(num > 9)
        {
            num = 9;
        }
        string newSeed = null;

        if (howManyTraps < 10)
        {
            newSeed += "0" + howManyTraps.ToString();
        }
        else
        {
            newSeed += howManyTraps.ToString();
        }
        newSeed = newSeed + "-" + tunnelSeed[3].ToString() + tunnelSeed[4].ToString();

        string restOfSeed = tunnelSeed.Substring(5);
        
        for (int z = 0; z < restOfSeed.Length; z++)
        {
            // restOfSeed starts at index 5, so seed position z+5 is compared with seedIndex.
            if (z+5 == seedIndex) //check if this is the chosen trap's difficulty
            {
                newSeed += num.ToString();
            }
            else
            {
                newSeed += restOfSeed[z].ToString();
            }
        }

        tunnelSeed = newSeed;
    }

    //update distance between

    public void UpdateSeed(int spaceBetweenDecrease)
    {
        int spaceBetween = Int32.Parse(tunnelSeed[3].ToString() + tunnelSeed[4].ToString()); //gets the digits relating to the spaces between the traps
        spaceBetween -= spaceBetweenDecrease; //decreases the spacebetween by spaceBetweenDecrease

        //minimum is 3 seconds

        if(spaceBetween < 3)
        {
            // Spacing never drops below 3.
            spaceBetween = 3;
        }
        //reference the seed and change the number of spaces between
        string newSeed = null;

        if (howManyTraps < 10)
        {
            newSeed += "0" + howManyTraps.ToString();
        }
        else
        {
            newSeed += howManyTraps.ToString();
        }

        if(spaceBetween < 10)
        {
            newSeed += "-0" + spaceBetween.ToString();
        }
        else
        {
            newSeed += "-" + spaceBetween.ToString();
        }

        string restOfSeed = tunnelSeed.Substring(5);
         
        newSeed += restOfSeed;
        tunnelSeed = newSeed;
    }

    public void MakeItHarder()
    {
        // A round played on a temp seed does not escalate the runner's real seed; the flag is used
        // once and then cleared.
        if (hasTempSeed)
        {
            hasTempSeed = false;
            return;
        }

        int diff = PM.GetCurrentRunner().R_GetDiff(); //number of times that you go back and make it more difficult;
        print("Old Seed: " + tunnelSeed);
        for (int i = 0; i < diff; i++) //do the following code diff # of times as the actual difficulty
        {
            print("Iteration of diff increase: " + i);
            List<int> options = new List<int>(); //the variety of options the seed can become
            options.Add(1); //add more traps, short difficulty
            options.Add(2); //add more traps, long difficulty
            options.Add(3); //increase current traps (1 at a time)
            options.Add(4); //increase current traps (random)
            options.Add(5); //decrease distance - 2

            //check if too many traps have been created
            if (Int32.Parse(tunnelSeed[3].ToString() + tunnelSeed[4].ToString()) * (howManyTraps + 1) > 100)
            {
                print("Can't add any more traps");
                options.Remove(1);
                options.Remove(2);
            }

            //check if all traps are already max difficulty
            bool belowMaxFound = false; //this gets set to true whenever it finds a trap that isn't max difficulty

            // Difficulty digits sit at the even indices from 6 upward.
            for (int j = 6; j < tunnelSeed.Length; j += 2)
            {
                if (tunnelSeed[j] != '9') //if the current trap isn't max difficulty, don't remove the increase option
                {
                    belowMaxFound = true;
                }
            }

            if (!belowMaxFound)
            {
                print("Can't increase any more difficulties");
                options.Remove(3);
                options.Remove(4);
            }

            int choice = UnityEngine.Random.Range(0, options.Count); //random choice of the options available
            print("Option chosen: " + options[choice]);

            // Each of the runner's diff iterations applies exactly one change to the seed, and the
            // new seed is stored on the runner each time.
            switch (options[choice])
            {
                case 1:
                    //adds a new trap the end of the seed with a default value of 0
                    int randTrap; //id of random trap chosen
                    char trap; //character representation of the trap

                    randTrap = UnityEngine.Random.Range(0, trapIDs.Length); //selects a random trap id
                    trap = trapIDs[randTrap]; //gets one of the five valid id tags
                    howManyTraps++; //adds one to how many traps in the tunnel

                    tunnelSeed += trap.ToString(); //adds the random trap + 0 to the end of the tunnelSeed
                    tunnelSeed += "0";
                    UpdateSeed();
                    //update the seed to the new one and add a new trap
                    break;

                case 2:
                    //adds a new trap to the end of the seed with the runner's difficulty as its difficulty
                    randTrap = UnityEngine.Random.Range(0, trapIDs.Length);
                    trap = trapIDs[randTrap];
                    howManyTraps++;

                    tunnelSeed += trap.ToString();
                    tunnelSeed += diff.ToString();
                    UpdateSeed();
                    //update the seed to the new one and add a new trap
                    break;

                case 3:
                    //increases one random trap's difficulty by the diff number
                    int randomTrap = UnityEngine.Random.Range(1, howManyTraps + 1);
                    UpdateSeed(randomTrap, diff);
                    break;

                case 4:
                    for (int j = 0; j < diff; j++) //increases the random traps based on the diff # of times
                    {
                        randomTrap = UnityEngine.Random.Range(1, howManyTraps + 1);
                        UpdateSeed(randomTrap, 1);
                    }
                    break;

                case 5:
                    //decreases the distance between the traps by 2
                    UpdateSeed(2);
                    break;
            }

            print("New Seed: " + tunnelSeed);
            PM.GetCurrentRunner().R_SetSeed(tunnelSeed);
        }

        // Takes 3 from the runner's time after the harder seed is applied; what that time means
        // lives in runner.
        PM.GetCurrentRunner().R_LoseTime(3);
    }

    /// <summary>
    /// Returns a new seed string that has exactly one random change applied. The argument is not
    /// modified.
    /// </summary>
    public string SpectreSeed(string seed)
    {
        string newSeed = "";

        int randomTrap;
        char trap;
        int randomTraps;
        int toBeDifferentiated = 0;
        int differentiator = 0;

        int currentTraps = Int32.Parse(seed[0].ToString() + seed[1].ToString());
        string distance = seed[3].ToString() + seed[4].ToString();
        int currentDistance = Int32.Parse(distance);
        
        List<string> options = new List<string>(); //the variety of options the seed can become
        options.Add("OneUpTwice"); //increase one trap by 2
        options.Add("TwoNewMin"); //add two traps with a difficulty of 0
        options.Add("OneNewTwo"); //add one trap with a difficulty of 2
        options.Add("TwoUpOnce"); //increase two traps by 1
        options.Add("DistanceDown"); //decrease distance - 1

        //check if all traps are already max difficulty
        bool aMaxProblem = true; //this gets set to false whenever it finds a trap that isn't max difficulty
        int howManyBelowMax = 0;

        for (int j = 0; j < currentTraps; j++)
        {
            if (seed[6 + (j * 2)] != '9') //if the current trap isn't max difficulty, don't remove the increase option
            {
                aMaxProblem = false;
                // Raising two traps needs at least two of them below 9.
                howManyBelowMax++;
            }
        }

        if (aMaxProblem) //if all traps are max
        {
            options.Remove("OneUpTwice");
            options.Remove("TwoUpOnce");
        }
        else if(howManyBelowMax < 2) //if all but one are max
        {
            options.Remove("TwoUpOnce");
        }

        //check if distance is at the min
        if (currentDistance == 3)
        {
            options.Remove("DistanceDown");
        }

        //check if too many traps have been created
        if ((currentDistance * (currentTraps + 2)) > 99)
        {
            options.Remove("TwoNewMin");
            if ((currentDistance * (currentTraps + 1)) > 99)
            {
                options.Remove("OneNewTwo");
            }
        }

        int choice = UnityEngine.Random.Range(0, options.Count); //random choice of the options available
        string option = options[choice];

        switch (option)
        {
            case "TwoNewMin":
                //adds 2 new traps the end of the seed with a default value of 0
                for (int i = 0; i < 2; i++)
                {
                    randomTrap = UnityEngine.Random.Range(0, trapIDs.Length);
                    trap = trapIDs[randomTrap]; //gets one of the five valid id tags
                    currentTraps++; //adds one to how many traps in the tunnel
                 
                    seed += trap.ToString(); //adds the random trap + 0 to the end of the tunnelSeed
                    seed += "0";
                }
                break;

            case "OneNewTwo":
                //adds a new trap to the end of the seed with a difficulty of 2
                randomTrap = UnityEngine.Random.Range(0, trapIDs.Length);
                trap = trapIDs[randomTrap];
                currentTraps++;

                seed += trap.ToString();
                seed += "2";
                break;

            case "OneUpTwice":
            case "TwoUpOnce":
                //increases random traps that aren't at max difficulty yet
                if (option == "OneUpTwice")
                {
                    toBeDifferentiated = 1;
                    differentiator = 2;
                }
                else if(option == "TwoUpOnce")
                {
                    toBeDifferentiated = 2;
                    differentiator = 1;
                }

                for (int i = 0; i < toBeDifferentiated; i++) //increases the random traps based on the diff # 
                {
                    randomTraps = UnityEngine.Random.Range(1, currentTraps + 1);
                    int randomTrapIndex = 4 + (2 * randomTraps);

                    int x = Int32.Parse(seed[randomTrapIndex].ToString());
                    // Rerolls until it hits a trap below 9. The checks above guarantee at least
                    // one such trap exists, and for "TwoUpOnce" at least two at the start.
                    while (x == 9)
                    {
                        randomTraps = UnityEngine.Random.Range(1, currentTraps + 1);
                        randomTrapIndex = 4 + (2 * randomTraps);

                        x = Int32.Parse(seed[randomTrapIndex].ToString());
                    }

                    x += differentiator; //each picked trap will increase by the differentiator

                    if (x > 9)
                    {
                        x = 9;
                    }

                    if (currentTraps < 10)
                    {
                        newSeed += "0" + currentTraps.ToString();
                    }
                    else
                    {
                        newSeed += currentTraps.ToString();
                    }

                    if (currentDistance < 10)
                    {
                        distance = "0" + currentDistance.ToString();
                    }
                    else
                    {
                        distance = currentDistance.ToString();
                    }
                    newSeed = newSeed + "-" + distance;

                    string restOfSeed = seed.Substring(5);

                    for (int z = 0; z < restOfSeed.Length; z++)
                    {
                        if (z + 5 == randomTrapIndex) //check if this is the chosen trap's difficulty
                        {
                            newSeed += x.ToString();
                        }
                        else
                        {
                            newSeed += restOfSeed[z].ToString();
                        }
                    }

                    // Each raise rebuilds the full seed so the next pick reads the updated digits.
                    // This branch returns here and skips the header rebuild below.
                    seed = newSeed; //update seed here
                    newSeed = "";
                }
                return seed;

            case "DistanceDown":
                //decreases the distance between the traps by 1
                currentDistance--;
                break;
        }

        if (currentTraps < 10)
        {
            newSeed += "0" + currentTraps.ToString();
        }
        else
        {
            newSeed += currentTraps.ToString();
        }

        if (currentDistance < 10)
        {
            distance = "0" + currentDistance.ToString();
        }
        else
        {
            distance = currentDistance.ToString();
        }
        newSeed = newSeed + "-" + distance;

        string output = seed.Substring(5);

        newSeed += output;
        return newSeed;
    }

    public string MaxDifficulties(string oldSeed)
    {
        string newSeed = "";

        // Copies the five-character header "NN-DD" unchanged.
        for (int i = 0; i < 5; i++) //puts the first 5 integers and the "-" between the first and 2nd characters back
        {
            newSeed += oldSeed[i].ToString();
        }

        int howManyTraps = Int32.Parse(oldSeed[0].ToString() + oldSeed[1].ToString());

        //changes the seed to all 9s for the difficulties
        for (int i = 5; i < (howManyTraps*2)+4; i+=2)
        {
            newSeed += oldSeed[i].ToString();
            newSeed += "9";
        }

        return newSeed;
    }

    public string OverloadSeed(string oldSeed)
    {
        string newSeed = "";

        // Adds 5 traps and cuts spacing by 5, with a floor of 3. For example, "04-20..." becomes
        // "09-15..." plus five new pairs of difficulty 5 to 7.
        int howManyTraps = Int32.Parse(oldSeed[0].ToString() + oldSeed[1].ToString()) + 5; //5 extra traps
        int spacesBetween = Int32.Parse(oldSeed[3].ToString() + oldSeed[4].ToString()) - 5; //5 less of a space between

        if (spacesBetween < 3)
        {
            spacesBetween = 3;
        }

        //updates the seed to be longer and have a shorter distance
        if (howManyTraps < 10)
        {
            newSeed += "0" + howManyTraps.ToString();
        }
        else
        {
            newSeed += howManyTraps.ToString();
        }

        newSeed += "-";

        if (spacesBetween < 10)
        {
            newSeed += "0" + spacesBetween.ToString();
        }
        else
        {
            newSeed += spacesBetween.ToString();
        }

        string restOfSeed = oldSeed.Substring(5);
        newSeed += restOfSeed;

        //adds 5 new traps with a difficulty of 5-7 at the end of the seed
        for (int i = 0; i < 5; i++)
        {
            int randTrap = UnityEngine.Random.Range(0, trapIDs.Length);
            char trap = trapIDs[randTrap]; //gets one of the five valid id tags

            newSeed += trap.ToString();
            int difficulty = UnityEngine.Random.Range(5, 8);
            newSeed += difficulty.ToString();
        }

        return newSeed;
    }

    /// <summary>
    /// Method called by trap_spawn is the user makes it to the final trap without failing
    /// </summary>
    public void TunnelComplete()
    {
        // Progress is set to 100 before CalculateCash reads it on post_complete.
        progress = 100;
        MM.ChangeSongs("Success");
        ChangeScenes("post_complete");
    }

    /// <summary>
    /// Method called by post_complete and post_fail to calculate the earnings.
    /// Based on percent completed, if the player was failed through time, remaining time, and difficulty
    /// </summary>
    public void CalculateCash(bool completed)
    {
        // Total = progress + (60 - elapsed seconds if completed) + that sum times diff/10 + 25 if
        // completed. For example, progress 100, 40 s elapsed and diff 5 gives 120 + 60 + 25 = 205.
        int cash = (int)progress; //Receives all the cash for whatever the tunnel progress was.
        int completionBonus = 0; //extra cash for a completed tunnel

        if (completed) //if player completed the tunnel, they will get a share of their remaining time added to their current cash
        {
            cash += (60 - (int)currentTime); //technically remaining time
        }

        if (completed) //completion bonus
        {
            completionBonus = 25; //Based on completed.
        }

        float diffMultiplier = PM.GetCurrentRunner().R_GetDiff(); //The difficulty of the tunnel.
        diffMultiplier /= 10;

        float multipliedCash = cash * diffMultiplier; //multiply the cash by the tenth of the difficulty

        // Truncated to an int, and kept so post_complete can show this part separately.
        multipliedByDiff = (int)multipliedCash; //store for the post_complete cash receipt screen

        cash += multipliedByDiff;

        cash += completionBonus; //add the completion bonus to the total

        totalCashEarned = cash; //store the info so it can be displayed in post_complete as you'll be in a new scene by then

        PM.GetCurrentRunner().R_EarnCash(cash); //send the final cash + completion bonus to the player and their coinpurse
    }

    /// <summary>
    /// Resets the number of deaths to 0
    /// </summary>
    public void ResetDeaths()
    {
        totalDeaths = 0;
    }

    /// <summary>
    /// Adds 1 to the number of deaths in a run
    /// </summary>
    public void AddDeath()
    {
        totalDeaths++;
    }

    /// <summary>
    /// Retrieves the number of deaths
    /// </summary>
    public int GetDeaths()
    {
        return totalDeaths;
    }
    
    /// <summary>
    /// Starts a new game with the players name, the tunnel seed, and the difficulty
    /// </summary>
    public void NewGame(string name, string seed, int difficultyNumber)
    {
        runnerName = name;
        // Unlike SetTunnelSeed, this sets the seed without updating howManyTraps.
        tunnelSeed = seed;
        difficulty = difficultyNumber;
        
    }


    //GETTERS AND SETTERS
    public string GetName()
    {
        return runnerName;
    }

    public int GetDifficulty()
    {
        return difficulty;
    }

    public void SetTime(int t)
    {
        currentTime = t;
    }
    
    public float GetTime()
    {
        return currentTime;
    }

    public float GetRemainingTime()
    {
        return timeRemaining;
    }

    public void SetTimeRemaining(float s)
    {
        timeRemaining = s;
    }

    /// <summary>
    /// Adds strikes to the players current round, calls the fail post-game screen when at 3
    /// </summary>
    public void AddStrikes(int s)
    {
        currentStrikes += s;

        // A third strike counts as a death-fail: one life is lost, the fail music plays, and
        // strikes reset.
        if(currentStrikes >= 3)
        {
            PM.GetCurrentRunner().R_LoseLife(1);
            MM.ChangeSongs("FailDeath");
            ChangeScenes("post_fail");
            ClearStrikes();
        }
    }
    
    public int GetStrikes()
    {
        return currentStrikes;
    }

    public void SetProgress(int p)
    {
        progress = p;
    }

    public float GetProgress()
    {
        return progress;
    }
    public void ClearStrikes()
    {
        currentStrikes = 0;
    }

    public void ClearAll()
    {
        Destroy(gameObject);
    }
    
    public void AddItem()
    {
        
    }

}
