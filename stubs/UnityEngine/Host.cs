// A stand-in for the game engine, which can't be had here. Not engine API: the small host that runs
// the scenes in the engine's place: scene builders by number, frames, input, wheel readings and
// collisions, and what was drawn, opened and logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static int? pendingLevel;
        internal static string click;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<KeyCode, int> keysHeld = new Dictionary<KeyCode, int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The labels and buttons drawn in the last OnGUI pass: a button by its text, or its style's name.</summary>
        public static readonly List<(string kind, string text)> Drawn = new List<(string kind, string text)>();
        public static readonly List<string> Urls = new List<string>();
        public static readonly List<string> Log = new List<string>();

        public static IReadOnlyDictionary<string, int> Prefs => PlayerPrefs.values;

        /// <summary>The active objects of the scene.</summary>
        public static IEnumerable<GameObject> Active() => scene.Where(o => o.activeSelf).ToList();

        public static void Register(int level, Action build) => builders[level] = build;

        public static void Load(int level)
        {
            pendingLevel = level;
            LoadPending();
        }

        /// <summary>In the next OnGUI pass the first button of that name returns true, once.</summary>
        public static void Click(string name) => click = name;

        public static void Press(KeyCode key, int frames)
        {
            keysDown.Add(key);
            keysHeld[key] = frames;
        }

        public static void SetAxis(string name, float value) => axes[name] = value;

        public static void SetWheels(float rpm, float sidewaysSlip)
        {
            foreach (WheelCollider wheel in Active().SelectMany(o => o.components).OfType<WheelCollider>())
            {
                wheel.rpm = rpm;
                wheel.slip.sidewaysSlip = sidewaysSlip;
            }
        }

        /// <summary>
        /// Both objects get OnCollisionEnter. The contact is a's mesh vertex nearest b (a's position
        /// without a mesh); each side's normal points from the other towards itself.
        /// </summary>
        public static void Collide(GameObject a, GameObject b, float speed)
        {
            MeshFilter filter = a.GetComponent<MeshFilter>();
            Vector3 point = filter
                ? filter.mesh.vertices.Select(a.transform.TransformPoint).OrderBy(p => (p - b.transform.position).sqrMagnitude).First()
                : a.transform.position;
            Hit(a, b, point, speed);
            Hit(b, a, point, speed);
        }

        static void Hit(GameObject self, GameObject other, Vector3 point, float speed)
        {
            Vector3 normal = (self.transform.position - other.transform.position).normalized;
            Collision collision = new Collision
            {
                gameObject = other,
                contacts = new[] { new ContactPoint { point = point, normal = normal } },
                relativeVelocity = normal * speed
            };
            foreach (MonoBehaviour behaviour in self.components.OfType<MonoBehaviour>().ToList())
                behaviour.Send("OnCollisionEnter", collision);
        }

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                if (behaviour.Send("Start") is IEnumerator routine)
                    Run(behaviour, routine);
            }
            // FixedUpdate runs exactly once per frame here, whatever deltaTime is. The engine runs
            // it on a fixed timestep, zero or more times per frame.
            Send("FixedUpdate");
            Send("Update");
            Resume(false);
            Send("LateUpdate");
            Drawn.Clear();
            // OnGUI is called once per frame here. The engine calls it at least twice per frame,
            // for layout and repaint, and again for each input event.
            Send("OnGUI");
            Resume(true);
            foreach (Object obj in doomed.ToList())
                Remove(obj);
            doomed.Clear();
            if (pendingLevel != null)
                LoadPending();
            click = null;
            keysDown.Clear();
            foreach (KeyCode key in keysHeld.Keys.ToList())
                if (--keysHeld[key] <= 0)
                    keysHeld.Remove(key);
        }

        public static void Reset()
        {
            foreach (GameObject obj in scene.ToList())
                Remove(obj);
            builders.Clear();
            routines.Clear();
            doomed.Clear();
            pendingLevel = null;
            click = null;
            keysDown.Clear();
            keysHeld.Clear();
            axes.Clear();
            Drawn.Clear();
            Urls.Clear();
            Log.Clear();
            PlayerPrefs.values.Clear();
            Time.time = 0;
            frame = 0;
            Application.loadedLevel = 0;
        }

        static List<MonoBehaviour> Behaviours() =>
            Active().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
                if (behaviour && behaviour.gameObject.activeSelf)
                    behaviour.Send(message);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body });

        internal static void Stop(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext())
                return;
            routine.frame = frame;
            routine.until = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(routine);
        }

        // Null and WaitForSeconds resume after Update from the next frame on; WaitForEndOfFrame after OnGUI.
        static void Resume(bool endOfFrame)
        {
            routines.RemoveAll(r => !r.owner);
            // A routine whose object is inactive only waits here and resumes once the object is
            // active again. The engine instead stops an object's coroutines when the object is
            // deactivated.
            foreach (Routine routine in routines.ToList())
                if (routine.owner.gameObject.activeSelf && routine.body.Current is WaitForEndOfFrame == endOfFrame
                    && (endOfFrame || routine.frame < frame && Time.time >= routine.until))
                    Step(routine);
        }

        static void Remove(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                scene.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            else
                ((Component)obj).gameObject.components.Remove((Component)obj);
            obj.destroyed = true;
        }

        // Every object not kept by DontDestroyOnLoad is destroyed, then the scene is built.
        static void LoadPending()
        {
            int level = pendingLevel.Value;
            pendingLevel = null;
            foreach (GameObject obj in scene.Where(o => !o.kept).ToList())
                Remove(obj);
            Application.loadedLevel = level;
            builders[level]();
        }
    }
}
