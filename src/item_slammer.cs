using UnityEngine;

public class item_slammer : item {

    player_manager PM;

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}

    public override void UseItem(int targetID)
    {
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
        // Passes a factor of 0.5; what the runner does with it lives in runner.
        PM.runnerList[targetID].R_SlowDown(0.5f);
    }
}
