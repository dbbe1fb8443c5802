using UnityEngine;

public class blade : MonoBehaviour
{
    [SerializeField]
    Vector3 direction;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rotates 10 degrees per frame, so the spin speed depends on the frame rate.
        transform.Rotate(direction, 10f);
    }
}
