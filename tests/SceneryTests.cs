/*
 * Runs the 2D traps, the scrolling scenery, the sample scripts and the solo runner manager on
 * their own, mostly on bare objects made here, and reads their private fields through Engine.Get
 * and Engine.Set. Time values are worked from frames of 1/60 s, so 30 frames are 0.5 s and 10
 * frames at acceleration 60 give 10.
 */
using UnityEngine;
using Xunit;

/// <summary>The 2D traps, the scenery, the sample scripts and solo_player_manager.</summary>
public class SceneryTests
{
    /// <summary>
    /// Each call makes a new object that holds only the one component.
    /// </summary>
    static T Make<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static GameObject Child(Component parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    [Fact]
    public void SpikeShooter_SweepsBackAndForth_AndDifficultySetsSpeedAndWait()
    {
        Host.Boot();
        var shooter = Make<SpikeShooter>("shooter");
        GameObject spikes = Child(shooter, "spikes");
        spikes.AddComponent<Rigidbody2D>();
        Engine.Set(shooter, "spikes", spikes);
        shooter.IncreaseDifficulty(3); // 6 a second, 75 frames between passes
        Engine.Frame();
        float x = spikes.transform.localPosition.x;
        Assert.InRange(x, -8.4f, -0.5f);
        Engine.Frame();
        // 6 units a second over 60 frames moves the spikes 0.1 per frame.
        Assert.Equal(x + 0.1f, spikes.transform.localPosition.x, 0.001f);
        // This steps until the spikes rest at -0.6, the end of a pass, and gives up after 100
        // frames.
        for (int i = 0; i < 100 && spikes.transform.localPosition.x != -0.6f; i++) Engine.Frame();
        Engine.Frames(74);
        // The spikes hold at -0.6 for 74 more frames, and the 75th frame starts the return pass at
        // -6.
        Assert.Equal(-0.6f, spikes.transform.localPosition.x);
        Engine.Frame();
        Assert.Equal(-6, spikes.GetComponent<Rigidbody2D>().velocity.x);

        shooter.DecreaseDifficulty();
        // One step down from difficulty 3 gives 5 a second and 90 frames of wait, and difficulty 0
        // gives 2 a second.
        Assert.Equal(5f, Engine.Get<float>(shooter, "spikeSpeed"));
        Assert.Equal(90f, Engine.Get<float>(shooter, "baseWaitTime"));
        shooter.IncreaseDifficulty(0);
        Assert.Equal(2f, Engine.Get<float>(shooter, "spikeSpeed"));
    }

    [Fact]
    public void LaserBeam_FiresFor60FramesAfterItsWait_AndDifficultySetsSizeAndWait()
    {
        Host.Boot();
        var beam = Make<LaserBeam>("beam");
        GameObject laser = Child(beam, "laser");
        Engine.Set(beam, "laser", laser);
        beam.IncreaseDifficulty(4);
        Engine.Frames(59);
        Assert.False(laser.activeSelf);
        Assert.Equal(0.8f, laser.transform.localScale.y, 0.001f);
        Engine.Frame();
        Assert.True(laser.activeSelf);
        // The laser is on from frame 60 to 117, 58 frames that count as 60 because the first one
        // counts twice. It goes off at frame 118 and comes on again at frame 218, 100 frames
        // later.
        Engine.Frames(57); // the first firing frame counts twice
        Assert.True(laser.activeSelf);
        Engine.Frame();
        Assert.False(laser.activeSelf);
        Engine.Frames(99);
        Assert.False(laser.activeSelf);
        Engine.Frame();
        Assert.True(laser.activeSelf);

        beam.DecreaseDifficulty();
        Assert.Equal(115f, Engine.Get<float>(beam, "baseWaitTime"));
        beam.IncreaseDifficulty(30);
        Assert.Equal(30f, Engine.Get<float>(beam, "baseWaitTime"));
        // A step down gives a 115-frame wait, and difficulty 30 gives a 30-frame wait and a size
        // of 1.6.
        Assert.Equal(1.6f, Engine.Get<float>(beam, "sizeMultiplier"));
    }

    [Fact]
    public void TunnelWalls_ScrollTheirTexturesWithTime()
    {
        Play.SoloTunnel("01-10s0");
        Engine.Frames(10);
        float t = Time.time - 1f / 60; // the time of this frame's Update
        Vector2 Offset(string wall) => GameObject.Find(wall).GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
        // Each offset is its rate times the time of the Update, so the test compares it with t and
        // does not add up per-frame steps.
        Assert.Equal(0.1f * t, Offset("wall1").x, 0.0001f);
        Assert.Equal(-0.1f * t, Offset("wall2").y, 0.0001f);
        Assert.Equal(-0.05f * t, Offset("wall3").y, 0.0001f);
        Assert.Equal(0, Offset("wall3").x);
        Assert.Equal(0.01f * t, Offset("wall4").y, 0.0001f);
    }

    [Fact]
    public void Skybox_RotationFollowsTime()
    {
        Host.Boot();
        Engine.Frames(30);
        // 30 frames at 1/60 s make 0.5 s, and the skybox rotation is expected to equal that time.
        Assert.Equal(30 / 60f, RenderSettings.skybox.GetFloat("_Rotation"), 0.0001f);
    }

    [Fact]
    public void DecalDestroyer_RemovesItsObjectAfterItsLifetime()
    {
        Host.Boot();
        var decal = Make<DecalDestroyer>("decal");
        decal.lifeTime = 1;
        Engine.Frames(59);
        Assert.NotNull(GameObject.Find("decal"));
        Engine.Frames(3);
        // A lifetime of 1 s is 60 frames: the decal is still there after 59 frames and gone by
        // frame 62.
        Assert.Null(GameObject.Find("decal"));
    }

    [Fact]
    public void WheelController_SpinsWithTheArrowKeys_AndFeedsTheMotionAmount()
    {
        Host.Boot();
        var wheel = Make<ExampleWheelController>("wheel");
        wheel.gameObject.AddComponent<Rigidbody>().useGravity = false;
        wheel.acceleration = 60;
        wheel.motionVectorRenderer = Make<Renderer>("wheel art");
        Engine.HoldKey(KeyCode.UpArrow, true);
        Engine.Frames(10);
        // Acceleration 60 held for 10 frames of 1/60 s gives 10, negative about x for UpArrow.
        Assert.Equal(-10, wheel.GetComponent<Rigidbody>().angularVelocity.x, 0.01f);
        Engine.Frame();
        Assert.Equal(0.1f, wheel.motionVectorRenderer.material.GetFloat("_MotionAmount"), 0.001f);
        Engine.Frames(200);
        // The motion amount stops at 0.25 under the up arrow and at -0.25 under the down arrow,
        // however long the key is held.
        Assert.Equal(0.25f, wheel.motionVectorRenderer.material.GetFloat("_MotionAmount"));
        Engine.HoldKey(KeyCode.UpArrow, false);
        Engine.HoldKey(KeyCode.DownArrow, true);
        Engine.Frames(400);
        Assert.Equal(-0.25f, wheel.motionVectorRenderer.material.GetFloat("_MotionAmount"));
    }

    [Fact]
    public void Particles_PutOutTheFiresTheyHit_AndPassOverOtherColliders()
    {
        Host.Boot();
        var hose = Make<ParticleSystem>("hose");
        hose.gameObject.AddComponent<ParticleCollision>();
        var fire = Make<ParticleSystem>("fire");
        fire.gameObject.AddComponent<ExtinguishableFire>();
        var wall = Make<Collider>("wall");
        Engine.Frame();
        Engine.HitParticles(hose, wall);
        Assert.True(fire.isPlaying);
        Engine.HitParticles(hose, fire.gameObject.AddComponent<Collider>());
        // Adding a Collider to the fire's object gives the hit its target, and the fire's particle
        // system stops, while the hit on the wall left it burning.
        Assert.False(fire.isPlaying);
    }

    [Fact]
    public void SoloPlayerManager_KeepsOneRunner_AndKillRunnerEndsTheSoloRun()
    {
        Host.Boot();
        Host.SoloSetup("Bo", "01-10s0", 0);
        var spm = Make<solo_player_manager>("SOLO_PLAYER_MANAGER");
        Engine.Frame();
        spm.NewRunner("Ada", "01-10s0", 3);
        Assert.Equal("Ada", spm.GetCurrentRunner().R_GetName());
        Assert.Equal(3, spm.GetCurrentRunner().R_GetLives());
        spm.KillRunner();
        Assert.True(Host.GM.gameOver);
        Engine.Frame();
        Assert.Equal("solo_victory", Host.Scene);
        // NewRunner replaced Bo with Ada at 3 lives. The manager object is still present in
        // solo_victory after KillRunner.
        Assert.NotNull(GameObject.Find("SOLO_PLAYER_MANAGER"));
    }
}
