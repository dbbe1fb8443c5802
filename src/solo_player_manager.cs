/*
 * Keeps a solo runner across scene loads: NewRunner attaches a runner component to this persistent
 * object, GetCurrentRunner returns the latest one, and KillRunner ends the solo game.
 */
using UnityEngine;

public class solo_player_manager : MonoBehaviour
{
    Manager GM;
    runner soloRunner;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void NewRunner(string name, string seed, int difficulty)
    {
        int createLives = 3;
        runner r = gameObject.AddComponent<runner>();
        // A new solo runner starts with 3 lives, no cash, 60 s and no temporary seed.
        r.CreateRunner(name, seed, createLives, difficulty, 0, 60f, null);
        soloRunner = r;
    }

    public runner GetCurrentRunner()
    {
        return soloRunner;
    }

    public void KillRunner()
    {
        GM.gameOver = true;
        GM.ChangeScenes("solo_victory");
    }

    public void ClearAll()
    {
        // Destroying the object also removes every runner component attached to it.
        Destroy(gameObject);
    }
}
