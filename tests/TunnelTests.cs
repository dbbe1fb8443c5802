/*
 * Runs solo tunnel games through the Play, Host and Engine helpers, then steps frames to check
 * where traps are placed, how the player moves, looks, pauses and exits, and how each trap behaves
 * over time. Each test starts its own run from a seed string. The first test's assertions show
 * that the letter and digit pairs in the seed pick a trap type and its difficulty. Traps() is the
 * shared lookup, and the sequence assertions compare its order directly with the seed order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The tunnel builders, the player in the tunnel, and the traps.</summary>
public class TunnelTests
{
    /// <summary>
    /// The order assertions compare this array element by element, so they depend on the order in
    /// which FindObjectsOfType returns the traps.
    /// </summary>
    static ParentTrap[] Traps() => Object.FindObjectsOfType<ParentTrap>();

    [Fact]
    public void BuildTunnel_PlacesEachTrapOfTheSeedFromZMinus40_AndSetsTheTime()
    {
        Play.SoloTunnel("05-20s1l2z3b4p5");
        Assert.Equal(new[] { "spikes", "lasers", "buzzsaw", "bombs", "pendulum" }, Traps().Select(t => t.GetType().Name));
        // Five traps stand 20 apart from -40, giving -40, -20, 0, 20 and 40.
        Assert.Equal(new[] { -40f, -20, 0, 20, 40 }, Traps().Select(t => t.transform.position.z));
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Traps().Select(t => t.difficulty));
        Assert.Equal(60, Host.GM.GetRemainingTime(), 0.1f);

        Play.SoloTunnel("20-05" + string.Concat(Enumerable.Repeat("s1", 20))); // the last one would stand at 55
        // Twenty spikes at a step of 5 from -40 put the first nineteen at -40 up to 50, so the
        // placement stops before the twentieth.
        Assert.Equal(Enumerable.Range(0, 19).Select(i => -40f + 5 * i), Traps().Select(t => t.transform.position.z));
    }

    [Fact]
    public void Tunnel2019Builder_AlternatesTrapsAroundZero_AndTheVrPlayerShowsTextMeshes()
    {
        Play.SoloTunnel("05-20s1l2z3b4p5", vr: true);
        Assert.Equal("TunnelVR", Host.Scene);
        // The VR builder fills the centre first and then alternates outward: 0, +20, -20, +40,
        // -40. The difficulties still follow seed order.
        Assert.Equal(new[] { 0f, 20, -20, 40, -40 }, Traps().Select(t => t.transform.position.z));
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Traps().Select(t => t.difficulty));
        // The VR texts are read only after a frame has run, and the time text must equal
        // timeRemaining rounded to two places.
        Engine.Frame();
        Assert.Equal("0", Host.Text("strikeVR"));
        Assert.Equal("0%", Host.Text("progressVR"));
        Assert.Equal(System.Math.Round(Host.GM.timeRemaining, 2).ToString(), Host.Text("timeVR"));
    }

    [Fact]
    public void PlayerInTheTunnel_MovesShowsProgress_PausesAndResumes_AndExits()
    {
        Play.SoloTunnel("01-10s0");
        Engine.SetAxis("Vertical", 1);
        Engine.Frames(60);
        Engine.SetAxis("Vertical", 0);
        // Sixty frames of full forward input bring the player to about z = -48, within 0.3, and
        // the HUD reads 11% there.
        Assert.Equal(-48, Play.Player.transform.position.z, 0.3f);
        Assert.Equal("11%", Host.Text("progress"));
        Assert.Equal("0", Host.Text("strikes"));

        Engine.HoldKey(KeyCode.Escape, true);
        Engine.Frames(2); // a second Pause keeps the song paused
        Engine.HoldKey(KeyCode.Escape, false);
        // The time is captured after the pause, so the next 30 frames at timeScale 0 must leave it
        // unchanged.
        float left = Host.GM.timeRemaining;
        Assert.True(Host.GM.paused);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Play.Song(2).isPlaying);
        Engine.Frames(30);
        Assert.Equal(left, Host.GM.timeRemaining);
        var player = Play.Player.GetComponent<player_move>();
        // ClosePanel resumes the run. After one frame the time runs down again, song 2 plays, and
        // the quit panel is gone.
        player.ClosePanel();
        Engine.Frame();
        Assert.True(Host.GM.timeRemaining < left);
        Assert.True(Play.Song(2).isPlaying);
        Assert.Null(GameObject.Find("quitPanel"));

        player.ExitGame();
        Engine.Frames(2);
        Assert.Equal("menu", Host.Scene);
        Host.SoloSetup("Ada", "01-10s0", 1); // the new menu's music serves the next run
        Host.EnterTunnel();
        // After a fresh setup and entry, completing the tunnel leaves song 3 playing.
        Play.CompleteTunnel();
        Assert.True(Play.Song(3).isPlaying);
    }

    [Fact]
    public void PlayerLook_TurnsWithTheMouse_AndClampsThePitch()
    {
        Play.SoloTunnel("01-10s0");
        Engine.SetAxis("Mouse X", 1);
        Engine.SetAxis("Mouse Y", 10);
        Engine.Frame();
        Vector3 look = Play.Player.transform.localEulerAngles;
        // A Mouse X axis of 1 turns the yaw to 15 degrees in one frame.
        Assert.Equal(15, look.y, 0.01f);
        // 300 is 360 - 60, the Euler form of a 60 degree upward pitch.
        Assert.Equal(300, look.x, 0.01f); // pitch up clamped at 60
    }

    /// <summary>Seconds until the spike block first rests at the right, and then at the left.</summary>
    static (float right, float left) SpikeShots(string seed)
    {
        Play.SoloTunnel(seed);
        Transform block = GameObject.Find("spikes").transform;
        float start = Time.time, right = 0;
        // The loop steps at most 600 frames. It records right once, at the first frame the block
        // sits exactly at 3.8, and returns at the first frame it sits at -3.8.
        for (int i = 0; i < 600; i++)
        {
            Engine.Frame();
            if (right == 0 && block.localPosition.x == 3.8f) right = Time.time - start;
            if (block.localPosition.x == -3.8f) return (right, Time.time - start);
        }
        throw new System.TimeoutException("the spikes never fired left");
    }

    [Fact]
    public void Spikes_FireRightThenLeft_FasterAndSoonerWithDifficulty()
    {
        var easy = SpikeShots("01-10s0");
        var hard = SpikeShots("01-10s5");
        // The easy right shot comes after 0.17 s plus 3 units at 15 per second, about 0.37 s,
        // within 0.04.
        Assert.Equal(0.17f + 3 / 15f, easy.right, 0.04f);
        // After that comes a 1 s rest, then 7.8 units back at 15 per second, for about 1.52 s
        // after the right shot.
        Assert.Equal(easy.right + 1 + 7.8f / 15, easy.left, 0.05f);
        // At difficulty 5 the rest falls to 0.55 s and the speed doubles to 30, so the left shot
        // comes about 0.81 s after the right.
        Assert.Equal(hard.right + 0.55f + 7.8f / 30, hard.left, 0.05f);
    }

    [Fact]
    public void Lasers_WaitChargeFireAndReset()
    {
        Play.SoloTunnel("01-10l0");
        var trap = (lasers)Traps().Single();
        GameObject small = Engine.Get<GameObject>(trap, "laserBeamSmall"), big = Engine.Get<GameObject>(trap, "laserBeamBig");
        Engine.Frames(30);
        // The frame counts match the time marks at 60 frames per second: 84 frames is 1.4 s, 132
        // is 2.2 s and 180 is 3.0 s.
        Assert.False(small.activeSelf || big.activeSelf);
        Engine.Frames(54); // 1.4 s
        Assert.True(small.activeSelf && !big.activeSelf);
        Assert.True(Engine.Get<AudioSource>(trap, "sfxCharge").isPlaying);
        Engine.Frames(48); // 2.2 s
        Assert.True(big.activeSelf && !small.activeSelf);
        Assert.True(Engine.Get<AudioSource>(trap, "sfxFire").isPlaying);
        Engine.Frames(48); // 3.0 s
        Assert.False(small.activeSelf || big.activeSelf);
    }

    [Fact]
    public void Bombs_LaunchInTurn_AndABombsFuseEndsInAGrowingLethalBlast()
    {
        Play.SoloTunnel("01-10b0");
        Engine.Frame();
        // Single() fails unless exactly one bomb exists one frame after the start.
        explode bomb = Object.FindObjectsOfType<explode>().Single(); // the opener, from the right
        Assert.Equal("Untagged", bomb.gameObject.tag);
        Engine.Frames(121);
        // After 122 frames the bomb is tagged lethal, its collider is a trigger and its gravity is
        // off.
        Assert.Equal("lethal", bomb.gameObject.tag);
        Assert.True(bomb.GetComponent<SphereCollider>().isTrigger);
        Assert.False(bomb.GetComponent<Rigidbody>().useGravity);
        Engine.Frames(6);
        // Six frames later the blast is over and no explode object remains.
        Assert.Empty(Object.FindObjectsOfType<explode>());

        Engine.Frames(120); // the left launcher turns to its aim, waits, and fires
        Assert.Single(Object.FindObjectsOfType<explode>());
        // The left launcher's z rotation rests at about 90.
        Assert.InRange(GameObject.Find("left launcher").transform.eulerAngles.z, 89.9f, 91);
    }

    [Fact]
    public void Buzzsaw_TurnsAroundTheTrap_AndTheBladeSpins()
    {
        Play.SoloTunnel("01-10z5");
        Engine.Frames(9);
        var trap = Traps().Single();
        // Nine frames in, difficulty 5 gives a yaw of 40 and a saw radius of 3.5, while difficulty
        // 9 below gives 50 and 4.
        Assert.Equal(40, trap.transform.eulerAngles.y, 0.1f);
        Transform saw = GameObject.Find("saw").transform;
        Assert.Equal(3.5f, saw.localPosition.x);
        // In the same frames the blade's own spin reaches 100 degrees.
        Assert.Equal(100, saw.localEulerAngles.z, 0.1f);

        Play.SoloTunnel("01-10z9");
        Engine.Frames(9);
        Assert.Equal(50, Traps().Single().transform.eulerAngles.y, 0.1f);
        Assert.Equal(4, GameObject.Find("saw").transform.localPosition.x);
    }

    [Fact]
    public void Pendulum_SwingsBetween90And270_WithASoundEachPass()
    {
        Play.SoloTunnel("01-10p2"); // the traps have had their first frame
        Transform t = Traps().Single().transform;
        // At difficulty 2 the speed is 100 + 2 * 25 = 150 degrees per second, so one 1/60 s frame
        // takes z from 0 to 360 - 2.5.
        Assert.Equal(360 - 150 / 60f, t.eulerAngles.z, 0.01f); // 100 + 25 a difficulty step, per second
        Assert.Equal(11, t.localPosition.y);
        Engine.Frames(110); // down to the first turn at 90
        float low = 360, high = 0;
        // Over 600 frames the lowest and highest z are tracked, and each may overshoot 90 or 270
        // by up to three degrees.
        for (int i = 0; i < 600; i++)
        {
            Engine.Frame();
            low = System.Math.Min(low, t.eulerAngles.z);
            high = System.Math.Max(high, t.eulerAngles.z);
        }
        Assert.InRange(low, 87, 90);
        Assert.InRange(high, 270, 273);
        // At the end the pendulum's audio source must be playing.
        Assert.True(t.GetComponent<AudioSource>().isPlaying);
    }
}
