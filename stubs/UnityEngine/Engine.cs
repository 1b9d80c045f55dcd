// Stand-in for the Unity engine, not the engine itself: the host's frame loop and levels, input, time,
// plain physics, animation states and the small components, written for this project from what its
// scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // The host's side: what the engine does around the scripts.
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static IEnumerable<GameObject> Objects => scene;

        // Keeps an object and its children out of the running scene, to be copied by Instantiate.
        public static void Prefab(GameObject prefab)
        {
            scene.Remove(prefab);
            foreach (var child in prefab.transform.children) Prefab(child.gameObject);
        }

        public static void Load(string level)
        {
            foreach (var g in scene.ToArray()) Remove(g);
            touching.Clear();
            Application.loadedLevelName = level;
            levels[level]();
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Input.NextFrame();
            // Objects made during the frame move and touch others from the next frame on.
            var objects = scene.ToArray();
            var scripts = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            foreach (var script in scripts) script.Send("Update");
            foreach (var component in objects.SelectMany(g => g.components).ToArray()) component.Tick();
            Contacts(objects.Where(g => !g.dying));
            foreach (var g in scene.Where(g => g.dying).ToArray()) Remove(g);
            string next = Application.pendingLevel;
            Application.pendingLevel = null;
            if (next != null) Load(next);
        }

        static void Remove(GameObject g)
        {
            foreach (var child in g.transform.children.ToArray()) Remove(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            scene.Remove(g);
            g.gone = true;
            foreach (var component in g.components) component.gone = true;
        }

        // Collider spheres that start to overlap get OnTriggerEnter when either is a trigger, else
        // OnCollisionEnter; trigger pairs that part get OnTriggerExit.
        static void Contacts(IEnumerable<GameObject> objects)
        {
            var colliders = objects.SelectMany(g => g.components).OfType<Collider>().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Length; i++)
                for (var j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || a.gameObject.dying || b.gameObject.dying) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Send("OnTriggerEnter", b);
                        b.gameObject.Send("OnTriggerEnter", a);
                    }
                    else
                    {
                        a.gameObject.Send("OnCollisionEnter", new Collision { collider = b });
                        b.gameObject.Send("OnCollisionEnter", new Collision { collider = a });
                    }
                }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger) && p.Item1 && p.Item2))
            {
                a.gameObject.Send("OnTriggerExit", b);
                b.gameObject.Send("OnTriggerExit", a);
            }
            touching = now;
        }
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static bool quitRequested; // set by Quit, for the host
        internal static string pendingLevel;

        // The level is built at the end of the frame.
        public static void LoadLevel(string name) => pendingLevel = name;

        public static void Quit() => quitRequested = true;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static bool showCursor = true;
    }

    public enum KeyCode { Space, Escape }

    // Keys and buttons by name; the host holds and releases them.
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>(), down = new HashSet<string>();

        public static void Hold(string key)
        {
            if (held.Add(key.ToLowerInvariant())) pressed.Add(key.ToLowerInvariant());
        }

        public static void Release(string key) => held.Remove(key.ToLowerInvariant());

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        public static bool GetKey(string key) => held.Contains(key.ToLowerInvariant());
        public static bool GetKey(KeyCode key) => GetKey(key.ToString());
        public static bool GetKeyDown(string key) => down.Contains(key.ToLowerInvariant());
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
        /// <summary>
        /// A button is read as the key of the same name, unlike Unity, which maps buttons through
        /// its input settings and throws for a button not set up there.
        /// </summary>
        public static bool GetButtonDown(string button) => GetKeyDown(button);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class GUIText : Component
    {
        public string text;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        public void AddForce(Vector3 force) => velocity = velocity + force * (0.02f / mass);

        /// <summary>
        /// Moves only by its velocity, with no gravity, drag or collision response, unlike Unity,
        /// whose Rigidbody falls under gravity by default.
        /// </summary>
        internal override void Tick() => transform.position = transform.position + velocity * Time.deltaTime;
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Drops y as Unity does, but applies no gravity and is stopped by no collider, unlike
        /// Unity's SimpleMove.
        /// </summary>
        public void SimpleMove(Vector3 speed) => transform.position = transform.position + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class AnimationState
    {
        public float speed = 1, length = 1;
        internal float time;
        internal bool playing;

        internal AnimationState Copy() => (AnimationState)MemberwiseClone();
    }

    // Named states made on first use; one plays at a time.
    public class Animation : Component
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// A name with no clip gets a new state here, unlike Unity, where the indexer gives null
        /// for a clip the Animation lacks.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState();

        public void Play(string name)
        {
            Stop();
            this[name].playing = true;
            this[name].time = 0;
        }

        public void CrossFade(string name)
        {
            // Switches at once with no blend, unlike Unity's gradual fade, and only when the state
            // is not already playing.
            if (!IsPlaying(name)) Play(name);
        }

        public void Stop()
        {
            foreach (var state in states.Values) state.playing = false;
        }

        public bool IsPlaying(string name) => this[name].playing && this[name].time < this[name].length;

        internal override void Tick()
        {
            foreach (var state in states.Values.Where(s => s.playing)) state.time += Time.deltaTime * state.speed;
        }

        protected override void Copied() => states = states.ToDictionary(p => p.Key, p => p.Value.Copy());
    }
}
