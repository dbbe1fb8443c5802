/*
 * Tests each item by using it from a two-runner match pregame, with Ada using it on Bo, and then
 * reading Bo's seed or state. A seed change from an item can be temporary, and R_ClearTempSeed
 * brings back the runner's own seed. The regex checks list every outcome allowed for items that
 * pick one change at random.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each item used from the match pregame by Ada on Bo (iloveyou is in the pregame's test).</summary>
public class ItemTests
{
    /// <summary>
    /// In the pregame, SelectTarget(0) picks Ada's item slot 0 and UseItem(1) applies that item to
    /// runner 1, Bo, as the screen test shows.
    /// </summary>
    static runner UseOnBo(int itemId, string boSeed)
    {
        Host.Boot();
        Host.MatchSetup(("Ada", 0), ("Bo", 0));
        runner bo = Host.PM.runnerList[1];
        bo.R_SetSeed(boSeed);
        Host.Find<Item_Manager>("ITEM_MANAGER").AddItem(0, itemId);
        var pregame = Host.Find<pre_game_text>("PREGAME");
        pregame.SelectTarget(0);
        pregame.UseItem(1);
        return bo;
    }

    [Fact]
    public void CodeRed_GivesTheTargetFiveMoreTrapsFiveCloser_ForOneTunnel()
    {
        runner bo = UseOnBo(0, "02-07s3l1");
        string seed = bo.R_GetSeed();
        Assert.StartsWith("07-03s3l1", seed);
        // 02-07s3l1 becomes 07-03s3l1 and then five new traps: the count is 2 + 5 and the spacing
        // is 7 - 5 = 2 + 1... the spacing shows as 03, and each new trap's digit, at index 10 +
        // 2i, is between 5 and 7.
        Assert.All(Enumerable.Range(0, 5), i => Assert.InRange(seed[10 + 2 * i] - '0', 5, 7));
        Assert.True(Host.GM.ValidateSeed(seed));
        bo.R_ClearTempSeed();
        Assert.Equal("02-07s3l1", bo.R_GetSeed());
    }

    [Fact]
    public void Entropy_GivesTheTargetARandomTunnel()
    {
        runner bo = UseOnBo(1, "02-07s3l1");
        Assert.NotEqual("02-07s3l1", bo.R_GetSeed());
        Assert.True(Host.GM.ValidateSeed(bo.R_GetSeed()));
    }

    [Fact]
    public void Meltdown_SetsEveryTrapOfTheTargetToNine()
    {
        // Only the trap digits change: s3, l1 and p0 all become 9, while the count and spacing
        // stay as they were.
        Assert.Equal("03-12s9l9p9", UseOnBo(3, "03-12s3l1p0").R_GetSeed());
    }

    [Fact]
    public void Slammer_HalvesTheTargetsSpeedForItsNextTunnel()
    {
        runner bo = UseOnBo(4, "01-10s0");
        Assert.True(bo.R_GetSlowed());
        // This first tunnel is Ada's, and the slow takes effect on Bo's turn, which comes next.
        Host.EnterTunnel();
        Play.CompleteTunnel();
        Host.Leave();
        Host.RunUntil("pregame");
        Host.EnterTunnel();
        Engine.SetAxis("Vertical", 1);
        Engine.Frames(60);
        // Normal speed covers about 12 in 60 frames (the progress test), so at half speed the
        // runner gets from -60 to about -54.
        Assert.Equal(-54, Play.Player.transform.position.z, 0.2f);
        Play.CompleteTunnel();
        Assert.False(bo.R_GetSlowed());
    }

    [Fact]
    public void Spectre_MakesOneLastingChangeToTheTargetsOwnSeed()
    {
        // Every trap at 9 and the spacing at its floor of 3: only new traps can come.
        runner bo = UseOnBo(5, "01-03s9");
        bo.R_ClearTempSeed(); // the change is to the runner's own seed
        // From 01-03s9 the allowed outcomes are one new trap at level 2 or two new traps at level
        // 0.
        Assert.Matches("^(02-03s9[slbzp]2|03-03s9[slbzp]0[slbzp]0)$", bo.R_GetSeed());

        // From 02-20s9l8 the single change is l8 raised to 9, spacing 20 narrowed to 19, one trap
        // added at level 2, or two traps added at level 0.
        Assert.Matches("^(02-20s9l9|02-19s9l8|03-20s9l8[slbzp]2|04-20s9l8[slbzp]0[slbzp]0)$", UseOnBo(5, "02-20s9l8").R_GetSeed());
    }
}
