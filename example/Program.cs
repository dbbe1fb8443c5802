using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part for one solo run and one match, and prints what each screen
/// shows. Every figure is computed by the scripts of src/.
/// </summary>
public static class Program
{
    /// <summary>
    /// Prints one line per screen: the label in brackets, then the Host.Text result for each name
    /// in the given order, joined by " | ". With no names, the line holds only the label.
    /// </summary>
    static void Show(string screen, params string[] names) =>
        Console.WriteLine($"[{screen}] " + string.Join(" | ", names.Select(Host.Text)));

    static void Traps()
    {
        // FindObjectsOfType walks only the scene roots, so trap prefabs kept out of the scene are
        // not listed, only their placed copies.
        foreach (ParentTrap t in UnityEngine.Object.FindObjectsOfType<ParentTrap>())
            Console.WriteLine($"  trap {t.GetType().Name} at z = {t.transform.position.z}, difficulty {t.difficulty}");
    }

    public static void Main()
    {
        Host.Boot();
        UnityEngine.Random.InitState(2019); // the same run every time
        Console.WriteLine("[menu] title music playing: " + Host.Find<AudioSource>("MUSIC_MANAGER").isPlaying);
        // Solo has to come first: it finishes at the menu, and Match starts from there.
        Solo();
        Match();
    }

    static void Solo()
    {
        Console.WriteLine("== Solo run: Ada, custom seed 03-15s4b2p5, difficulty 3");
        Host.SoloSetup("Ada", "03-15s4b2p5", 0);
        Show("solo pregame", "nameText", "livesText", "timeText", "tunnelsText", "cashText");

        Host.EnterTunnel();
        Console.WriteLine("[the_tunnel] seed " + Host.Text("pauseSeed"));
        // One frame lets the freshly loaded tunnel scripts run Awake and Start before the traps
        // are listed.
        Engine.Frame();
        Traps();
        // 90 frames at the default 1/60 s step make the 1.5 seconds named in the printout.
        Engine.Frames(90);
        Console.WriteLine($"  after 1.5 s: spikes x = {GameObject.Find("spikes").transform.localPosition.x:0.00}, " +
            $"bombs in the air = {UnityEngine.Object.FindObjectsOfType<explode>().Length}, " +
            $"pendulum z angle = {GameObject.Find("pendulum trap").transform.eulerAngles.z:0}");
        // Holding the Vertical axis at 1 for 60 frames gives one second of input. It is set back
        // to 0 before the screen is read, so later frames get no input.
        Engine.SetAxis("Vertical", 1);
        Engine.Frames(60);
        Engine.SetAxis("Vertical", 0);
        Show("the_tunnel walked 1 s: strikes, time, progress", "strikes", "time", "progress");
        Host.Touch("spikes");
        // The frame after the touch lets the reaction show in the strikes text and the player's
        // position.
        Engine.Frame();
        Console.WriteLine($"  hit by the spikes: strikes {Host.Text("strikes")}, back at z = {GameObject.Find("PLAYER").transform.position.z}");
        Host.Touch("GOAL");
        Host.RunUntil("post_complete");
        Show("post_complete: time, time cash, multiplier, multiplied cash, total, seed, lives",
            "timeText", "timeCashText", "multText", "multCashText", "totalCashText", "seedText", "livesText");

        Host.Leave();
        Host.RunUntil("solo_pregame");
        Console.WriteLine("[solo pregame] harder seed " + Host.Runner.R_GetSeed());
        Show("solo pregame", "nameText", "livesText", "timeText", "tunnelsText", "cashText");

        Host.EnterTunnel(vr: true);
        Engine.Frame();
        Console.WriteLine("[TunnelVR] seed " + Host.Text("pauseSeed"));
        Traps();
        // Each pass lets time run out and leaves the result screen. The loop ends only when that
        // leads to solo_victory; otherwise it shows the pregame and enters the tunnel again. How
        // many passes it takes depends on the game scripts.
        while (true)
        {
            Host.TimeOut();
            Show("post_fail: progress, progress cash, total, lives", "progressText", "progressCashText", "totalCashText", "livesText");
            Host.Leave();
            Engine.Frame();
            if (Host.Scene == "solo_victory") break;
            Show("solo pregame", "nameText", "livesText", "timeText", "tunnelsText", "cashText");
            Host.EnterTunnel();
        }
        Show("solo_victory", "name_text", "tunnel_text", "finalSeedInp");
        Host.Find<end_game>("END").EndGame();
        Host.RunUntil("menu");
        Console.WriteLine("[menu] back at the menu");
    }

