using UnityEngine;

/// <summary>
/// Bomb that counts down its fuse, then grows into a lethal sphere and destroys itself.
/// </summary>
public class explode : MonoBehaviour
{
    private float fuseTime, radius;
    private bool primed, detonate;
    [SerializeField]
    private GameObject secondaryModel;
    [SerializeField]
    private Material explosion_color;
    [SerializeField]
    private Light explosion_flash;
    [SerializeField]
    private AudioClip sfx_boom;
    private bool startExplosion;
    // Start is called before the first frame update
    void Start()
    {
        explosion_flash.enabled = false;
    }

    // Update is called once per frame
    // used to countdown fuse, change color, play audio, activate appropriate chains at the right times
    void Update()
    {
        // Nothing happens until MakeBomb primes it.
        if (primed && !detonate)
        {
            fuseTime -= Time.deltaTime;
            if(fuseTime <= 0)
            {
                detonate = true;
                AudioSource.PlayClipAtPoint(sfx_boom, this.transform.position);
                secondaryModel.SetActive(false);

            }
        }
        else if (detonate)
        {
            Boom();
        }
    }

    // activation after launch by parent class
    public void MakeBomb(float fuse, float rad)
    {
        fuseTime = fuse;
        radius = rad;
        primed = true;
    }

    private void Boom()
    {
        if (!startExplosion)
        {
            startExplosion = true;
            // The first Boom frame turns the bomb into a lethal, gravity-free trigger; later
            // frames grow it.
            gameObject.tag = "lethal";
            gameObject.GetComponent<Rigidbody>().useGravity = false;
            gameObject.GetComponent<SphereCollider>().isTrigger = true;
            gameObject.GetComponent<Renderer>().material = explosion_color;
        }
        else
        {
            explosion_flash.enabled = true;
            gameObject.transform.localScale += new Vector3(0.4f, 0.4f, 0.4f);
        }
        // Scale grows by 0.4 per frame until it reaches radius. A radius of 3 from scale 1 takes
        // about 5 frames.
        if (gameObject.transform.localScale.x >= radius)
        {
            Destroy(gameObject);
        }
    }
}
