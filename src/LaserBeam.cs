using UnityEngine;

public class LaserBeam : MonoBehaviour
{
    [SerializeField] private GameObject laser; //The prefab for the projectile. Grabbed from Unity.
    /// <summary>
    /// Counted in frames, not seconds, so the first shot comes 60 frames after start.
    /// </summary>
    private float currentWaitTime = 60f;
    private float baseWaitTime; //How much time to wait since the end of the last shot.
    private bool firing = false; //Whether or not we're firing

    private int uptime = 60; //How many frames to stay firing for

    private float sizeMultiplier; //The height scale of the laser.

    // Start is called before the first frame update
    void Start()
    {
        firing = false;
        laser.SetActive(false);
        // The height scale is read only here, so it shows whatever IncreaseDifficulty set before
        // Start.
        laser.transform.localScale = new Vector3(10, sizeMultiplier, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (firing == false) //If we're not firing, wait from the base amount
        {
            // One tick per frame, so the wait length follows the frame rate.
            currentWaitTime -= 1;
            if (currentWaitTime <= 0)
            {
                firing = true; //Start firing for some time, then reset everything.
                uptime = 60;
                // firing is now true, so the block below also runs this frame and the first frame
                // uses two uptime ticks.
                FireLaser();
            }
        }
        if (firing == true) //If we're firing, well, continue firing!
        {
            FireLaser();
        }
    }

    void FireLaser() //Inputs: none
    {
        laser.SetActive(true); //Shoot the laser!
        uptime -= 1;
        // At zero the beam hides and the next wait starts from baseWaitTime.
        if (uptime <= 0)
        {
            laser.SetActive(false);
            firing = false;
            currentWaitTime = baseWaitTime;
        }
    }

    public void IncreaseDifficulty(int multiplier) //Increases the laser size and decreases the time between shots per multiplier.
    {
        // multiplier 3 gives 0.6. The result is held to 0.2..1.6, so 8 or more all give 1.6.
        sizeMultiplier = 0.2f * multiplier;

        if (sizeMultiplier > 1.6f) //Sets a cap. because screen size.
        {
            sizeMultiplier = 1.6f;
        }
        else if (sizeMultiplier <= 0) //0.2 is the minimum.
        {
            sizeMultiplier = 0.2f;
        }

        // multiplier 4 gives 100 frames and 24 gives 0. Only 25 or more go negative and become 30.
        baseWaitTime = (120) - (5 * multiplier);

        if (baseWaitTime < 0)
        {
            baseWaitTime = 30;
        }
    }

    public void DecreaseDifficulty() //Decreases the laser size and increases the time between shots.
    {
        // The floor here is 0.1, below IncreaseDifficulty's 0.2. The wait grows by 15 frames per
        // call with no cap.
        sizeMultiplier -= 0.2f;
        if (sizeMultiplier < 0.1f)
        {
            sizeMultiplier = 0.1f;
        }

        baseWaitTime += 15f;
    }
}
