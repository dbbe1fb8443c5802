/*
 * A bomb trap that fires from two launchers in turn. Each Update picks a random target rotation
 * whenever angle is zero, then turns the active launcher toward it. Once the launcher is aimed,
 * the wait timer counts down, and at zero Launch spawns a primed bomb and pushes it toward the
 * other side. The angle then resets and control passes to the other launcher. Start fires once
 * from the right, so the first aimed shot comes from the left.
 */
using UnityEngine;

public class bombs : ParentTrap
{
    [SerializeField]
    private GameObject left_launcher, right_launcher, bomb, left_spawner, right_spawner;
    private float waitTimeCurrent, waitTimeBase;
    private Vector3 angle;
    private int whichLauncher; // 1 = left, 2 = right
    private int launchForce;
    private float bombFuseTime, bombExplosionRadius;
    private float maxYAngle, maxZAngle;
    private AudioSource sfx_firing;
    // Start is called before the first frame update
    void Start()
    {
        waitTimeBase = 2f;
        bombFuseTime = 2f;
        bombExplosionRadius = 3f;
        maxYAngle = 0f;
        maxZAngle = 0f;
        launchForce = 125;
        // This runs after the base values are set, so the difficulty offsets apply to them.
        // waitTimeCurrent is copied from waitTimeBase after this call, so the first wait already
        // reflects the difficulty.
        IncreaseDifficulty(difficulty);
        angle = Vector3.zero;
        whichLauncher = 1;
        waitTimeCurrent = waitTimeBase;
        sfx_firing = gameObject.GetComponent<AudioSource>();
        // immediately fire from the right on opener
        Launch(right_spawner, Vector3.left);
    }

    // Update is called once per frame
    void Update()
    {
        // choose random angle within the prescribed bounds
        if (angle == Vector3.zero)
        {
            // Float Random.Range includes both ends. At difficulty 0, frontaft falls in [0, 1] and
            // upandown in [90, 91]. Because upandown is at least 60, a picked angle is never zero,
            // so a zero angle reliably means a new one is needed.
            float frontaft = Random.Range(maxYAngle * -1, maxYAngle + 1);
            float upandown = Random.Range(90 - maxZAngle, 91 + maxZAngle);
            angle = new Vector3(0, frontaft, upandown);
        }
        

        switch (whichLauncher)
        {
            case 1:
                // Rotate returns false while it is still turning, so the wait countdown only runs
                // once the launcher is aimed.
                if (Rotate(angle, left_launcher))
                {
                    waitTimeCurrent -= Time.deltaTime;
                    if (waitTimeCurrent <= 0)
                    {
                        Launch(left_spawner, Vector3.right);
                        angle = Vector3.zero;
                        whichLauncher = 2;
                    }
                }
                break;
            case 2:
                if (Rotate(angle, right_launcher))
                {
                    waitTimeCurrent -= Time.deltaTime;
                    if (waitTimeCurrent <= 0)
                    {
                        Launch(right_spawner, Vector3.left);
                        angle = Vector3.zero;
                        whichLauncher = 1;
                    }
                }
                break;
        }
    }

    // Instantiate a bomb and slant it towards the midline. 
    private void Launch(GameObject launcher, Vector3 leftOrRight)
    {
        sfx_firing.Play();
        GameObject go = Instantiate(bomb, launcher.transform.position, launcher.transform.rotation);
        go.GetComponent<explode>().MakeBomb(bombFuseTime, bombExplosionRadius);
        // The force is applied in the bomb's local frame, which is copied from the spawner's
        // rotation. This makes right and left sideways relative to the launcher.
        go.GetComponent<Rigidbody>().AddRelativeForce(leftOrRight * launchForce);
        // Restarts the wait for the launcher that fires next.
        waitTimeCurrent = waitTimeBase;
    }

    // rotates the launcher towards the given angle; true once it is reached
    private bool Rotate(Vector3 newRot, GameObject launcher)
    {
        // Any rotation within 0.01 degrees of the target counts as reached.
        if (Quaternion.Angle(launcher.transform.rotation, Quaternion.Euler(newRot)) <= 0.01)
        {
            return true;
        }
        // The launcher turns at most 1 degree per frame, so aiming time depends on frame rate and
        // on how far the new target is from the old one.
        launcher.transform.rotation = Quaternion.RotateTowards(launcher.transform.rotation, Quaternion.Euler(newRot), 1f);
        return false;
    }

    private void IncreaseDifficulty(int multiplier)
    {

        // Worked example at difficulty 9: the wait is 2 - 1.8 = 0.2, the fuse is 2 - 1.17 = 0.83,
        // the radius is 7.5, maxZAngle is 29.7, maxYAngle is capped from 54 to 30, and the force
        // is 395. Only the fuse and the two angles have bounds.
        waitTimeBase -= 0.2f * multiplier;

        bombFuseTime -= 0.13f * multiplier;
        if (bombFuseTime < 0.75f)
        {
            bombFuseTime = 0.75f;
        }

        bombExplosionRadius += 0.5f * multiplier;

        maxZAngle += 3.3f * multiplier;
        if (maxZAngle > 30)
            maxZAngle = 30;

        maxYAngle += 6 * multiplier;
        if (maxYAngle > 30)
            maxYAngle = 30;

        launchForce += 30 * multiplier;
    }
}
