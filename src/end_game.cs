/*
 * Shows the results screen. It frees the cursor and shows the name of a runner marked alive. In
 * solo mode it also reports the tunnels survived and puts the current runner's seed into an input
 * field.
 */
using UnityEngine;
using UnityEngine.UI;

public class end_game : MonoBehaviour
{
    Manager GM;
    player_manager PM;
    Item_Manager IM;

    [SerializeField] Text name_text; //One item
    [SerializeField] Text tunnel_text; //One item
    [SerializeField] Text congrats_text; //One item
    [SerializeField] InputField finalSeedInp;

    // Start is called before the first frame update
    void Start()
    {
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
        IM = GameObject.Find("ITEM_MANAGER").GetComponent<Item_Manager>();

        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        // The loop does not stop at the first match, so if several runners are alive the last one
        // in the list is shown. If none is alive, the label keeps its scene text.
        foreach (runner r in PM.runnerList)
        {
            if (r.alive == true)
            {
                name_text.text = r.R_GetName();
            }
        }

        if(GM.soloMode == true)
        {
            //Grab number of tunnels complete
            switch (GM.soloTunnelsComplete)
            {
                // Zero hides the congratulations and one uses singular wording. Larger counts
                // build the sentence from the number, so 3 gives "You survived 3 tunnels".
                case 0:
                    tunnel_text.text = "You did not survive any tunnels";
                    congrats_text.enabled = false;
                    break;
                case 1:
                    tunnel_text.text = "You survived 1 tunnel";
                    congrats_text.enabled = true;
                    break;
                default:
                    tunnel_text.text = ("You survived " + GM.soloTunnelsComplete + " tunnels");
                    congrats_text.enabled = true;
                    break;
            }
            finalSeedInp.text = PM.GetCurrentRunner().R_GetSeed();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void EndGame()
    {
        GM.ReturnToMenu(); //No more runners.
    }
}
