using UnityEngine;

public class item_iloveyou : item
{
    player_manager PM;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void UseItem(int targetID)
    {
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
        // Takes 9 from the target's time. targetID indexes runnerList.
        PM.runnerList[targetID].R_LoseTime(9f);
    }
}
