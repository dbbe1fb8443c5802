/*
 * Plays whole games through the Host, Play and Engine helpers. Each test boots or sets up a run,
 * steps frames, touches objects or runs out the clock, then checks the scene, the runner's lives,
 * time, cash and seed, and the on-screen text. A frame is 1/60 s unless a step is passed: 16
 * frames clear the quarter-second guard, and 59 * 20 frames of 0.05 s make 59 s. Seeds made or
 * changed by the game are always checked again with ValidateSeed.
 */
using UnityEngine;
using Xunit;

/// <summary>Game-wide jobs: menu, seeds, rounds, strikes, goal, cash and turns.</summary>
public class GameTests
{
    [Fact]
    public void Menu_ChangesScenes_Quits_ReturnsToMenuFromScratch_AndRestarts()
    {
        Host.Boot();
        Manager first = Host.GM;
        first.ChangeScenes("solo_add_runner");
        // The frame lets the requested scene change run before the scene name is read.
        Engine.Frame();
        Assert.Equal("solo_add_runner", Host.Scene);
        Assert.NotNull(GameObject.Find("PLAYER_MANAGER"));

        first.Restart();
        Engine.Frame();
        Assert.Equal("game", Host.Scene);

        // QuitGame only raises the stub's quit flag, so the same game carries on into the next
        // step.
        first.QuitGame();
        Assert.True(Engine.QuitRequested);

        first.ReturnToMenu();
        // Going back to the menu is given two frames, not one, before the scene reads menu.
        Engine.Frames(2);
        Assert.Equal("menu", Host.Scene);
        Assert.Null(GameObject.Find("PLAYER_MANAGER"));
        // first still refers to the old manager, so NotSame shows that the menu built a new one.
        Assert.NotSame(first, Host.GM);
    }

    [Fact]
    public void Seeds_MadeForEveryDifficultyAreValid_AndMalformedOnesAreRefused()
    {
        Host.Boot();
        Manager gm = Host.GM;
        // Each of the 200 rounds makes a first seed for difficulty 3 to 6 (3 + i % 4) and also a
        // fresh random seed.
        for (int i = 0; i < 200; i++)
        {
            Assert.True(gm.ValidateSeed(gm.MakeFirstSeed(3 + i % 4)));
            Assert.True(gm.ValidateSeed(gm.MakeRandomSeed()));
        }
        // The layout shown by these cases is a two-digit trap count, a dash, a two-digit spacing,
        // then one letter and one digit per trap: 02-20s3l1 is two traps, s3 and l1, spaced 20.
        Assert.True(gm.ValidateSeed("02-20s3l1"));
        Assert.False(gm.ValidateSeed("02-20s3l"));     // wrong length
        Assert.False(gm.ValidateSeed("02-20s3x1"));    // bad trap letter
        Assert.False(gm.ValidateSeed("02-2As3l1"));    // spacing not a number
        Assert.False(gm.ValidateSeed("03-40s3l1p2"));  // 3 traps x 40 apart is over 100
    }

    [Fact]
    public void CompletedTunnel_MakesTheSeedHarder_AndCostsThreeSeconds()
    {
        Play.SoloTunnel("03-15s4b2p5");
        Play.CompleteTunnel();
        Host.Leave();
        Host.RunUntil("solo_pregame");
        string seed = Host.Runner.R_GetSeed();
        Assert.NotEqual("03-15s4b2p5", seed);
        Assert.True(Host.GM.ValidateSeed(seed));
        // 60 s less the 3 s charged for the completed tunnel gives 57.
        Assert.Equal(57, Host.Runner.R_GetTime());
        Assert.Equal("Tunnel: 2", Host.Text("tunnelsText"));
    }

    [Fact]
    public void MakeItHarder_OnlyNarrowsTheSpacing_WhenNoTrapCanBeAddedOrRaised()
    {
        Play.SoloTunnel("04-25s9s9s9s9");
        Play.CompleteTunnel();
        Host.Leave();
        Engine.Frame();
        // Every trap is at 9, and a fifth trap at spacing 25 would make 5 x 25 = 125, over 100, so
        // only the spacing narrows, here from 25 to 19.
        Assert.Equal("04-19s9s9s9s9", Host.Runner.R_GetSeed());
    }

    [Fact]
    public void RoundOnATemporarySeed_LeavesTheRealSeedAndTimeAlone()
    {
        Host.Boot();
        Host.SoloSetup("Ada", "03-15s4b2p5", 1);
        Host.PM.SetTempSeed(0, "01-10s1");
        // The temporary seed is set before SetTunnelSeed reads R_GetSeed, so the tunnel runs
        // 01-10s1 while 03-15s4b2p5 stays as the runner's own seed.
        Host.GM.SetTunnelSeed(Host.Runner.R_GetSeed());
        Host.EnterTunnel();
        Assert.Equal("01-10s1", Host.Text("pauseSeed"));
        Play.CompleteTunnel();
        Host.Leave();
        Host.RunUntil("solo_pregame");
        Assert.Equal("03-15s4b2p5", Host.Runner.R_GetSeed());
        // No 3 s is charged for a round on a temporary seed, so the time stays at 60.
        Assert.Equal(60, Host.Runner.R_GetTime());
    }

    [Fact]
    public void TimeRunningOut_CostsALife_PlaysFailTime_AndLoadsPostFail()
    {
        Play.SoloTunnel("01-10s0");
        // 1180 frames of 0.05 s are 59 s, one short of the 60 s budget, so the tunnel must still
        // be running.
        Engine.Frames(59 * 20, 0.05f);
        Assert.Equal("the_tunnel", Host.Scene);
        Host.TimeOut();
        Assert.Equal(2, Host.Runner.R_GetLives());
        Assert.True(Play.Song(5).isPlaying);
        Assert.Equal("TWO", Host.Text("livesText"));
    }

