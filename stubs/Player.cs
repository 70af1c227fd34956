// Stand-in for the Unity engine, not Unity itself: the player loop that the host steps a frame at
// a time, scenes, Resources, PlayerPrefs, time, keys, Debug and Application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // The host's side of the engine: it registers scenes and assets, steps frames and sends
    // contacts.
    public static class UnityPlayer
    {
        public const float frame = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static bool building;
        internal static int active = -1, pending = -1;

        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        // An asset for Resources.Load; an object is taken out of the scene.
        public static void AddResource(string name, Object asset)
        {
            resources[name] = asset;
            if (asset is GameObject go) Remove(go);
        }

        // Reads the PlayerPrefs file back; PlayerPrefs.Save writes it.
        public static void LoadPrefs(string path)
        {
            PlayerPrefs.file = path;
            PlayerPrefs.values.Clear();
            if (!File.Exists(path)) return;
            foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
            {
                PlayerPrefs.values[f[1]] = f[0] == "int" ? int.Parse(f[2]) : f[0] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
            }
        }

        // The key goes down on the next frame.
        public static void PressKey(KeyCode key)
        {
            nextKeys.Add(key);
        }

        // Contacts come from the host: the trigger and the collision message, with the other collider.
        public static void Touch(GameObject target, Collider other)
        {
            if (!target.isOn) return;
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call("OnTriggerEnter", other);
                behaviour.Call("OnCollisionEnter", new Collision { collider = other });
            }
        }

        public static void Step()
        {
            keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();
            // deltaTime here is always 0.02 times timeScale, so with timeScale 0 time stands
            // still; Unity measures each frame's real length instead.
            Time.deltaTime = frame * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Running().Where(b => !b.started).ToList())
            {
                b.started = true;
                b.Call("Start");
            }
            // FixedUpdate runs exactly once per step, just before Update; Unity may run it zero or
            // several times in a frame to keep its fixed timestep.
            foreach (MonoBehaviour b in Running().Where(b => b.started).ToList()) if (Runs(b)) b.Call("FixedUpdate");
            foreach (MonoBehaviour b in Running().Where(b => b.started).ToList()) if (Runs(b)) b.Call("Update");
            Resume(r => !r.endOfFrame && Time.time >= r.resumeAt);
            Resume(r => r.endOfFrame);
            foreach (Object obj in destroyed.ToList()) Destroy(obj);
            destroyed.Clear();
            if (pending >= 0) Load();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += frame) Step();
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(Runs);
        }

        static bool Runs(MonoBehaviour b)
        {
            return b.enabled && !b.destroyed && b.gameObject.isOn;
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (MonoBehaviour b in objects.Where(g => g.isOn).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                foreach (Routine r in b.routines.Where(due).ToList()) if (!b.destroyed && b.gameObject.isOn) r.Advance(b);
            }
        }

        // Awake once, then OnEnable, or OnDisable, down the hierarchy.
        internal static void Activation(GameObject go, bool on)
        {
            if (go.isOn == on) return;
            go.isOn = on;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.isOn != on) return;
                if (on && !b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
                if (b.enabled && go.isOn == on) b.Call(on ? "OnEnable" : "OnDisable");
                if (!on) b.routines.Clear();
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (go.isOn == on && (!on || child.gameObject.activeSelf)) Activation(child.gameObject, on);
            }
        }

        /// <summary>
        /// Destroying here calls OnDisable only; Unity also sends OnDestroy, which this stub never
        /// does.
        /// </summary>
        static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                Activation(go, false);
                go.transform.parent = null;
                Remove(go);
            }
            else if (obj is Component c && !c.destroyed)
            {
                if (c is MonoBehaviour b && b.enabled && c.gameObject.isOn) b.Call("OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void Remove(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Remove(child.gameObject);
        }

        static void Load()
        {
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Destroy(root);
            active = pending;
            pending = -1;
            building = true;
            scenes[active].build();
            building = false;
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && g.activeSelf).ToList()) Activation(root, true);
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field, private ones included, is copied; Unity's Instantiate
                    // copies only serialized fields.
                    foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
            }
            if (copy.activeSelf) Activation(copy, true);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            go.transform.parent = parent;
            go.transform.position = original.transform.position;
            go.transform.rotation = original.transform.rotation;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        // References into the copied hierarchy point at the copies, as the engine does.
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (value is Object[] array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array[i], map), i);
                return copy;
            }
            // A list field is passed on as the same list object, shared by original and copy, with
            // its elements not remapped; Unity gives the copy its own list.
            return value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return UnityPlayer.keys.Contains(key);
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return UnityPlayer.resources.TryGetValue(path, out Object asset) ? asset : null;
        }
    }

    // Kept in memory; Save writes the file that the host named with UnityPlayer.LoadPrefs.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.OrderBy(p => p.Key).Select(p =>
                (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Writes to standard output, where the tests read it, instead of Unity's console and
            // log.
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            // Unity logs this at error level; this stub only prefixes the text with "Error: ".
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // Only prints the URL; Unity hands it to the system to open.
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            // Only prints; Unity's Quit ends the player.
            Console.WriteLine("Application.Quit");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            // Every Scene value, whatever its buildIndex, gives the same roots; Unity gives only
            // those of that one scene.
            return UnityPlayer.objects.Where(g => g.transform.parent == null && !g.keep).ToArray();
        }
    }

    public static class SceneManager
    {
        // Carried out at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            UnityPlayer.pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            UnityPlayer.pending = UnityPlayer.scenes.First(s => s.Value.name == sceneName).Key;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = UnityPlayer.active, name = UnityPlayer.active < 0 ? "" : UnityPlayer.scenes[UnityPlayer.active].name };
        }
    }
}
