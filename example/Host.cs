using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the host does besides building scenes: starts the game on the "menu" scene, runs frames,
/// and types, clicks, holds keys and sends contacts as a player would.
/// </summary>
public static class Host
{
    public static void Boot()
    {
        Engine.Reset();
        Engine.SceneLoaded = Scenes.Build;
        SceneManager.LoadScene("menu");
        Engine.Frame();
    }

    public static string Scene => SceneManager.GetActiveScene().name;
    public static T Find<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
    public static Manager GM => Find<Manager>("GAME_MANAGER");
    public static player_manager PM => Find<player_manager>("PLAYER_MANAGER");
    public static runner Runner => PM.GetCurrentRunner();

    /// <summary>Runs frames until the scene is loaded.</summary>
    public static void RunUntil(string scene, float seconds = 1f / 60)
    {
        for (int i = 0; Scene != scene; i++)
        {
            if (i == 20000) throw new TimeoutException("never reached " + scene + ", still in " + Scene);
            Engine.Frame(seconds);
        }
    }

    /// <summary>What a Text, TextMesh or InputField of that name shows.</summary>
    public static string Text(string name)
    {
        GameObject go = GameObject.Find(name);
        return go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text ?? go.GetComponent<InputField>().text;
    }

    public static void Type(string field, string text) => Find<InputField>(field).text = text;

    public static void Press(KeyCode key)
    {
        Engine.HoldKey(key, true);
        Engine.Frame();
        Engine.HoldKey(key, false);
    }

    /// <summary>The player touches the named object: the physics engine's trigger contact.</summary>
    public static void Touch(string name) =>
        GameObject.Find("PLAYER").SendMessage("OnTriggerEnter", GameObject.Find(name).GetComponent<Collider>());

    /// <summary>From the menu through the solo setup screen to the solo pregame.</summary>
    public static void SoloSetup(string name, string seed, int difficultyChoice)
    {
        GM.ChangeScenes("solo_add_runner");
        Engine.Frames(61); // the screen fades in for a second before a player clicks
        var setup = Find<solo_add_runner>("SOLO_SETUP");
        Type("name_text", name);
        setup.TurnOnCustomMode();
        Type("seed_text", seed);
        Find<Dropdown>("diff_drop").value = difficultyChoice;
        Engine.Frame();
        setup.MakeTheRunner("solo_pregame");
        RunUntil("solo_pregame");
    }

    /// <summary>From the menu through the match setup screen to the first pregame.</summary>
    public static void MatchSetup(params (string name, int difficultyChoice)[] runners)
    {
        GM.ChangeScenes("add_runner");
        Engine.Frames(61);
        var setup = Find<add_runner>("SETUP");
        foreach (var r in runners)
        {
            Type("name_text", r.name);
            Find<Dropdown>("diff_drop").value = r.difficultyChoice;
            setup.MakeTheRunner();
        }
        setup.LoadScene("pregame");
        RunUntil("pregame");
    }

    /// <summary>Leaves a pregame for the tunnel and runs its first frame, which builds the traps.</summary>
    public static void EnterTunnel(bool vr = false)
    {
        Engine.Frames(61);
        if (GM.soloMode) Find<solo_pregame>("SOLO_PREGAME").LoadTheTunnel(vr);
        else Find<pre_game_text>("PREGAME").LoadTheTunnel();
        RunUntil(vr ? "TunnelVR" : "the_tunnel");
    }

    /// <summary>Waits in the tunnel until its time runs out.</summary>
    public static void TimeOut() => RunUntil("post_fail", 0.05f);

    /// <summary>Space on a result screen, on to the next pregame or the end.</summary>
    public static void Leave() => Press(KeyCode.Space);
}