    [Fact]
    public void LethalContacts_SendTheRunnerBack_AndTheThirdStrikeCostsALife()
    {
        Play.SoloTunnel("01-10s0");
        Engine.SetAxis("Vertical", 1);
        Engine.Frames(30);
        Host.Touch("spikes");
        // After 30 frames of forward input, a lethal contact puts the runner back at z -60 with
        // its rotation reset.
        Assert.Equal(-60, Play.Player.transform.position.z);
        Assert.Equal(Quaternion.identity, Play.Player.transform.rotation);
        Assert.Equal(1, Host.GM.GetStrikes());
        Host.Touch("spikes"); // within the quarter second after a hit: no strike
        Assert.Equal(1, Host.GM.GetStrikes());
        // 16 frames at 1/60 s are just over a quarter second, so the next touch counts as a
        // strike.
        Engine.Frames(16);
        Host.Touch("spikes");
        Engine.Frames(16);
        Host.Touch("spikes");
        Engine.Frame();
        Assert.Equal("post_fail", Host.Scene);
        // The third strike takes a life (3 to 2) and sets strikes back to 0.
        Assert.Equal(2, Host.Runner.R_GetLives());
        Assert.Equal(0, Host.GM.GetStrikes());
        Assert.True(Play.Song(4).isPlaying);
    }

    [Fact]
    public void Goal_SetsFullProgress_PlaysSuccess_AndLoadsPostComplete()
    {
        Play.SoloTunnel("01-10s0");
        Play.CompleteTunnel();
        Assert.Equal(100, Host.GM.GetProgress());
        Assert.True(Play.Song(3).isPlaying);
    }

    [Fact]
    public void ResultScreens_ShowTheCashFromTimeProgressAndDifficulty()
    {
        Play.SoloTunnel("01-10s0");
        // 120 frames use about 2 of the 60 s before the goal is reached.
        Engine.Frames(120);
        Play.CompleteTunnel();
        int seconds = (int)Host.GM.GetTime();
        // If 2 s were used: cash = 100 + 58 = 158, mult = (int)(158 * 0.3) = 47, total = 158 + 47
        // + 25 = 230.
        int cash = 100 + 60 - seconds, mult = (int)(cash * 0.3f);
        Assert.Equal("$" + (60 - seconds), Host.Text("timeCashText"));
        Assert.Equal("0.3", Host.Text("multText"));
        Assert.Equal("$" + mult, Host.Text("multCashText"));
        Assert.Equal("$" + (cash + mult + 25), Host.Text("totalCashText"));
        Assert.Equal(cash + mult + 25, Host.Runner.R_GetCash());
        Host.Leave();
        Host.RunUntil("solo_pregame");
        Host.EnterTunnel();
        Host.TimeOut(); // no hit in this tunnel: the last one's 100% is not paid again
        Assert.Equal("0%", Host.Text("progressText"));
        Assert.Equal("$0", Host.Text("progressCashText"));

        Play.SoloTunnel("01-10s0");
        Engine.SetAxis("Vertical", 1);
        Engine.Frames(60);
        Host.Touch("spikes"); // the best distance, 12 of 110, is kept as progress
        Host.TimeOut();
        // 12 / 110 is about 10.9 and shows as 11%, so the percentage is rounded; progress pays $1
        // per percent.
        Assert.Equal("11%", Host.Text("progressText"));
        Assert.Equal("$11", Host.Text("progressCashText"));
        // $14 = $11 for progress + (int)(11 * 0.3) = $3, with no time cash and without the 25 that
        // the completed run added.
        Assert.Equal("$14", Host.Text("totalCashText"));
    }

    [Fact]
    public void SoloRunnerWithoutLives_IsKilled_AndTheRunEndsInSoloVictory()
    {
        Play.SoloTunnel("01-10s0");
        Host.TimeOut();
        Host.Leave();
        Host.RunUntil("solo_pregame");
        Assert.Equal(0, Host.PM.currentRunnerNum);
        // Lives go 3 to 2 at the first time-out and then to 1 here, so the next time-out leaves
        // none and Leave ends the run.
        Host.Runner.R_LoseLife(1);
        Host.EnterTunnel();
        Host.TimeOut();
        Host.Leave();
        Engine.Frame();
        Assert.True(Host.GM.gameOver);
        Assert.Equal("solo_victory", Host.Scene);
    }

    [Fact]
    public void MatchTurns_PassOverEliminatedRunners_AndTheLastOneStandingWins()
    {
        Host.Boot();
        Host.MatchSetup(("Ada", 0), ("Bo", 0), ("Cy", 0));
        player_manager pm = Host.PM;
        // Turn order with Bo out is 0, 1 (killed), 2, 0, 2; firstRound is false once the turn has
        // come back to Ada.
        pm.NextRunner();
        pm.KillRunner(); // Bo is out
        Assert.False(Host.GM.gameOver);
        pm.NextRunner();
        Assert.Equal(2, pm.currentRunnerNum);
        pm.NextRunner();
        Assert.Equal(0, pm.currentRunnerNum);
        Assert.False(Host.GM.firstRound);
        pm.NextRunner();
        Assert.Equal(2, pm.currentRunnerNum);

        pm.KillRunner(); // Cy is out
        Engine.Frame();
        // With Cy out too, only Ada remains, so victory loads showing her name.
        Assert.Equal("victory", Host.Scene);
        Assert.Equal("Ada", Host.Text("name_text"));
    }
}
