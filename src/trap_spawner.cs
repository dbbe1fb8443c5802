using UnityEngine;

public class trap_spawner : MonoBehaviour
{
    Manager gm;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
