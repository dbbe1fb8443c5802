using UnityEngine;

/// <summary>
/// Base class for traps; the builder sets difficulty before the subclass Start reads it.
/// </summary>
public abstract class ParentTrap : MonoBehaviour
{
    public int difficulty;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetDifficulty(int d)
    {
        difficulty = d;
    }
}
