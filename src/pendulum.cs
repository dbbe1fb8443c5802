/*
 * A pendulum trap that swings by rotating around its local Z axis at pendulumSpeed degrees per
 * second. While swingLeft is true it turns back until the Z euler angle is 90 or less, then it
 * turns forward until the angle passes 270. Each reversal re-arms canPlaySound. The sound plays
 * once per swing, as it passes 200 going down or 160 going up. Each difficulty level adds 25 to
 * the speed, giving 325 at level 9.
 */
using UnityEngine;

public class pendulum : ParentTrap
{
    private float pendulumSpeed;
    private float currentWaitTime, baseWaitTime;
    private bool movement;
    private float zPlace;
    private bool swingLeft, canPlaySound;
    private AudioSource pendulum_sound;
    // Start is called before the first frame update
    void Start()
    {
        pendulum_sound = GetComponent<AudioSource>();
        pendulumSpeed = 100f;
        IncreaseDifficulty(difficulty);
        zPlace = gameObject.transform.localPosition.z;
        movement = false;
        // Moves the pendulum to local height 11 on the centre line, keeping the z position it was
        // placed at.
        gameObject.transform.localPosition = new Vector3(0, 11, zPlace);
        swingLeft = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(swingLeft)
        {
            gameObject.transform.Rotate(Vector3.back, Time.deltaTime * pendulumSpeed, Space.Self);
            if (transform.eulerAngles.z <= 90)
            {
                swingLeft = false;
                canPlaySound = true;
            }
        }
        else if(!swingLeft)
        {
            gameObject.transform.Rotate(Vector3.forward, Time.deltaTime * pendulumSpeed, Space.Self);
            if(transform.eulerAngles.z > 270)
            {
                swingLeft = true;
                canPlaySound = true;
            }
        }

        // && binds tighter than ||, so this reads as two complete cases, one for each swing
        // direction. canPlaySound starts false, so the first swing after Start makes no sound.
        if(transform.eulerAngles.z < 200 && canPlaySound && swingLeft || transform.eulerAngles.z > 160 && canPlaySound && !swingLeft)
        {
            pendulum_sound.Play();
            canPlaySound = false;
        }
    }

    private void IncreaseDifficulty(int multiplier)
    {
        pendulumSpeed += 25 * multiplier;
        baseWaitTime -= 0.09f * multiplier;
        if (multiplier == 9)
        {
            baseWaitTime = 0;
        }
        if (baseWaitTime < 0)
        {
            baseWaitTime = 0.25f;
        }

    }
}
