// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that src/ and start/ use. Engine holds what the editor and the player would: the scenes and
// resources that start/ registers, and the frame loop that plays them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        static int count;
        internal int id = ++count;
        internal bool destroyed;
        public string name;

        // Destroyed objects compare equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o);
        }
        public override int GetHashCode()
        {
            return id;
        }
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation is ignored here, as transforms have none, unlike Unity, which applies
            // it to the clone.
            return Engine.Clone(original, position);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, position);
        }
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed in this stub; passing a component fails the cast,
            // where Unity removes just that component.
            Engine.doomed.Add((GameObject)obj);
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool self = true;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject() : this("New Game Object")
        {
        }
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public bool activeSelf
        {
            get { return self; }
        }
        public bool activeInHierarchy
        {
            get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            // Turning an object off sends no OnDisable here, which Unity does.
            self = value;
            if (!was && activeInHierarchy)
            {
                Engine.Wake(this);
            }
        }
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }
        internal Component AddComponent(Type type)
        {
            // The new component gets no Awake or OnEnable until its object is woken by a scene
            // load, a clone or SetActive, where Unity calls them inside AddComponent on an active
            // object.
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>()
        {
            // As in the engine, only a component or an interface can be asked for.
            if (!typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsInterface)
            {
                throw new ArgumentException(typeof(T).Name + " is not a component");
            }
            return components.OfType<T>().FirstOrDefault();
        }
        // Looks through inactive children too, so a hidden row's Text can be filled before it shows.
        public T GetComponentInChildren<T>()
        {
            return Tree().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.Live().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }
        public Transform transform
        {
            get { return go.transform; }
        }
        public string tag
        {
            get { return go.tag; }
        }
        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }
        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }
    }

    /// <summary>
    /// Position without rotation: a child's world position is its parent's plus its own local one.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // localScale is never applied, so a parent's scale leaves its children's world
            // positions unchanged, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public int childCount
        {
            get { return children.Count; }
        }
        public Transform GetChild(int index)
        {
            return children[index];
        }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = p;
            // A null parent throws here, while Unity moves the object to the scene's root.
            p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Timer { owner = this, routine = routine });
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The player loop, scenes and prefabs. A frame: FixedUpdate, physics contacts, Update, due Invokes
    /// and coroutines, LateUpdate, then deferred Destroy and a pending scene load.
    /// </summary>
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due, rate;
        }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static string pending;
        internal static int level;
        static int frames;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Registers a scene by the code that builds its objects; the build order gives loadedLevel.
        /// </summary>
        public static void Scene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }
        /// <summary>
        /// Replaces every object of the scene with the named scene's, then wakes those that are active.
        /// </summary>
        public static void Load(string name)
        {
            objects.ToList().ForEach(Kill);
            timers.Clear();
            contacts.Clear();
            pending = null;
            level = scenes.FindIndex(s => s.Key == name);
            Debug.Log("Load scene " + name);
            scenes[level].Value();
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
            {
                if (g.activeInHierarchy)
                {
                    Wake(g);
                }
            }
        }
        public static void Play(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++)
            {
                Frame();
            }
        }
        public static void Frame()
        {
            Time.time = ++frames * Time.fixedDeltaTime;
            Starts();
            Each("FixedUpdate");
            Physics();
            Starts();
            Each("Update");
            foreach (Timer t in timers.Where(t => t.due <= Time.time).ToList())
            {
                timers.Remove(t);
                if (!t.owner.go.activeInHierarchy)
                {
                    continue;
                }
                if (t.routine != null)
                {
                    Step(t);
                    continue;
                }
                if (t.rate > 0)
                {
                    t.due += t.rate;
                    timers.Add(t);
                }
                Call(t.owner, t.method);
            }
            Each("LateUpdate");
            foreach (GameObject g in doomed.ToList())
            {
                g.Tree().ToList().ForEach(Kill);
                if (g.transform.parent != null)
                {
                    g.transform.parent.children.Remove(g.transform);
                }
            }
            doomed.Clear();
            if (pending != null)
            {
                Load(pending);
            }
        }
        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => g.activeInHierarchy);
        }
        internal static void Step(Timer t)
        {
            if (t.routine.MoveNext())
            {
                WaitForSeconds wait = t.routine.Current as WaitForSeconds;
                t.due = Time.time + (wait == null ? 0 : wait.seconds);
                timers.Add(t);
            }
        }
        internal static void Wake(GameObject root)
        {
            foreach (GameObject g in root.Tree().Where(g => g.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    Call(b, "OnEnable");
                }
            }
        }
        internal static void Call(object target, string name, params object[] args)
        {
            MethodInfo m;
            if (!methods.TryGetValue((target.GetType(), name), out m))
            {
                m = methods[(target.GetType(), name)] = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (m != null)
            {
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
        static void Kill(GameObject g)
        {
            // Killing an object calls no OnDisable or OnDestroy, which Unity sends when an object
            // is destroyed or its scene unloaded.
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
        }
        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }
        // Start runs once, before the first FixedUpdate or Update, also for objects made in a Start.
        static void Starts()
        {
            for (List<MonoBehaviour> fresh; (fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0;)
            {
                foreach (MonoBehaviour b in fresh.Where(b => b.go.activeInHierarchy))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }
        static void Each(string method)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.go.activeInHierarchy))
            {
                Call(b, method);
            }
        }
        // Moves the bodies, then sends OnCollisionEnter2D for each new overlap of two colliders, one of
        // them with a body, and OnCollisionStay2D while it lasts.
        static void Physics()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Step();
            }
            // Each box once a step, sorted by its left edge so a sweep meets only the ones it may touch.
            var boxes = Object.FindObjectsOfType<Collider2D>().Select(c => (c, min: c.Min(), max: c.Max())).OrderBy(k => k.min.x).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count && boxes[j].min.x < boxes[i].max.x; j++)
                {
                    Collider2D a = boxes[i].c.id < boxes[j].c.id ? boxes[i].c : boxes[j].c, b = a == boxes[i].c ? boxes[j].c : boxes[i].c;
                    if (a.go != b.go && boxes[i].min.y < boxes[j].max.y && boxes[j].min.y < boxes[i].max.y && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null))
                    {
                        now.Add((a, b));
                    }
                }
            }
            // Only enter and stay are sent: a pair that stops touching gets no OnCollisionExit2D,
            // which Unity sends, and bodies are never pushed apart.
            foreach ((Collider2D a, Collider2D b) in now)
            {
                string message = contacts.Contains((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                Send(a, b, message);
                Send(b, a, message);
            }
            contacts = now;
        }
        static void Send(Collider2D to, Collider2D other, string message)
        {
            foreach (MonoBehaviour b in to.go.components.OfType<MonoBehaviour>().ToList())
            {
                Call(b, message, new Collision2D { transform = other.transform });
            }
        }
        /// <summary>
        /// Clones a hierarchy as the serializer does: new components, public and [SerializeField] fields
        /// copied, references into the original pointed at the clones, lists and arrays copied.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position)
        {
            GameObject root = original as GameObject ?? ((Component)original).go;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            // The root clone keeps the original's name, where Unity adds "(Clone)" to it.
            GameObject copy = Copy(root, map);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component))
            {
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    {
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
            }
            copy.transform.position = position ?? root.transform.position;
            if (copy.activeInHierarchy)
            {
                Wake(copy);
            }
            return map[original];
        }
        static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
        {
            GameObject c = new GameObject(g.name) { tag = g.tag, layer = g.layer, self = g.self };
            map[g] = c;
            map[g.transform] = c.transform;
            foreach (Component k in g.components.Where(k => !(k is Transform)))
            {
                map[k] = c.AddComponent(k.GetType());
            }
            foreach (Transform t in g.transform.children)
            {
                Copy(t.gameObject, map).transform.SetParent(c.transform, false);
            }
            return c;
        }
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object clone;
            if (value is Object o)
            {
                return map.TryGetValue(o, out clone) ? clone : o;
            }
            if (value is Array a)
            {
                Array b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++)
                {
                    b.SetValue(Remap(b.GetValue(i), map), i);
                }
                return b;
            }
            if (value is IList l)
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in l)
                {
                    n.Add(Remap(e, map));
                }
                return n;
            }
            // Any other reference, such as an instance of a plain serializable class, stays shared
            // with the original, where Unity's serializer gives the clone its own copy.
            return value;
        }
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }
        /// <summary>
        /// Keeps an asset under path; a prefab's objects leave the scene, so they get no calls.
        /// </summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject g)
            {
                List<GameObject> prefab = g.Tree().ToList();
                Engine.objects.RemoveAll(prefab.Contains);
            }
            assets[path] = asset;
        }
    }

    /// <summary>
    /// Kept as "key TAB value" lines in a file; PLAYERPREFS in the environment names another file.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(Path.GetTempPath(), "PlayerPrefs.txt");

        static Dictionary<string, string> Read()
        {
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }
        static void Set(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            // Every set is written to the file at once, where Unity keeps the preferences in
            // memory until Save or quit.
            File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
        }
        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }
        public static string GetString(string key)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : "";
        }
        public static int GetInt(string key)
        {
            int value;
            return int.TryParse(GetString(key), out value) ? value : 0;
        }
        public static void SetString(string key, string value)
        {
            Set(key, value);
        }
        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        OSXEditor,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }
        public static int loadedLevel
        {
            get { return Engine.level; }
        }
        public static string loadedLevelName
        {
            get { return Engine.scenes[Engine.level].Key; }
        }
        public static void LoadLevel(int index)
        {
            Engine.pending = Engine.scenes[index].Key;
        }
        public static void LoadLevel(string name)
        {
            Engine.pending = name;
        }
        public static void LoadLevelAsync(string name)
        {
            Engine.pending = name;
        }
        public static void OpenURL(string url)
        {
            // This only prints the link, while Unity opens it with the system.
            Debug.Log("Open URL " + url);
        }
        public static void ExternalCall(string functionName, params object[] args)
        {
            // This only prints the call, while Unity asks the hosting web page to run the named
            // JavaScript function.
            Debug.Log("Page call " + functionName + "(" + string.Join(", ", args) + ")");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Both steps stay at 0.02 seconds, so every frame is exactly one fixed step; in Unity a
        /// frame's time varies and may hold several fixed steps or none.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        /// <summary>
        /// It is writable here so the typed mouse command can move it, while Unity's is read-only.
        /// </summary>
        public static Vector3 mousePosition = new Vector3(400, 300);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>
    /// An orthographic camera on an 800x600 screen whose centre is the camera's position.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(); }
        }
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float unit = 2 * orthographicSize / 600;
            return new Ray { origin = transform.position + new Vector3((pos.x - 400) * unit, (pos.y - 300) * unit) };
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Any name gives a new shader in this stub, where Unity returns null for a shader it
            // cannot find.
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Dictionary<string, object> values = new Dictionary<string, object>();
        public Shader shader;

        public Material(Shader shader)
        {
            name = shader.name;
            this.shader = shader;
        }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            values = new Dictionary<string, object>(source.values);
        }
        public void SetFloat(string name, float value)
        {
            values[name] = value;
        }
        public void SetVector(string name, Vector4 value)
        {
            values[name] = value;
        }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool own;

        // The first read copies the shared material, so later changes stay on this renderer.
        public Material material
        {
            get
            {
                if (!own && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    own = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                own = true;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        Vector2 velocity;
        Vector2? target;

        public Vector2 position
        {
            get { return transform.position; }
        }
        public void AddRelativeForce(Vector2 force)
        {
            velocity += force * Time.fixedDeltaTime;
        }
        public void MovePosition(Vector2 position)
        {
            target = position;
        }
        internal void Step()
        {
            if (target != null)
            {
                transform.position = target.Value;
                velocity = Vector2.zero;
                target = null;
                return;
            }
            velocity += new Vector2(0, -9.81f * gravityScale * Time.fixedDeltaTime);
            transform.position = position + velocity * Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Every collider is taken as a box round its object's position.
    /// </summary>
    public abstract class Collider2D : Component
    {
        internal abstract Vector2 Size();

        public Bounds bounds
        {
            // Only the size is set and the centre stays at zero, where Unity gives the collider's
            // world centre.
            get { return new Bounds { size = Size() }; }
        }
        internal Vector2 Min()
        {
            return (Vector2)transform.position - Size() * 0.5f;
        }
        internal Vector2 Max()
        {
            return (Vector2)transform.position + Size() * 0.5f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size()
        {
            return size;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Size()
        {
            return new Vector2(2 * radius, 2 * radius);
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Collision2D
    {
        public Transform transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // Skips layer 2, "Ignore Raycast", as the default mask does; a ray starting inside a collider hits it.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            // The hit is the first collider in list order whose box the ray reaches, not the
            // nearest one that Unity returns.
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>().Where(c => c.go.layer != 2))
            {
                Vector2 min = c.Min(), max = c.Max();
                for (float d = 0; d <= distance; d += 0.05f)
                {
                    Vector2 p = origin + direction * d;
                    if (p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y)
                    {
                        return new RaycastHit2D { collider = c };
                    }
                }
            }
            return new RaycastHit2D();
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color white
        {
            get { return new Color { r = 1, g = 1, b = 1, a = 1 }; }
        }
        public static Color yellow
        {
            get { return new Color { r = 1, g = 0.92f, b = 0.016f, a = 1 }; }
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180;

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }
        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }
        public static float Clamp(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself is never returned, while Unity's float Range
            // includes it.
            return min + (float)rng.NextDouble() * (max - min);
        }
        public static int Range(int min, int max)
        {
            return min < max ? rng.Next(min, max) : min;
        }
        public static float RandomRange(float min, float max)
        {
            return Range(min, max);
        }
        public static int RandomRange(int min, int max)
        {
            return Range(min, max);
        }
        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0, 2 * (float)Math.PI), r = (float)Math.Sqrt(rng.NextDouble());
                return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
            }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }
        public static Vector2 right
        {
            get { return new Vector2(1, 0); }
        }
        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }
        public static float Distance(Vector2 a, Vector2 b)
        {
            return (a - b).magnitude;
        }
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float d = Distance(current, target);
            return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
        }
        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }
        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }
        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }
        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public Vector3(float x, float y) : this(x, y, 0)
        {
        }
        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }
        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }
        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pending = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}
