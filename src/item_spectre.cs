/*
 * Spectre item: on use, replaces the target runner's stored seed with one random escalation from
 * SpectreSeed, then resyncs the manager's tunnel seed.
 */
using UnityEngine;

public class item_spectre : item {

    Manager GM;
    player_manager PM;

    private void Start()
    {
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
    }

    private void Update()
    {

    }

    public override void UseItem(int targetID)
    {
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();

        string enemySeed = PM.runnerList[targetID].R_GetSeed();
        // This uses R_SetSeed, not a temporary seed, so the change stays on the runner.
        PM.runnerList[targetID].R_SetSeed(GM.SpectreSeed(enemySeed));

        GM.SetTunnelSeed(PM.GetCurrentRunner().R_GetSeed());
    }
}
