// Stand-in for the game engine's player loop, which these machines lack (not the engine's code):
// the host side that keeps the scene's objects and prefabs, builds scenes by name, takes input
// and runs frames of 0.02 s.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Call
        {
            internal MonoBehaviour owner;
            internal string name;
            internal float at;
            internal float every;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static string sceneToLoad;
        internal static string activeScene = "";
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        static int frame;
        const float Epsilon = 1e-4f;

        /// <summary>What GUI.Label drew in the last frame.</summary>
        public static IReadOnlyList<string> Labels { get; private set; } = new List<string>();

        public static bool QuitCalled => Application.quitCalled;

        /// <summary>SceneManager.LoadScene(name) clears the scene and calls build.</summary>
        public static void AddScene(string name, Action build) => builders[name] = build;

        /// <summary>An object kept out of the scene (no messages, not found by tag) for Instantiate to copy.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        public static void SetKey(KeyCode key, bool down)
        {
            if (down && Input.held.Add(key))
                Input.wentDown.Add(key);
            else if (!down)
                Input.held.Remove(key);
        }

        /// <summary>Calls the named method on every active behaviour, as a UI button's click does.</summary>
        public static void Send(string message)
        {
            // Every active behaviour that has a method of this name gets the call, whereas a Unity
            // button calls only the targets set on it.
            foreach (var behaviour in Behaviours())
                Send(behaviour, message);
        }

        public static void Frame()
        {
            frame++;
            // Time moves by a fixed deltaTime each frame whatever the wall-clock time, unlike
            // Unity, where it follows real time.
            Time.time = frame * Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started && b.gameObject.activeSelf))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            // FixedUpdate runs exactly once per frame here. Unity may run it zero or several times
            // per rendered frame.
            SendStarted("FixedUpdate");
            foreach (var body in Active().SelectMany(o => o.components.OfType<Rigidbody2D>()))
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            // Only Enter messages are sent, with no Stay or Exit as Unity has. Overlapping solid
            // bodies are not pushed apart, unlike Unity's physics.
            Contacts();
            if (Input.GetKeyDown(KeyCode.Mouse0) && Camera.main != null)
            {
                Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Every collider under the point gets OnMouseDown, where Unity gives it only to
                // the collider its ray hits first.
                foreach (var collider in Colliders().Where(c => c.Contains(point)))
                    SendAll(collider.gameObject, "OnMouseDown", null);
            }
            SendStarted("Update");
            RunDue();
            GUI.drawing = new List<string>();
            SendStarted("OnGUI");
            Labels = GUI.drawing;
            foreach (var gone in scene.Where(o => o.destroyAt <= Time.time + Epsilon).ToList())
                Remove(gone);
            if (sceneToLoad != null)
                Load();
            Input.wentDown.Clear();
        }

        static IEnumerable<GameObject> Active() => scene.Where(o => o.activeSelf).ToList();

        static List<MonoBehaviour> Behaviours() => Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static List<CircleCollider2D> Colliders() => Active().SelectMany(o => o.components.OfType<CircleCollider2D>()).ToList();

        static void SendStarted(string message)
        {
            foreach (var behaviour in Behaviours().Where(b => b.started))
                if (behaviour.gameObject.activeSelf)
                    Send(behaviour, message);
        }

        static void SendAll(GameObject target, string message, object argument)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, message, argument);
        }

        /// <summary>
        /// Calls a method found by name on any access level, with the argument if it takes one; an
        /// exception is logged and play goes on. Returns what the method returned.
        /// </summary>
        internal static object Send(Component target, string message, object argument = null)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + key.Item1.Name + "." + message);
                return null;
            }
        }

        /// <summary>
        /// Enter messages for pairs that begin to overlap this frame, where at least one has a
        /// Rigidbody2D: to both as triggers when either is one, else as collisions.
        /// </summary>
        static void Contacts()
        {
            var colliders = Colliders();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || Vector2.Distance(a.transform.position, b.transform.position) >= a.WorldRadius + b.WorldRadius
                        || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        SendAll(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                        SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            touching = now;
        }

        internal static Coroutine Run(Coroutine routine)
        {
            routines.Add(routine);
            Resume(routine);
            return routine;
        }

        static void Resume(Coroutine routine)
        {
            try
            {
                // Stopped while it ran, it stays stopped.
                routine.done = !routine.routine.MoveNext() || routine.done;
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message + " in coroutine of " + routine.owner.GetType().Name);
                routine.done = true;
            }
            if (routine.done)
                return;
            object yielded = routine.routine.Current;
            routine.waitingOn = yielded as Coroutine;
            routine.resumeAt = Time.time + (yielded is WaitForSeconds wait ? wait.seconds : 0);
            routine.resumeFrame = frame + 1;
        }

        static void RunDue()
        {
            foreach (var routine in routines.ToList())
                if (!routine.done && frame >= routine.resumeFrame && Time.time + Epsilon >= routine.resumeAt
                    && (routine.waitingOn == null || routine.waitingOn.done))
                    Resume(routine);
            routines.RemoveAll(r => r.done);
            foreach (var call in invokes.ToList())
                if (Time.time + Epsilon >= call.at && invokes.Contains(call))
                {
                    if (call.every < 0)
                        invokes.Remove(call);
                    else
                        call.at += call.every;
                    Send(call.owner, call.name);
                }
        }

        /// <summary>Deactivating or destroying an object ends its coroutines and invokes.</summary>
        internal static void EndRoutines(GameObject target)
        {
            foreach (var routine in routines.Where(r => r.owner.gameObject == target))
                routine.done = true;
            invokes.RemoveAll(call => call.owner.gameObject == target);
        }

        static void Remove(GameObject gone)
        {
            foreach (var child in gone.transform.children.ToList())
                Remove(child.gameObject);
            scene.Remove(gone);
            EndRoutines(gone);
        }

        static void Load()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (var gone in scene.ToList())
                Remove(gone);
            touching.Clear();
            activeScene = name;
            if (builders.TryGetValue(name, out var build))
                build();
            else
                Debug.Log("Scene '" + name + "' couldn't be loaded");
        }
    }
}
