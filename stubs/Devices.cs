// Stand-in for the Unity engine (not the engine's code): input, cursor, physics bodies and
// colliders, and the rendering, sound and particle devices. Devices hold state; they draw and play
// nothing. Contacts and input come from the host (Engine).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape, Space, UpArrow, DownArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldLastFrame.Contains(key);
        /// <summary>
        /// An axis never set gives 0 here, and the stored value comes back with no smoothing. Unity
        /// throws for an axis that is not set up and smooths keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag for the host, while Unity closes the player.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        internal Vector3 force, torque;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public float maxAngularVelocity = 7;
        public void AddRelativeForce(Vector3 f) => force = force + transform.rotation * f;
        /// <summary>
        /// This stub ignores the mode argument.
        /// </summary>
        public void AddRelativeTorque(Vector3 t, ForceMode mode) => torque = torque + transform.rotation * t;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public bool isTrigger;
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by the whole motion with no collision and returns nothing, while Unity stops at
        /// colliders and returns collision flags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position = transform.position + motion;
    }

    public class Material
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetFloat(int nameID, float value) => floats[Shader.names[nameID]] = value;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        /// <summary>Host side: what was set, as a renderer would read it.</summary>
        public float GetFloat(string name) => floats[name];
        public Vector2 GetTextureOffset(string name) => offsets[name];
    }

    public static class Shader
    {
        internal static readonly List<string> names = new List<string>();
        public static int PropertyToID(string name)
        {
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name);
        }
    }

    public class Renderer : Component
    {
        Material m;
        public Material material { get => m ??= new Material(); set => m = value; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Light : Behaviour { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Sprite { }

    public class AudioClip { }

    public class AudioSource : Behaviour
    {
        float v = 1;
        bool paused;
        public bool isPlaying { get; private set; }
        public float time;
        public float volume { get => v; set => v = Mathf.Clamp(value, 0, 1); }
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = paused = false; time = 0; }
        public void Pause() { paused |= isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= paused; paused = false; }
        /// <summary>
        /// The body is empty in this stub, while Unity plays the clip from a temporary source at
        /// the position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public struct ParticleCollisionEvent
    {
        public Component colliderComponent { get; internal set; }
    }

    public class ParticleSystem : Component
    {
        internal readonly List<ParticleCollisionEvent> hits = new List<ParticleCollisionEvent>();
        public bool isPlaying { get; private set; } = true;
        public void Stop() => isPlaying = false;

        public int GetCollisionEvents(GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            collisionEvents.AddRange(hits.Where(h => h.colliderComponent.gameObject == go));
            return collisionEvents.Count;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : PropertyAttribute { }
}
