/*
 * Holds one runner's data: name, a seed plus an optional temporary seed, lives, difficulty, cash,
 * run time and a slow-down. CreateRunner sets them all at once, and the R_ methods read or change
 * them. Start finds the game manager, which R_GetSeed later writes to.
 */
using UnityEngine;

public class runner : MonoBehaviour
{
    [SerializeField]
    private string r_Name;
    [SerializeField]
    private string r_Seed;
    [SerializeField]
    private int r_Lives;
    [SerializeField]
    private int r_DiffScale;
    [SerializeField]
    private int r_Cash;
    [SerializeField]
    private float r_Time;
    [SerializeField]
    private string r_TempSeed;
    [SerializeField]
    private bool slowed;
    /// <summary>
    /// Zero until R_SlowDown or R_RemoveSlow sets it; player_move reads it only while slowed is
    /// true.
    /// </summary>
    float slowRate;

    public bool alive;

    Manager GM;

    // Start is called before the first frame update
    void Start()
    {
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
        alive = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CreateRunner(string n, string s, int l, int d, int c, float t, string x)
    {
        r_Name = n;
        r_Seed = s;
        r_Lives = l;
        r_DiffScale = d;
        r_Cash = c;
        r_Time = t;
        r_TempSeed = x;
    }

    public string R_GetName()
    {
        return r_Name;
    }

    /// <summary>
    /// A non-null temporary seed takes precedence over the runner's seed, and the choice is
    /// recorded on GM.hasTempSeed. GM is found in Start, so Start must have run first.
    /// </summary>
    public string R_GetSeed()
    {
        if(r_TempSeed == null)
        {
            GM.hasTempSeed = false;
            return r_Seed;
        }
        else
        {
            GM.hasTempSeed = true;
            return r_TempSeed;
        }
    }

    public int R_GetLives()
    {
        return r_Lives;
    }

    public int R_GetDiff()
    {
        return r_DiffScale;
    }

    public string R_GetDiffString()
    {

        // Difficulties 3 to 6 match dropdown indices 0 to 3 in the solo setup; any other value
        // returns "Error".
        switch(r_DiffScale)
        {
            case 3:
                return "Slow";
            case 4:
                return "Medium";
            case 5:
                return "Fast";
            case 6:
                return "Rapid";
            default:
                return "Error";
        }

    }

    public int R_GetCash()
    {
        return r_Cash;
    }

    public float R_GetTime()
    {
        return r_Time;
    }

    public bool R_GetSlowed()
    {
        return slowed;
    }

    public float R_GetSlowRate()
    {
        return slowRate;
    }

    public void R_SlowDown(float rate)
    {
        slowed = true;
        slowRate = rate;
    }

    public void R_RemoveSlow()
    {
        slowed = false;
        slowRate = 1.0f;
    }

    public void R_LoseLife(int l)
    {
        // No lower bound, so lives can drop below zero.
        r_Lives -= l;
    }

    public void R_SetSeed(string s)
    {
        r_Seed = s;
    }

    public void R_SetTempSeed(string s)
    {
        r_TempSeed = s;
    }

    public void R_ClearTempSeed()
    {
        r_TempSeed = null;
    }

    /// <summary>
    /// Keeps run time within 15 to 60 seconds; e.g. 20 minus 10 gives 10, which is raised to 15. A
    /// negative t adds time, up to the 60 cap.
    /// </summary>
    public void R_LoseTime(float t)
    {
        r_Time -= t;
        if(r_Time < 15)
        {
            r_Time = 15;
        }
        else if(r_Time > 60)
        {
            r_Time = 60;
        }
    }

    public void R_LoseCash(int c)
    {
        // Cash has no lower bound here.
        r_Cash -= c;
    }

    public void R_EarnCash(int c)
    {
        r_Cash += c;
    }
}
