/*
 * A buzzsaw trap that spins its own transform around the up axis by rotationSpeed degrees each
 * frame, carrying a blade set radius units from the centre. Each difficulty level adds 0.2 to the
 * speed, so level 8 gives 4.6. Level 9 overrides this to speed 5 and radius 4.
 */
using UnityEngine;

public class buzzsaw : ParentTrap
{
    private float rotationSpeed;
    private float radius;
    [SerializeField]
    private GameObject blade;
    private AudioSource sfx_saw;

    // Start is called before the first frame update
    void Start()
    {
        sfx_saw = gameObject.GetComponent<AudioSource>();
        rotationSpeed = 3;
        radius = 3.5f;
        IncreaseDifficulty(difficulty);
        // Runs after IncreaseDifficulty, so the level 9 radius is used when the blade is placed.
        blade.transform.localPosition = new Vector3(radius, -1.5f, 0);
        sfx_saw.Play();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up, rotationSpeed);
    }

    private void IncreaseDifficulty(int multiplier)
    {
        rotationSpeed += 0.2f * multiplier;
        if(difficulty == 9)
        {
            rotationSpeed = 5;
            radius = 4;
        }
    }
}
