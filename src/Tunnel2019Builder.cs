using UnityEngine;

/// <summary>
/// Builds the tunnel from the seed string: places traps along z and sets each one's difficulty.
/// </summary>
public class Tunnel2019Builder : MonoBehaviour
{
    private Manager gm;
    private player_manager PM;
    [SerializeField]
    private GameObject[] trapPrefabs;
    private int distanceBetween, numberOfTraps;
    /// <summary>
    /// Trap z positions are capped at MAX_DISTANCE; a trap is only built when its slot is above
    /// MIN_DISTANCE.
    /// </summary>
    private const int MAX_DISTANCE = 50, MIN_DISTANCE = -50;
    private int[] locations;
    private char[] trapIDs;
    private int[] trapDifficulties;

    private enum trapID
    {
        spike = 0,
        laser = 1,
        buzzsaw = 2,
        bomb = 3,
        pendulum = 4,
        none = -1
    };

    /// <summary>
    /// Maps a seed character to an index into trapPrefabs; an unknown character gives none, and no
    /// trap is built for it.
    /// </summary>
    private static trapID GetID(char c)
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

    // "Parses" the seed. Obtains the number of traps the player will progress through, then the locations
    // , difficulties and names of each trap individually. With this data, calls the Build method.
    public void ReadTheSeed()
    {
        string seed = gm.GetTunnelSeed();

        // output variables from seed reading
        // locations is initialized here because with our current configuration, these arrays
        // will have the same size.
        numberOfTraps = int.Parse(seed[0].ToString() + seed[1].ToString());
        // A count of "00" is raised to 1 so the arrays and slot 0 always exist.
        if (numberOfTraps <= 0)
            numberOfTraps = 1;
        locations = new int[numberOfTraps];
        trapIDs = new char[numberOfTraps];
        trapDifficulties = new int[numberOfTraps];

        string distanceText = seed[3].ToString() + seed[4].ToString();
        distanceBetween = int.Parse(distanceText);

        bool reachedMaxTrap = false;

        locations[0] = 0;
        int nextLocation = 0;
        bool leftSide = true;
        // Positions alternate sign and grow on each positive step. With spacing 10 the sequence is
        // 0, 10, -10, 20, -20, ...
        for (int i = 1; i < numberOfTraps; i++)
        {
            int location;
            if (leftSide)
            {
                location = Mathf.Abs(nextLocation) + distanceBetween;
                leftSide = false;
            }
            else
            {
                location = nextLocation * -1;
                leftSide = true;
            }
            nextLocation = location;
            // The first position past MAX_DISTANCE is capped to it; the slots after it keep
            // MIN_DISTANCE and are not built.
            locations[i] = MIN_DISTANCE;
            if (location > MAX_DISTANCE && !reachedMaxTrap)
            {
                location = MAX_DISTANCE;
                locations[i] = location;
                reachedMaxTrap = true;
            }
            else if (!reachedMaxTrap)
            {
                locations[i] = location;
            }
        }

        // for all of the remaining traps...
        for (int i = 0; i < numberOfTraps; i++)
        {
            // Each trap uses two characters starting at index 5, so the seed needs at least 5 + 2
            // * count characters or the read goes out of range.
            int baseIndex = 5 + (i * 2);
            // obtain the name of the trap. Will need to be converted to an integer ID for end instantiation
            char trapName = seed[baseIndex];

            // obtain the difficulty
            int trapDifficulty = int.Parse(seed[baseIndex + 1].ToString());
            trapIDs[i] = trapName;
            trapDifficulties[i] = trapDifficulty;
        }
        BuildTheTunnel();
    }

    // creates the traps based on the data processed in the ReadTheSeed method.
    public void BuildTheTunnel()
    {
        for (int i = 0; i < numberOfTraps; i++)
        {
            // Slot 0 is at 0, which is greater than -50, so that slot is built whenever its letter
            // is known.
            if (locations[i] > MIN_DISTANCE)
            {
                trapID TID = GetID(trapIDs[i]);
                if (TID != trapID.none)
                {
                    GameObject go = Instantiate(trapPrefabs[(int)TID], new Vector3(0f, 2f, locations[i]), Quaternion.identity, gameObject.transform);
                    // The difficulty is set right after Instantiate, before the trap's Start runs,
                    // so Start sees it.
                    go.GetComponent<ParentTrap>().SetDifficulty(trapDifficulties[i]);
                }

            }
        }
        // The run timer starts from the runner's stored time, including any time bought before the
        // run.
        gm.SetTimeRemaining(PM.GetCurrentRunner().R_GetTime());

    }
}
