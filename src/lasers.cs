/*
 * A laser trap that loops through waiting, charging and firing. After currentWaitTime runs out,
 * the charge sound plays (below difficulty 9) and firing starts. Fire shows the small beam during
 * the fire delay, then swaps to the big beam and the fire sound for the uptime. Refresh then turns
 * everything off and reloads the timers. Refresh runs before IncreaseDifficulty in Start, so the
 * first cycle uses the base 1 s wait, 0.75 s delay and 1 s uptime. Difficulty takes effect from
 * the second cycle onward.
 */
using UnityEngine;

public class lasers : ParentTrap
{
    [SerializeField]
    private GameObject laserBeamBig, laserBeamSmall;
    private bool firing;
    private float currentWaitTime, baseWaitTime;
    private float fireDelayCurrent, fireDelayBase;
    private float uptimeCurrent, uptimeBase;
    [SerializeField]
    private AudioSource sfxCharge, sfxFire;

    // Start is called before the first frame update
    void Start()
    {
        uptimeBase = 1f;
        baseWaitTime = 1f;
        currentWaitTime = 1f;
        fireDelayBase = 0.75f;
        Refresh();
        IncreaseDifficulty(difficulty);
    }

    // Update is called once per frame
    void Update()
    {
        if (!firing)
        {
            currentWaitTime -= Time.deltaTime;
            if(currentWaitTime <= 0)
            {
                if (difficulty < 9)
                {
                    sfxCharge.Play();
                }
                firing = true;
            }
        }
        else
        {
            Fire();
        }
    }

    private void Fire()
    {
        if (difficulty != 9)
        {
            laserBeamSmall.SetActive(true);
        }
        // Both this delay and the uptime count down only while firing.
        fireDelayCurrent -= Time.deltaTime;
        if (fireDelayCurrent <= 0)
        {
            laserBeamSmall.SetActive(false);
            sfxCharge.Stop();
            // Without this guard, the fire sound would restart every frame of the big-beam phase;
            // with it, the sound starts only when it is not already playing.
            if (!sfxFire.isPlaying)
            {
                sfxFire.Play();
            }
            laserBeamBig.SetActive(true);
            uptimeCurrent -= Time.deltaTime;
            if (uptimeCurrent <= 0)
            {
                firing = false;
                Refresh();
            }
        }
        
    }

    // Turns off the elements of the laser, "resetting" it.
    private void Refresh()
    {
        // Stop SFX
        sfxFire.Stop();
        sfxCharge.Stop();
        // Stop Visual Elements
        laserBeamBig.SetActive(false);
        laserBeamSmall.SetActive(false);
        // Reset Variables
        currentWaitTime = baseWaitTime;
        uptimeCurrent = uptimeBase;
        fireDelayCurrent = fireDelayBase;
    }

    private void IncreaseDifficulty(int multiplier)
    {
        // At difficulty 9, the wait is 1 - 0.72 = 0.28, the delay is 0.75 - 0.603 = 0.147 and the
        // uptime is 1.27. The delay only drops below zero at a multiplier of 12 or more, and then
        // the wait is set to 0.4.
        baseWaitTime -= 0.08f * multiplier;
        fireDelayBase -= 0.067f * multiplier;
        if(fireDelayBase < 0)
        {
            baseWaitTime = 0.4f;
        }
        uptimeBase += 0.03f * multiplier;
        
    }
}
