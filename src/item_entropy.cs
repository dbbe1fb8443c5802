using UnityEngine;

public class item_entropy : item
{
    Manager GM;
    player_manager PM;

    // Start is called before the first frame update
    void Start()
    {
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void UseItem(int targetID)
    {
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
        // The target gets a fresh random seed. targetID indexes runnerList and must be 0..Count-1.
        PM.SetTempSeed(targetID, GM.MakeRandomSeed());
        // The tunnel seed is refreshed from the current runner, whoever the target was.
        GM.SetTunnelSeed(PM.GetCurrentRunner().R_GetSeed());
    }
}
