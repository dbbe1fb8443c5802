/*
 * Meltdown item: on use, gives the target runner a temporary seed with the same trap letters,
 * count and spacing but every trap difficulty set to 9.
 */
using UnityEngine;

public class item_meltdown : item {
    
    Manager GM;
    player_manager PM;

    // Use this for initialization
    void Start () {
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
	}

    // Update is called once per frame
    void Update () {
		
	}

    public override void UseItem(int targetID)
    {
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();

        PM.SetTempSeed(targetID, GM.MaxDifficulties(PM.runnerList[targetID].R_GetSeed()));

        // Copies the current runner's seed back into the manager so its active seed stays in step.
        GM.SetTunnelSeed(PM.GetCurrentRunner().R_GetSeed());
    }
}
