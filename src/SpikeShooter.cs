using UnityEngine;

public class SpikeShooter : MonoBehaviour
{
    /// <summary>
    /// Stays 0 until IncreaseDifficulty runs, and at 0 the spikes do not move.
    /// </summary>
    private float spikeSpeed; //How fast the projectile moves. Can be any speed.

    private float currentWaitTime; //How much time until the spikes can fire.
    private float baseWaitTime; //How much time to wait since the end of the last shot.

    private bool firing = false; //Whether or not we're currently firing, or if we need to wait.
    private bool fireRight = true; //True if firing right, false if firing left.

    Vector2 spikeVelocity;

    [SerializeField] private GameObject spikes; //The spikes in the tunnel.

    // Start is called before the first frame update
    void Start()
    {
        spikeVelocity = spikes.GetComponent<Rigidbody2D>().velocity;
        // Zero makes the first Update start a pass at once.
        currentWaitTime = 0f;
        firing = false;
        fireRight = true;
        // Starts at a random point between the two end stops, and the first pass moves right.
        spikes.transform.localPosition = new Vector2(Random.Range(-8.4f, -0.6f), 0);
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
                firing = true; //Start firing forward at a speed determined by difficulty, then stop firing once we reach the end. Can take as many frames as necessary.
                ShootSpikes();
                return;
            }
        }
        else if (firing == true)
        {
            ShootSpikes();
        }
    }

    void ShootSpikes()
    {
        if (fireRight == true) //Firing right.
        {
            // Velocity is set again every frame of the pass.
            spikes.GetComponent<Rigidbody2D>().velocity = Vector2.right * spikeSpeed;
            // The stop line -0.5 lies beyond the reset point -0.6, so the snapped position cannot
            // trip the check again.
            if (spikes.transform.localPosition.x >= -0.5)
            {
                spikes.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                spikes.transform.localPosition = new Vector2(-0.6f, 0f);
                firing = false;
                currentWaitTime = baseWaitTime;
                // Each finished pass flips direction, so the spikes sweep back and forth.
                fireRight = !fireRight;
                return;
            }
        }
        else if (fireRight == false) //Firing left.
        {
            spikes.GetComponent<Rigidbody2D>().velocity = Vector2.left * spikeSpeed;
            // The stop line -8.5 lies beyond the reset point -8.4, for the same reason as the
            // right edge.
            if (spikes.transform.localPosition.x <= -8.5)
            {
                spikes.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                spikes.transform.localPosition = new Vector2(-8.4f, 0f);
                firing = false;
                currentWaitTime = baseWaitTime;
                fireRight = !fireRight;
                return;
            }
        }
    }

    public void IncreaseDifficulty(int multiplier) //Increases firing speed and decreases the wait until the next shot is fired.
    {
        // multiplier 3 gives speed 6. Zero or a negative multiplier falls back to 2.
        spikeSpeed = 2 * multiplier;

        if (spikeSpeed <= 0) //2 is the minimum.
        {
            spikeSpeed = 2;
        }

        // multiplier 3 gives 75 frames. Any multiplier of 8 or more gives 0, so a new pass starts
        // the frame after the last ends.
        baseWaitTime = (120) - (15 * multiplier);

        if (baseWaitTime < 0)
        {
            baseWaitTime = 0;
        }
    }


    public void DecreaseDifficulty()
    {
        // Speed floors at 1, below IncreaseDifficulty's 2. The wait grows by 15 frames per call
        // with no cap.
        spikeSpeed -= 1;
        if (spikeSpeed < 1)
        {
            spikeSpeed = 1;
        }

        baseWaitTime += 15f;
    }


}
