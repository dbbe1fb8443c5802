using UnityEngine;

public class BuildTunnel : MonoBehaviour
{
    Manager gm;
    player_manager PM;

    /// <summary>
    /// Order must match trapID values: spike 0, laser 1, buzzsaw 2, bomb 3, pendulum 4.
    /// </summary>
    [SerializeField] private GameObject[] trapPrefabs; //Trap prefabs, in the order of trapID

    private int distanceBetween; //Distance between each trap
    private int numberOfTraps;
    private const int MAX_DISTANCE = 50;
    private const int MIN_DISTANCE = -50;

    private int[] locations;
    private char[] trapIDs;
    private int[] trapDifficulties;

    private enum trapID
    {
        spike,
        laser,
        buzzsaw,
        bomb,
        pendulum,
        none = -1
    }

    /// <summary>
    /// An unknown letter gives none, and that trap is not built.
    /// </summary>
    static trapID GetID(char c) //Turn a seed character into a trap type
    {
        switch (c)
        {
            case 's':
                return trapID.spike;
            case 'l':
                return trapID.laser;
            case 'z':
                return trapID.buzzsaw;
            case 'b':
                return trapID.bomb;
            case 'p':
                return trapID.pendulum;
            default:
                return trapID.none;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
        ReadTheSeed();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ReadTheSeed()
    {
        // Layout: [0..1] trap count, [2] unread, [3..4] spacing, then a letter and a digit per
        // trap from index 5. Non-digits make int.Parse throw.
        string seed = gm.GetTunnelSeed();

        //First two digits are the number of traps
        int trapCount = int.Parse(seed.Substring(0, 2));
        // Zero or a negative count still builds one slot.
        if (trapCount <= 0)
        {
            numberOfTraps = 1;
        }
        else
        {
            numberOfTraps = trapCount;
        }

        locations = new int[numberOfTraps];
        trapIDs = new char[numberOfTraps];
        trapDifficulties = new int[numberOfTraps];

        //Next two digits are the distance between traps
        string distanceText = seed.Substring(3, 2);
        distanceBetween = int.Parse(distanceText);

        bool reachedEnd = false;
        // With spacing 10, locations run -40, -30, -20, and so on. Writing stops at the first one
        // above MAX_DISTANCE; the slots after it keep MIN_DISTANCE and are not built.
        locations[0] = -40;
        int lastLocation = -40;
        for (int i = 1; i < numberOfTraps; i++)
        {
            locations[i] = MIN_DISTANCE;
            int location = lastLocation + distanceBetween;
            lastLocation = location;
            if (location > MAX_DISTANCE && !reachedEnd)
            {
                reachedEnd = true;
            }
            else if (!reachedEnd)
            {
                locations[i] = location;
            }
        }

        //Each trap is a type letter followed by a difficulty digit
        for (int i = 0; i < numberOfTraps; i++)
        {
            // Trap i reads from 5 + 2i, so 3 traps need a seed of at least 11 chars, or indexing
            // throws.
            int position = 5 + i * 2;
            char id = seed[position];
            // A single digit, so difficulty is 0..9.
            int difficulty = int.Parse(seed[position + 1].ToString());
            trapIDs[i] = id;
            trapDifficulties[i] = difficulty;
        }

        BuildTheTunnel();
    }

    public void BuildTheTunnel()
    {
        for (int i = 0; i < numberOfTraps; i++)
        {
            if (locations[i] > MIN_DISTANCE)
            {
                trapID id = GetID(trapIDs[i]);
                if (id != trapID.none)
                {
                    // Placed at (0, 2, location) as a child of the tunnel. Each prefab must carry
                    // a ParentTrap.
                    GameObject trap = Instantiate(trapPrefabs[(int)id], new Vector3(0, 2, locations[i]), Quaternion.identity, gameObject.transform);
                    trap.GetComponent<ParentTrap>().SetDifficulty(trapDifficulties[i]);
                }
            }
        }

        // The time limit is set after the traps exist, from the runner whose turn it is.
        gm.SetTimeRemaining(PM.GetCurrentRunner().R_GetTime());
    }
}
