// Stand-in for the Unity engine: objects, the transform hierarchy, the script lifecycle, coroutines, scenes,
// input and the frame loop that the host (example/) drives. Only the members the game and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        // Unity's null rules: a destroyed object is null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? (b && ReferenceEquals(a, b)) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        static GameObject Owner(Object obj) => (obj as GameObject) ?? ((Component)obj).gameObject;
        public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((Owner(obj), Time.time + t));
        public static void DontDestroyOnLoad(Object target) => Owner(target).kept = true;
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();

        /// <summary>Clones the whole hierarchy; references inside it point at the clones. The clone is live at once.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            var made = new List<Component>();
            GameObject copy = Copy(original, map, made);
            foreach (Component c in made)
                Remap(c, map);
            copy.name = original.name + "(Clone)";
            copy.transform.parentTransform = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Live(copy);
            Host.Awake(copy);
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<object, object> map, List<Component> made)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            go.components.Clear();
            map[source] = go;
            foreach (Component c in source.components)
            {
                var clone = (Component)c.MemberwiseClone();
                if (clone is MonoBehaviour b)
                    b.awoken = b.started = false;
                map[c] = clone;
                made.Add(clone);
                go.components.Add(clone);
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, map, made);
            return go;
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out object clone))
                        f.SetValue(c, clone);
                    else if (value is IList)
                    {
                        // Each clone gets its own list, as Unity deserializes one for it.
                        var own = (IList)(value is Array a ? a.Clone() : Activator.CreateInstance(value.GetType(), value));
                        for (int i = 0; i < own.Count; i++)
                            if (own[i] is Object e && map.TryGetValue(e, out object m))
                                own[i] = m;
                        f.SetValue(c, own);
                    }
                }
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelf = true, live, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            // Outside a scene build the new object is neither pending nor listed, so it is never
            // updated or found, unlike Unity, where a new GameObject joins the active scene at
            // once.
            if (Host.building)
                Host.pending.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && live)
                Host.Awake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (live)
                Host.Awake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that nothing uses gives an empty array here, and null from FindGameObjectWithTag,
        /// unlike Unity, which throws for a tag not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Position and a turn about z, local to the parent; the world values follow the parent's.</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 local;
        float angle;

        float worldAngle => angle + (parentTransform ? parentTransform.worldAngle : 0);

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float r = degrees * MathF.PI / 180, cos = MathF.Cos(r), sin = MathF.Sin(r);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }

        public Vector3 position
        {
            get => parentTransform ? parentTransform.position + Turn(local, parentTransform.worldAngle) : local;
            set => local = parentTransform ? Turn(value - parentTransform.position, -parentTransform.worldAngle) : value;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, worldAngle);
            set => angle = value.z - (parentTransform ? parentTransform.worldAngle : 0);
        }

        public Vector3 up
        {
            get => Turn(new Vector3(0, 1, 0), worldAngle);
            set => rotation = Quaternion.Euler(0, 0, MathF.Atan2(-value.x, value.y) * 180 / MathF.PI);
        }

        /// <summary>Setting it keeps the world position and turn.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield now; the rest runs after the Updates of later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            Host.routines.Add(c);
            Host.Step(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int frame;
        internal float at;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame is fixed at 0.02 seconds, unlike Unity, where deltaTime is the measured time
        /// since the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time;
    }

    public enum KeyCode { P }

    /// <summary>The host sets the axes and the held buttons and keys for each frame.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> heldBefore = new HashSet<string>();
        /// <summary>
        /// An axis the host did not set reads 0, and values come back exactly as typed, unlike
        /// Unity, which throws for an axis not set up in the input manager and smooths GetAxis.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !heldBefore.Contains(buttonName);
        /// <summary>
        /// Only P exists here, and it reads the held word "P" from the host rather than a keyboard
        /// key as in Unity.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// A name missing from the build list gives -1, which leaves no load pending, so nothing
        /// happens; Unity logs an error instead.
        /// </summary>
        public static void LoadLevel(string name) => Host.load = Host.BuildIndex(name);
        public static void Quit() => Host.quit = true;
    }

    /// <summary>The engine's side that the host drives: the build list, prefabs, opening a scene and running frames.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>(), pending = new List<GameObject>();
        internal static readonly List<(GameObject go, float at)> destroys = new List<(GameObject, float)>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static bool building;
        internal static int load = -1, active, frame;
        public static bool quit;
        public static GameObject selected;

        public static void Scene(string name, Action build) => scenes.Add((name, build));

        internal static int BuildIndex(string name) => scenes.FindIndex(s => s.name == name);

        /// <summary>Marks an object made while a scene is built as a template: never live, never found.</summary>
        public static GameObject Prefab(GameObject template)
        {
            pending.Remove(template);
            return template;
        }

        /// <summary>Opens a scene as a fresh start does: nothing of before is kept.</summary>
        public static void Open(string name)
        {
            objects.ForEach(g => g.kept = false);
            quit = false;
            Load(BuildIndex(name));
        }

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            var scripts = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
            foreach (MonoBehaviour b in scripts)
                if (!b.started && Running(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in scripts)
                if (b.started && Running(b))
                    Send(b, "Update");
            Physics2D.Step();
            foreach (Coroutine c in routines.ToList())
                if (!Running(c.owner))
                    routines.Remove(c);
                else if (c.frame < frame && Time.time >= c.at - 1e-4f)
                    Step(c);
            foreach (var d in destroys.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                Kill(d.go);
            }
            if (load >= 0)
                Load(load);
            Input.heldBefore = new HashSet<string>(Input.held);
        }

        static bool Running(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

        internal static void Step(Coroutine c)
        {
            try
            {
                c.frame = frame;
                // Any yielded value other than WaitForSeconds resumes the routine on the next
                // frame, whereas Unity would wait on a nested coroutine or an end-of-frame yield.
                if (!c.routine.MoveNext())
                    routines.Remove(c);
                else
                    c.at = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            }
            catch (Exception e)
            {
                routines.Remove(c);
                Console.Error.WriteLine(e);
            }
        }

        /// <summary>Calls a message by name, as Unity does, private or not; one parameter takes the argument.</summary>
        internal static void Send(MonoBehaviour b, string message, object argument = null)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static List<GameObject> Tree(GameObject root) =>
            root.transform.children.ToList().SelectMany(t => Tree(t.gameObject)).Prepend(root).ToList();

        internal static void Live(GameObject root)
        {
            foreach (GameObject g in Tree(root))
            {
                g.live = true;
                objects.Add(g);
            }
        }

        internal static void Awake(GameObject root)
        {
            foreach (GameObject g in Tree(root).Where(g => g.activeInHierarchy))
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken && b)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
        }

        /// <summary>
        /// Destroyed objects get no OnDisable or OnDestroy message here, though Unity sends both,
        /// and SetActive sends no OnEnable or OnDisable either.
        /// </summary>
        static void Kill(GameObject root)
        {
            if (root.destroyed)
                return;
            root.transform.parent?.children.Remove(root.transform);
            foreach (GameObject g in Tree(root))
            {
                g.destroyed = true;
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
        }

        /// <summary>Drops every object not kept by DontDestroyOnLoad, builds the scene, then wakes it whole.</summary>
        static void Load(int index)
        {
            load = -1;
            foreach (GameObject g in objects.Where(g => !g.transform.parent && !g.kept).ToList())
                Kill(g);
            active = index;
            pending.Clear();
            building = true;
            scenes[index].build();
            building = false;
            var roots = pending.Where(g => !g.transform.parent).ToList();
            roots.ForEach(Live);
            roots.ForEach(Awake);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.load = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.active };
    }
}
