// Stand-in for the Unity engine (not the engine's code): objects, components, transforms, and the
// host's frame loop with scene loading, Instantiate, Destroy and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Instantiate(original, position, rotation, null);

        /// <summary>Copies the object with its children and components; references inside the copy
        /// point at the copy's own parts.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, parent, map);
            foreach (Object o in map.Values)
                for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(o) is Object r && map.TryGetValue(r, out Object mapped))
                            f.SetValue(o, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag };
            go.SetActive(original.activeSelf);
            map[original] = go;
            Transform t = go.transform, from = original.transform;
            map[from] = t;
            t.SetParent(parent);
            t.localPosition = from.localPosition;
            t.localRotation = from.localRotation;
            t.localScale = from.localScale;
            foreach (Component c in original.components.Where(c => c != from))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = go;
                if (clone is MonoBehaviour mb) mb.started = false;
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in from.children.ToList())
                Copy(child.gameObject, t, map);
            return go;
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.pendingDestroy.Add(obj);

        /// <summary>Keeps the object's root across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.All(true).SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        /// <summary>
        /// This stub accepts any string as a tag; Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Only an exact name matches here; Unity's GameObject.Find also takes a path with '/' and
        /// walks the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.All(true).FirstOrDefault(g => g.name == name);

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This stub also searches inactive children, whereas Unity's GetComponentInChildren
        /// without includeInactive returns only components on active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Here Awake waits for the next Engine.Frame; Unity calls an added MonoBehaviour's Awake
        /// at once when its GameObject is active.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>Calls the named method on every script of this object, as the engine does for
        /// messages such as OnTriggerEnter and OnParticleCollision.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A script without the method is skipped silently here; Unity's SendMessage with its
            // default option logs an error when nothing receives the message.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) => Console.WriteLine(message);
    }

    public enum Space { Self }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        /// <summary>Host side: moves this object under a parent (or to the scene's roots), keeping its
        /// local position and rotation.</summary>
        public void SetParent(Transform p)
        {
            // Unlike this stub, Unity's SetParent(parent) keeps the world position and changes the
            // local one.
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add(this); else Engine.roots.Add(gameObject);
        }

        public Vector3 position
        {
            // Parent scale is ignored here; Unity's world position also applies the parents'
            // scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);

        public void Rotate(Vector3 axis, float angle, Space relativeTo) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation = localRotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    /// <summary>
    /// Host side of the stand-in: what the engine itself does each frame, and the calls with which
    /// the example and the tests play the engine's part (build a scene, run frames, hold keys).
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static string pendingScene, activeScene = "";
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines =
            new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>Called with a scene's name when it loads, to build that scene's objects.</summary>
        public static Action<string> SceneLoaded;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        /// <summary>Empties the world: no objects, no scene, time and input back to the start.</summary>
        public static void Reset()
        {
            roots.Clear(); pendingDestroy.Clear(); coroutines.Clear();
            pendingScene = null; activeScene = ""; QuitRequested = false;
            Time.time = 0; Time.timeScale = 1; Time.frameSeconds = 0;
            Input.held.Clear(); Input.heldLastFrame.Clear(); Input.axes.Clear();
        }

        /// <summary>Takes an object out of the scene so that it serves as a prefab for Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        /// <summary>Fills a field the way the engine's scene loading does for [SerializeField] fields.</summary>
        public static T Set<T>(T target, string field, object value)
        {
            Field(target, field).SetValue(target, value);
            return target;
        }

        /// <summary>Reads a field the way the engine's inspector shows it.</summary>
        public static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);

        static FieldInfo Field(object target, string field)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                if (t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f)
                    return f;
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static void HoldKey(KeyCode key, bool held)
        {
            if (held) Input.held.Add(key); else Input.held.Remove(key);
        }

        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;

        /// <summary>Particles of ps hit the target collider this frame: the engine's particle collision.</summary>
        public static void HitParticles(ParticleSystem ps, Collider target)
        {
            ps.hits.Add(new ParticleCollisionEvent { colliderComponent = target });
            ps.gameObject.SendMessage("OnParticleCollision", target.gameObject);
            ps.hits.Clear();
        }

        public static void Frames(int count, float seconds = 1f / 60)
        {
            for (int i = 0; i < count; i++) Frame(seconds);
        }

        /// <summary>One frame: scene load, Awake, Start, Update, coroutines, Rigidbody motion, time.</summary>
        public static void Frame(float seconds = 1f / 60)
        {
            Time.frameSeconds = seconds;
            RemoveDestroyed(); // what a click destroyed between frames goes before the scene load
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject go in roots.Where(r => !r.keep).ToList()) Remove(go);
                activeScene = scene;
                SceneLoaded?.Invoke(scene);
            }

            List<MonoBehaviour> scripts = All(true).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            // Scripts disabled at load get no Awake here; Unity calls Awake on a disabled script
            // of an active GameObject.
            List<MonoBehaviour> fresh = scripts.Where(s => !s.started && s.enabled && !s.destroyed).ToList();
            foreach (MonoBehaviour mb in fresh) Call(mb, "Awake");
            foreach (MonoBehaviour mb in fresh)
            {
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine) Step(mb, routine);
            }
            foreach (MonoBehaviour mb in scripts)
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");

            // A coroutine that yields null in Start resumes within this same frame here, because
            // its resume time equals the current time; Unity resumes it on the next frame.
            foreach (var c in coroutines.ToList())
                if (Time.time >= c.resumeAt)
                {
                    coroutines.Remove(c);
                    if (!c.owner.destroyed) Step(c.owner, c.routine);
                }

            float dt = Time.deltaTime;
            foreach (GameObject go in All(true))
            {
                if (go.GetComponent<Rigidbody>() is Rigidbody rb)
                {
                    if (rb.useGravity) rb.velocity.y -= 9.81f * dt;
                    rb.velocity = rb.velocity + rb.force * dt;
                    rb.angularVelocity = rb.angularVelocity + rb.torque * dt;
                    rb.force = rb.torque = Vector3.zero;
                    if (rb.angularVelocity.magnitude > rb.maxAngularVelocity)
                        rb.angularVelocity = rb.angularVelocity * (rb.maxAngularVelocity / rb.angularVelocity.magnitude);
                    go.transform.position = go.transform.position + rb.velocity * dt;
                }
                if (go.GetComponent<Rigidbody2D>() is Rigidbody2D rb2)
                    go.transform.position = go.transform.position + (Vector3)rb2.velocity * dt;
            }

            RemoveDestroyed();
            Time.time += dt;
            Input.heldLastFrame = new HashSet<KeyCode>(Input.held);
        }

        static void RemoveDestroyed()
        {
            foreach (Object o in pendingDestroy.ToList()) Remove(o);
            pendingDestroy.Clear();
        }

        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            coroutines.Add((owner, routine, Time.time + wait));
        }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            if (o is GameObject go)
            {
                foreach (Component c in go.components) c.destroyed = true;
                foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (o is Component c)
                c.gameObject.components.Remove(c);
        }

        internal static IEnumerable<GameObject> All(bool activeOnly) => roots.ToList().SelectMany(r => Tree(r, activeOnly));

        static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly)
        {
            if (activeOnly && !go.activeSelf) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject, activeOnly)) yield return g;
        }

        /// <summary>Calls a script's method by name, private or public, declared on its class or a base.</summary>
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = null;
            for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            try { return m?.Invoke(mb, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); return null; }
        }
    }
}
