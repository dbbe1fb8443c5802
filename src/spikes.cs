/*
 * A spike trap that moves a block back and forth across the track. After currentWaitTime (0.17 s
 * at first), it plays the sound and drives the block's Rigidbody right at spikeSpeed until local x
 * reaches 4. It then snaps the block to 3.8, stops it, waits baseWaitTime and flips direction. The
 * next shot runs left to -4 and rests at -3.8.
 */
using UnityEngine;

public class spikes : ParentTrap
{
    private float spikeSpeed;
    private float currentWaitTime, baseWaitTime;
    private bool firing, fireRight;
    private float zPlace;
    private AudioSource spike_sound;
    [SerializeField]
    private GameObject theSpikes;
    const float moveTo = 4, moveRight = 3.8f;
    // Start is called before the first frame update
    void Start()
    {
        spikeSpeed = 15;
        baseWaitTime = 1;
        zPlace = theSpikes.transform.localPosition.z;
        currentWaitTime = 0.17f;
        IncreaseDifficulty(difficulty);
        firing = false;
        fireRight = true;
        // The first shot starts from x 1 at height 0.3; every later shot starts from the ±3.8,
        // height 0 resting spot.
        theSpikes.transform.localPosition = new Vector3(1, 0.3f, zPlace);
        spike_sound = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!firing)
        {
            currentWaitTime -= Time.deltaTime;
            if(currentWaitTime <= 0)
            {

                firing = true;
                spike_sound.Play();
                // Called in the same frame that firing starts, so the block begins moving without
                // a one-frame gap.
                ShootSpikes();
            }
        }
        else if (firing)
        {
            // Velocity is reassigned every frame while firing, and the bound is checked each time.
            ShootSpikes();
        }
    }

    private void ShootSpikes()
    {
        if(fireRight)
        {
            theSpikes.GetComponent<Rigidbody>().velocity = Vector3.right * spikeSpeed;
            if (theSpikes.transform.localPosition.x >= moveTo)
            {
                theSpikes.GetComponent<Rigidbody>().velocity = Vector3.zero;
                // Snapping to 3.8, just inside the 4 limit, leaves the block where the next
                // leftward run must cover the full distance to -4.
                theSpikes.transform.localPosition = new Vector3(moveRight, 0, zPlace);
                firing = false;
                currentWaitTime = baseWaitTime;
                fireRight = !fireRight;
            }
        }
        else if(!fireRight)
        {
            theSpikes.GetComponent<Rigidbody>().velocity = Vector3.left * spikeSpeed;
            if (theSpikes.transform.localPosition.x <= -moveTo)
            {
                theSpikes.GetComponent<Rigidbody>().velocity = Vector3.zero;
                theSpikes.transform.localPosition = new Vector3(-moveRight, 0, zPlace);
                firing = false;
                currentWaitTime = baseWaitTime;
                fireRight = !fireRight;
            }
        }
    }

    private void IncreaseDifficulty(int multiplier)
    {
        // Worked example at difficulty 5: the speed is 30 and the wait is 1 - 0.45 = 0.55. Level 9
        // gives speed 42 and no wait. The wait only goes negative at a multiplier of 12 or more,
        // and is then set to 0.25.
        spikeSpeed += 3 * multiplier;
        baseWaitTime -= 0.09f * multiplier;
        if(multiplier == 9)
        {
            baseWaitTime = 0;
        }
        if(baseWaitTime < 0)
        {
            baseWaitTime = 0.25f;
        }
    }
}
