/*
 * Fills the 3D result board in post_complete or post_fail. It first has the game manager compute
 * the payout, then shows the time or progress, the difficulty multiplier, the cash figures and the
 * seed. It also shows the current runner's remaining lives in words.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class showTime : MonoBehaviour
{
    [SerializeField]
    private TextMesh timeText;
    [SerializeField]
    private TextMesh seedText;
    [SerializeField]
    private TextMesh livesText;
    [SerializeField]
    private TextMesh livesSubText;

    [SerializeField]
    private TextMesh timeCashText;
    [SerializeField]
    private TextMesh multText;
    [SerializeField]
    private TextMesh multCashText;
    [SerializeField]
    private TextMesh totalCashText;
    [SerializeField]
    private TextMesh progressText;
    [SerializeField]
    private TextMesh progressCashText;

    Manager GM;
    player_manager PM;
    // Start is called before the first frame update
    void Start()
    {
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
        if(SceneManager.GetActiveScene().name == "post_complete")
        {
            // CalculateCash runs first, so multipliedByDiff and totalCashEarned hold this run's
            // figures before they are displayed.
            GM.CalculateCash(true);
            double n = System.Math.Round(GM.GetTime(), 2);
            timeText.text = n.ToString();
            // Time cash is 60 minus the whole seconds, e.g. 23.47 s shows $37.
            timeCashText.text = "$" + ((int)(60 - System.Math.Floor(n))).ToString();
            // Difficulty is shown as a decimal by prefixing "0.", e.g. 5 shows 0.5.
            multText.text = "0." + PM.GetCurrentRunner().R_GetDiff().ToString();
            multCashText.text = "$" + GM.multipliedByDiff.ToString();
            totalCashText.text = "$" + GM.totalCashEarned.ToString();

        }
        else if(SceneManager.GetActiveScene().name == "post_fail")
        {
            GM.CalculateCash(false);
            float p = GM.GetProgress();
            progressText.text = p.ToString() + "%";
            // Progress doubles as its cash value, e.g. 42 shows 42% and $42.
            progressCashText.text = "$" + p.ToString();
            multText.text = "0." + PM.GetCurrentRunner().R_GetDiff().ToString();
            multCashText.text = "$" + GM.multipliedByDiff.ToString();
            totalCashText.text = "$" + GM.totalCashEarned.ToString();
        }

        seedText.text = GM.GetTunnelSeed();



        if(PM.GetCurrentRunner().R_GetLives() > 0)
        {
            // Words cover 0 to 3; other counts get the default text.
            livesText.text = GetWordForm(PM.GetCurrentRunner().R_GetLives());
            // The singular form is used only for exactly one life.
            if(PM.GetCurrentRunner().R_GetLives() > 1)
            {
                livesSubText.text = "LIVES REMAINING";
            }
            else
            {
                livesSubText.text = "LIFE REMAINING";
            }
        }
        else
        {
            livesText.text = "ELIMINATED";
            livesSubText.text = "";
        }
        

    }

    // Update is called once per frame
    void Update()
    {
    }

    private string ConvertTime(float t)
    {
        // Divides by 60 and rounds to two decimal places.
        return System.Math.Round((t / 60), 2).ToString() + " seconds";
    }

    private string GetWordForm(int n)
    {
        switch(n)
        {
            case 0:
                return "ZERO";
            case 1:
                return "ONE";
            case 2:
                return "TWO";
            case 3:
                return "THREE";
            default:
                return "ERROR";
        }
    }

}
