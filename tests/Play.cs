using UnityEngine;
using Xunit;

// The engine's world is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Steps that several tests take through the example's scenes.</summary>
static class Play
{
    /// <summary>A solo runner of difficulty 3 on the seed, standing in its tunnel after the first frame.</summary>
    public static void SoloTunnel(string seed, bool vr = false)
    {
        Host.Boot();
        Host.SoloSetup("Ada", seed, 0);
        Host.EnterTunnel(vr);
        Engine.Frame();
    }

    public static void CompleteTunnel()
    {
        Host.Touch("GOAL");
        Host.RunUntil("post_complete");
    }

    public static MusicManager MM => Host.Find<MusicManager>("MUSIC_MANAGER");

    public static AudioSource Song(int i) => Engine.Get<AudioSource[]>(MM, "songs")[i];

    public static GameObject Player => GameObject.Find("PLAYER");
}