    static void Match()
    {
        Console.WriteLine("== Match: Ada (Slow), Bo (Fast), Cy (Medium)");
        Host.GM.ChangeScenes("add_runner");
        Engine.Frames(61);
        var setup = Host.Find<add_runner>("SETUP");
        // Three runners with dropdown values 0, 2 and 1. The third, Dee, is there only to be
        // removed below.
        foreach (var (name, choice) in new[] { ("Ada", 0), ("Bo", 2), ("Dee", 1) })
        {
            Host.Type("name_text", name);
            Host.Find<Dropdown>("diff_drop").value = choice;
            setup.MakeTheRunner();
            Engine.Frame();
        }
        Show("add_runner", "runner1", "runner2", "runner3", "runner4");
        setup.RemoveLastRunner();
        Show("add_runner after removing the last", "runner1", "runner2", "runner3", "runner4");
        Console.WriteLine("  go button shown with two runners: " + GameObject.Find("go_button").activeSelf);
        // Cy takes Dee's place with dropdown value 1, the same one Dee had.
        Host.Type("name_text", "Cy");
        Host.Find<Dropdown>("diff_drop").value = 1;
        setup.MakeTheRunner();
        Engine.Frame();
        Show("add_runner", "runner1", "runner2", "runner3", "runner4");
        foreach (runner r in Host.PM.runnerList)
            Console.WriteLine($"  {r.R_GetName()}: {r.R_GetDiffString()}, seed {r.R_GetSeed()}");
        setup.LoadScene("pregame");
        Host.RunUntil("pregame");

        // The loop runs while the pregame keeps coming back. turn counts from 0, so the market
        // visit comes on the fourth pregame shown.
        for (int turn = 0; Host.Scene == "pregame"; turn++)
        {
            Show("pregame", "nameText", "livesText", "timeText");
            if (Host.Find<Text>("rulesInstructions").enabled) Console.WriteLine("  the rules are shown on the first round");
            if (turn == 3) UseMarketAndItem();
            Host.EnterTunnel();
            // Only Ada reaches the goal; every other runner lets time run out.
            if (Host.Runner.R_GetName() == "Ada")
            {
                Engine.Frames(30);
                Host.Touch("GOAL");
                Host.RunUntil("post_complete");
                Show("post_complete: total cash", "totalCashText");
            }
            else
            {
                Host.TimeOut();
                Show("post_fail: lives", "livesText");
            }
            Host.Leave();
            Engine.Frame();
        }
        Show("victory", "name_text");
        Host.Find<end_game>("END").EndGame();
        Host.RunUntil("menu");
        Console.WriteLine("[menu] back at the menu");
    }

    /// <summary>
    /// Buys item 0, then tries item 3, and back at the pregame calls UseItem(1) after
    /// SelectTarget(0). runnerList[1]'s seed is read before and after so the printout shows any
    /// change.
    /// </summary>
    static void UseMarketAndItem()
    {
        Host.Find<pre_game_text>("PREGAME").LoadMarket();
        Host.RunUntil("market");
        var market = Host.Find<market_text>("MARKET");
        Show("market", "buy0Label", "buy1Label", "buy2Label", "buy3Label", "buy4Label", "buy5Label", "playerMoney");
        market.ShowItemDesctiption(0);
        Show("market: codeRed", "itemText", "costText", "stockText");
        market.PurchaseItem(0);
        Show("market: bought codeRed", "playerMoney", "stockText");
        market.PurchaseItem(3);
        Show("market: meltdown refused", "playerMoney");
        market.GoBack();
        Host.RunUntil("pregame");
        Show("pregame: items", "item0Label");
        var pregame = Host.Find<pre_game_text>("PREGAME");
        string before = Host.PM.runnerList[1].R_GetSeed();
        pregame.SelectTarget(0);
        pregame.UseItem(1);
        Console.WriteLine($"  codeRed on Bo: seed {before} -> {Host.PM.runnerList[1].R_GetSeed()}");
    }
}
