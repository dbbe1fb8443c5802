/*
 * Drives each screen through its public handlers, the way a button click would, and reads labels
 * with Host.Text and private fields with Engine.Get. The setup tests fill and empty the runner
 * list, the pregame and market tests spend cash and check prices and stock, the result and end
 * tests follow lives to the end of a run, and the music test steps frames through a crossfade.
 * Many actions happen while a screen is still fading in, and the tests expect them to work then.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The setup, pregame, market, result and end screens, and the music.</summary>
public class ScreenTests
{
    [Fact]
    public void MatchSetup_AddsUpToFourRunners_RemovesTheLast_AndGoesFromTwo()
    {
        Host.Boot();
        Host.GM.ChangeScenes("add_runner");
        Engine.Frames(2); // all clicks come while the screen still fades in
        var setup = Host.Find<add_runner>("SETUP");
        GameObject go = Engine.Get<GameObject>(setup, "go_button"), add = Engine.Get<GameObject>(setup, "add_button");
        Assert.False(add.activeSelf); // no name typed yet
        List<runner> runners = Host.PM.runnerList;

        setup.MakeTheRunner(); // an empty name draws one of the random names
        Assert.False(string.IsNullOrEmpty(runners[0].R_GetName()));
        Assert.False(go.activeSelf);
        // Bo, Cy and Di fill places 2 to 4, and Ed would be a fifth. Dropdown choice 3 gives Bo
        // difficulty 6, and choice 2 gives 5 in the solo test, which fits difficulty = 3 + choice.
        foreach (var (name, choice) in new[] { ("Bo", 3), ("Cy", 0), ("Di", 1), ("Ed", 2) })
        {
            Host.Type("name_text", name);
            Host.Find<Dropdown>("diff_drop").value = choice;
            setup.MakeTheRunner();
        }
        Assert.Equal(4, runners.Count); // Ed is refused
        Assert.Equal(6, runners[1].R_GetDiff());
        Assert.Equal("Di", Host.Text("runner4"));
        Assert.True(go.activeSelf);
        Assert.False(add.activeSelf);

        // With three runners left, go still shows and the runner4 label resets. With one left, go
        // hides, so go needs at least two runners.
        setup.RemoveLastRunner();
        setup.RemoveLastRunner();
        Assert.Equal("ENTER RUNNER", Host.Text("runner4"));
        Assert.True(go.activeSelf);
        setup.RemoveLastRunner();
        Assert.Single(runners);
        Assert.False(go.activeSelf);

        Host.Type("name_text", "Bo");
        setup.MakeTheRunner();
        setup.LoadScene("pregame");
        Host.RunUntil("pregame");
        // Song 1 is the track that ChangeSongs("Pregame") fades in during the music test.
        Assert.True(Play.Song(1).isPlaying);
    }

    [Fact]
    public void SoloSetup_UsesTheNameCustomSeedAndDifficulty()
    {
        Host.Boot();
        Host.SoloSetup("Ada", "03-15s4b2p5", 2);
        Assert.Equal("Ada", Host.Runner.R_GetName());
        Assert.Equal("03-15s4b2p5", Host.Runner.R_GetSeed());
        Assert.Equal(5, Host.Runner.R_GetDiff());
        Assert.True(Host.GM.soloMode);
    }

    [Fact]
    public void SoloSetup_ReplacesAnInvalidSeed_HidesGoWithoutAName_AndEscapeReturnsToMenu()
    {
        Host.Boot();
        Host.SoloSetup("Ada", "03-15s4b2", 0);
        // 03-15s4b2 lists two traps for a count of three, so it fails validation and is replaced
        // with a valid seed.
        Assert.NotEqual("03-15s4b2", Host.Runner.R_GetSeed());
        Assert.True(Host.GM.ValidateSeed(Host.Runner.R_GetSeed()));

        // A second Boot starts a fresh game for the screen checks.
        Host.Boot();
        Host.GM.ChangeScenes("solo_add_runner");
        Engine.Frame();
        var setup = Host.Find<solo_add_runner>("SOLO_SETUP");
        Engine.Frame();
        Assert.False(Engine.Get<GameObject>(setup, "go_button").activeSelf);
        Assert.False(Engine.Get<GameObject>(setup, "custom_items").activeSelf);
        setup.TurnOnCustomMode();
        Assert.True(Engine.Get<GameObject>(setup, "custom_items").activeSelf);
        Assert.False(Engine.Get<GameObject>(setup, "custom_button").activeSelf);
        Host.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal("menu", Host.Scene);

        Host.GM.ChangeScenes("solo_add_runner");
        Engine.Frame();
        Host.Type("name_text", "Bo");
        Host.Find<solo_add_runner>("SOLO_SETUP").MakeTheRunner("solo_pregame"); // while it still fades in
        Host.RunUntil("solo_pregame");
    }

    [Fact]
    public void MatchPregame_ShowsTheRunner_UsesAnItemOnATarget_AndFadesIntoTheTunnel()
    {
        Host.Boot();
        Host.MatchSetup(("Ada", 0), ("Bo", 0));
        Assert.Equal("Ada", Host.Text("nameText"));
        Assert.Equal("Lives Remaining: 3", Host.Text("livesText"));
        Assert.Equal("Time to Run: 60 s", Host.Text("timeText"));
        Assert.True(Host.Find<Text>("rulesInstructions").enabled);
        // With two runners, the only target is Bo, so there is no target2 and no item slot yet.
        Assert.Equal("Bo", Host.Text("target1Label"));
        Assert.Null(GameObject.Find("target2"));
        Assert.Null(GameObject.Find("item0"));

        Host.Find<Item_Manager>("ITEM_MANAGER").AddItem(0, 2);
        // firstRound is cleared by hand so the pregame comes back as it would after the first
        // round, with rulesInstructions hidden.
        Host.GM.firstRound = false;
        Host.Find<pre_game_text>("PREGAME").LoadMarket();
        Host.RunUntil("market");
        Host.Find<market_text>("MARKET").GoBack();
        Host.RunUntil("pregame");
        var pregame = Host.Find<pre_game_text>("PREGAME");
        Assert.False(Host.Find<Text>("rulesInstructions").enabled);
        Assert.Equal("iloveyou", Host.Text("item0Label"));
        pregame.ShowDescription(0);
        Assert.Equal("The target loses 9 seconds", Host.Text("descText"));
        pregame.SelectTarget(0);
        Assert.NotNull(GameObject.Find("targetPanel"));
        pregame.UseItem(1);
        // iloveyou takes 9 s from Bo, 60 to 51. The used item and the target panel both go away.
        Assert.Equal(51, Host.PM.runnerList[1].R_GetTime());
        Assert.Null(GameObject.Find("item0"));
        Assert.Null(GameObject.Find("targetPanel"));

        Host.Press(KeyCode.Escape);
        // Escape opens the quit panel, and HideQuitPanel closes it again.
        Assert.NotNull(GameObject.Find("quitPanel"));
        pregame.HideQuitPanel();
        Assert.Null(GameObject.Find("quitPanel"));
        pregame.LoadTheTunnel(); // while the pregame still fades in
        Host.RunUntil("the_tunnel");
        Assert.True(Play.Song(2).isPlaying);
    }

    [Fact]
    public void SoloPregame_ShowsStats_AndSellsLivesAndTimeOnlyForEnoughCash()
    {
        Host.Boot();
        Host.SoloSetup("Ada", "03-15s4b2p5", 1);
        Assert.Equal("Ada | Lives Remaining: 3 | Time to Run: 60 s | Tunnel: 1 | Cash: $0",
            string.Join(" | ", new[] { "nameText", "livesText", "timeText", "tunnelsText", "cashText" }.Select(Host.Text)));
        Assert.True(Host.Find<Text>("rulesCash").enabled);
        Assert.Null(GameObject.Find("btn_buyLife"));

        var pregame = Host.Find<solo_pregame>("SOLO_PREGAME");
        runner r = Host.Runner;
        r.R_LoseLife(1);
        r.R_LoseTime(20);
        r.R_EarnCash(999);
        // After losing a life and 20 s, the runner has 2 lives, 40 s and $999, which is too little
        // for a life.
        pregame.BuyItem(1); // too little cash for a life
        Assert.Equal(2, r.R_GetLives());
        pregame.BuyItem(2);
        Assert.Equal(55, r.R_GetTime());
        // Time costs $500 and adds 15 s, taking 40 to 55 and $999 to $499.
        Assert.Equal("Cash: $499", Host.Text("cashText"));
        // The buy-life button is there with 2 lives here, and gone at 3 lives with no cash.
        Assert.NotNull(GameObject.Find("btn_buyLife"));
        r.R_EarnCash(501);
        pregame.BuyItem(1);
        Assert.Equal("Lives Remaining: 3", Host.Text("livesText"));
        // $499 + $501 = $1000 buys the life, leaving $0, so a life costs $1000.
        Assert.Equal(0, r.R_GetCash());
        Assert.Null(GameObject.Find("btn_buyLife"));
    }

    [Fact]
    public void Market_ShowsItems_AndSellsOnlyForCashUnderThreeHeldAndInStock()
    {
        Host.Boot();
        Host.MatchSetup(("Ada", 0), ("Bo", 0));
        Host.Runner.R_EarnCash(500);
        Host.Find<pre_game_text>("PREGAME").LoadMarket();
        Host.RunUntil("market");
        var market = Host.Find<market_text>("MARKET");
        Assert.Equal("meltdown", Host.Text("buy3Label"));
        Assert.Equal("You have: $500", Host.Text("playerMoney"));
        market.ShowItemDesctiption(3);
        Assert.Equal("Every trap of the target at difficulty 9 | Cost: $200 | $200 | In Stock: 3 | meltdown",
            string.Join(" | ", new[] { "itemText", "costText", "angleCost", "stockText", "angleName" }.Select(Host.Text)));
        Assert.Same(Host.Find<Image>("icon3").sprite, Host.Find<Image>("main_image").sprite);

        List<item> inventory = Host.Find<Item_Manager>("ITEM_MANAGER").p1Inventory;
        market.PurchaseItem(3);
        market.PurchaseItem(3);
        market.PurchaseItem(3); // $100 left: too little
        // $500 buys two meltdowns at $200 each and leaves $100, which is too little for a third.
        Assert.Equal(2, inventory.Count);
        Assert.Equal("In Stock: 1", Host.Text("stockText"));
        market.PurchaseItem(2);
        Host.Runner.R_EarnCash(1000);
        market.PurchaseItem(2); // three held
        Assert.Equal(3, inventory.Count);
        // If item 2 costs c, then 100 - c + 1000 = 1040, so c = 60. The second purchase of item 2
        // is refused at three held.
        Assert.Equal(1040, Host.Runner.R_GetCash());

        Host.PM.currentRunnerNum = 1;
        Host.Runner.R_EarnCash(1000);
        market.PurchaseItem(3);
        market.PurchaseItem(3); // out of stock
        Assert.Single(Host.Find<Item_Manager>("ITEM_MANAGER").p2Inventory);
        // As runner 1, Bo buys into p2Inventory. The last meltdown in stock sells, which leaves 0,
        // and the next purchase is refused.
        Assert.Equal(0, Host.Find<item_meltdown>("meltdown").GetStock());
    }

    [Fact]
    public void ResultScreens_ShowLives_AndWalkingOutLeadsOn()
    {
        Play.SoloTunnel("01-10s0");
        Play.CompleteTunnel();
        // A completed tunnel costs no life, so all three remain.
        Assert.Equal("THREE", Host.Text("livesText"));
        Assert.Equal("LIVES REMAINING", Host.Text("livesSubText"));
        Assert.Equal("01-10s0", Host.Text("seedText"));
        // Walking into EXIT leaves the result screen the same way Host.Leave does.
        Host.Touch("EXIT");
        Host.RunUntil("solo_pregame");
        Assert.Equal("Tunnel: 2", Host.Text("tunnelsText"));

        Host.Runner.R_LoseLife(1);
        Host.EnterTunnel();
        Host.TimeOut();
        Assert.Equal("ONE", Host.Text("livesText"));
        // Lives go 3 to 2 with R_LoseLife and then to 1 at the time-out, so the singular label
        // shows.
        Assert.Equal("LIFE REMAINING", Host.Text("livesSubText"));
        Host.Touch("EXIT");
        Host.RunUntil("solo_pregame");
        Host.EnterTunnel();
        Host.TimeOut();
        // The next time-out takes the last life.
        Assert.Equal("ELIMINATED", Host.Text("livesText"));
        Host.Touch("EXIT");
        Engine.Frame();
        Assert.Equal("solo_victory", Host.Scene);
    }

    [Fact]
    public void EndScreen_ShowsTunnelsSurvivedAndFinalSeed_AndGoesBackToMenu()
    {
        Play.SoloTunnel("01-10s0");
        for (int i = 0; i < 2; i++)
        {
            Play.CompleteTunnel();
            Host.Leave();
            Host.RunUntil("solo_pregame");
            Host.EnterTunnel();
        }
        string seed = Host.Runner.R_GetSeed();
        Host.Runner.R_LoseLife(2);
        // 3 lives less 2 leaves 1, and the time-out on the third tunnel takes it, ending the run.
        Host.TimeOut();
        Host.Leave();
        Engine.Frame();
        Assert.Equal("Ada", Host.Text("name_text"));
        // Only the two completed tunnels count, and the failed third does not.
        Assert.Equal("You survived 2 tunnels", Host.Text("tunnel_text"));
        Assert.True(Host.Find<Text>("congrats_text").enabled);
        // The final seed is the one in force when the run ended, after the two completed tunnels
        // changed it.
        Assert.Equal(seed, Host.Text("finalSeedInp"));
        Host.Find<end_game>("END").EndGame();
        Engine.Frames(2);
        Assert.Equal("menu", Host.Scene);
    }

    [Fact]
    public void Music_CrossfadesTracks_StartsTheGameTrackAtTheTimeUsed_PlaysStings_AndStopsAll()
    {
        Host.Boot();
        Engine.Frames(15);
        Assert.True(Play.Song(0).isPlaying);
        // After 15 frames the menu track, song 0, has risen to about 0.8 volume.
        Assert.Equal(0.8f, Play.Song(0).volume, 0.07f);
        Play.MM.ChangeSongs("Pregame");
        Engine.Frames(6);
        Assert.Equal(0.4f, Play.Song(0).volume, 0.07f);
        Assert.Equal(0, Play.Song(1).volume); // waits for the fade-out
        Engine.Frames(30);
        Assert.Equal(0, Play.Song(0).volume);
        // Six frames into the crossfade, song 0 is at about half. 30 frames later it is silent,
        // and song 1 has risen to 0.8 or more.
        Assert.True(Play.Song(1).volume >= 0.8f);

        Host.SoloSetup("Ada", "01-10s0", 0);
        Host.Runner.R_LoseTime(15);
        Host.EnterTunnel();
        // With 15 s already used, the game track is expected to start at 14.8 s.
        Assert.Equal(14.8f, Play.Song(2).time, 0.001f);
        Play.MM.ChangeSongs("Success");
        Assert.True(Play.Song(3).isPlaying);
        Play.MM.PauseCurrentSong(true);
        // Success plays as a sting over the game track, so pausing and unpausing act on song 2.
        Assert.False(Play.Song(2).isPlaying); // the game track stays the current one
        Play.MM.PauseCurrentSong(false);
        Assert.True(Play.Song(2).isPlaying);

        Play.MM.StopAll();
        // songs is read through Engine.Get, so every source is checked, including the stings.
        Assert.All(Engine.Get<AudioSource[]>(Play.MM, "songs"), s => Assert.False(s.isPlaying));
    }
}
