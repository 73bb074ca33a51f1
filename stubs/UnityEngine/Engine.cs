// Stand-in for the Unity engine: the player loop that steps the world a frame, its coroutines, physics and scenes.
// The example and the tests drive it; the scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static string sceneToLoad, sceneName = "";
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        private static long frame;
        private static double time;

        private class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public long frame;
            public double wakeAt;
            public bool stopped;

            public void Advance()
            {
                if (!body.MoveNext())
                {
                    stopped = true;
                    return;
                }
                frame = Engine.frame;
                wakeAt = body.Current is WaitForSeconds wait ? time + wait.seconds : time;
            }
        }

        // Scene files are not written: each scene is a builder that makes its objects in code.
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void Reset()
        {
            objects.Clear();
            destroying.Clear();
            routines.Clear();
            touching.Clear();
            sceneToLoad = null;
            sceneName = "";
            frame = 0;
            time = 0;
            Time.time = Time.deltaTime = 0;
            Input.Reset();
            Screen.SetResolution(1920, 1080, true);
            Application.hasQuit = false;
        }

        public static void Step(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)time;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                // Awake runs here, at the start of the first Step after the object is active,
                // while Unity calls it as soon as the component is added to an active object.
                if (!behaviour.awake && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Wake();
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.awake && !behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            // FixedUpdate is sent once per Step with the frame's deltaTime. Unity instead runs it
            // at a fixed timestep, zero or more times a frame, and Time.deltaTime reads
            // fixedDeltaTime inside it.
            Send("FixedUpdate");
            Physics(deltaTime);
            Send("Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    routine.stopped = true;
                }
                if (!routine.stopped && routine.frame < frame && time >= routine.wakeAt - 1e-6)
                {
                    routine.Advance();
                }
            }
            routines.RemoveAll(routine => routine.stopped);
            foreach (GameObject target in destroying)
            {
                Remove(target);
            }
            destroying.Clear();
            if (sceneToLoad != null)
            {
                foreach (GameObject target in objects.ToArray())
                {
                    if (!Kept(target))
                    {
                        Remove(target);
                    }
                }
                sceneName = sceneToLoad;
                sceneToLoad = null;
                scenes[sceneName]();
            }
            objects.RemoveAll(target => target.destroyed);
            Input.ClearEdges();
        }

        internal static void StartCoroutine(MonoBehaviour owner, string name, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, name = name, body = body };
            routines.Add(routine);
            routine.Advance();
        }

        // A coroutine that stops itself still finishes its step, up to its next yield.
        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine routine in routines)
            {
                if (routine.owner == owner && (name == null || routine.name == name))
                {
                    routine.stopped = true;
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject target in objects)
            {
                foreach (Component component in target.components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            return behaviours;
        }

        private static bool Runs(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && Runs(behaviour))
                {
                    behaviour.Call(message);
                }
            }
        }

        // Bodies move by their velocity; a collider on a body that begins to overlap another is told once a touch.
        private static void Physics(float deltaTime)
        {
            // Unlike Unity's 2D physics, there is no gravity, no collision response and no
            // isTrigger check here. Any new overlap of two enabled circles sends OnTriggerEnter2D
            // to both sides, and a Rigidbody2D counts only when it is on the collider's own
            // object, not on a parent.
            List<CircleCollider2D> colliders = new List<CircleCollider2D>();
            foreach (GameObject target in objects)
            {
                if (target.activeInHierarchy)
                {
                    Rigidbody2D body = target.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        target.transform.position = target.transform.position + (Vector3)body.velocity * deltaTime;
                    }
                    CircleCollider2D collider = target.GetComponent<CircleCollider2D>();
                    if (collider != null && collider.enabled)
                    {
                        colliders.Add(collider);
                    }
                }
            }
            HashSet<(CircleCollider2D, CircleCollider2D)> now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            foreach (CircleCollider2D a in colliders)
            {
                if (a.GetComponent<Rigidbody2D>() == null)
                {
                    continue;
                }
                foreach (CircleCollider2D b in colliders)
                {
                    if (b.gameObject == a.gameObject || now.Contains((b, a))
                        || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                    {
                        Touch(a.gameObject, b);
                        Touch(b.gameObject, a);
                    }
                }
            }
            touching = now;
        }

        private static void Touch(GameObject target, Collider2D other)
        {
            foreach (Component component in target.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    behaviour.Call("OnTriggerEnter2D", other);
                }
            }
        }

        private static bool Kept(GameObject target)
        {
            return target.kept || (target.transform.parent != null && Kept(target.transform.parent.gameObject));
        }

        private static void Remove(GameObject target)
        {
            foreach (GameObject part in target.Hierarchy())
            {
                part.destroyed = true;
                foreach (Component component in part.components)
                {
                    component.destroyed = true;
                }
            }
            target.transform.parent = null;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// In this stub a yield of WaitForEndOfFrame resumes the coroutine after Update of the next
    /// Step, like yield return null. Unity resumes it at the end of the same frame.
    /// </summary>
    public class WaitForEndOfFrame
    {
    }

    public enum KeyCode
    {
        None = 0,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    // The keyboard: the example and the tests press and release its keys.
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);

        public static void Press(KeyCode key)
        {
            if (held.Add(key))
            {
                pressed.Add(key);
            }
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key))
            {
                released.Add(key);
            }
        }

        internal static void ClearEdges()
        {
            pressed.Clear();
            released.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            ClearEdges();
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;

        /// <summary>
        /// The change applies at once here. Unity applies a resolution switch only when the current
        /// frame has finished, so width and height there keep their old values until then.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        // Set by Quit: the example's run stops on it.
        public static bool hasQuit { get; internal set; }

        /// <summary>
        /// Quit here only sets hasQuit and the run goes on. Unity's Quit closes the running player
        /// and is ignored in the editor.
        /// </summary>
        public static void Quit()
        {
            hasQuit = true;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// The message goes to standard output, while Unity writes it to its console and log file.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
