// Stand-in for Unity: the player loop (frames, objects, layouts, 2D physics), Resources, Application, Input, Time,
// Screen, Camera, Debug, Random, JsonUtility, HeaderAttribute and UnityEngine.SceneManagement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<(MonoBehaviour, IEnumerator)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static List<GameObject> destroys = new List<GameObject>();
        internal static bool building;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        //one frame: Start, physics, Update, coroutines, Destroy, scene load
        public static void Frame()
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is MonoBehaviour behaviour && !behaviour.started && Runs(behaviour, false))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            // Physics runs once per frame with Time.deltaTime here, while Unity steps it at
            // fixedDeltaTime, zero or more times a frame, before Update.
            Physics();
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour && Runs(behaviour, true))
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (var coroutine in coroutines.ToArray())
            {
                // Whatever a coroutine yields, it resumes next frame; Unity honours yielded waits
                // such as WaitForSeconds instead.
                if (coroutines.Contains(coroutine) && !coroutine.Item2.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (GameObject obj in destroys.ToArray())
            {
                DestroyNow(obj);
            }
            destroys.Clear();
            SceneManager.LoadPending();
            Input.EndFrame();
        }

        static bool Runs(MonoBehaviour behaviour, bool started)
        {
            return behaviour.started == started && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Call(Component component, string method, params object[] args)
        {
            var key = (component.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                methods[key] = info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                info?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                //as the engine does: log it and go on
                Debug.Log(e);
            }
        }

        //Awake for each component of an active object that has not woken, children too
        internal static void Wake(GameObject obj)
        {
            foreach (Component component in obj.GetComponentsInChildren<Component>(false))
            {
                if (!component.awoken && component.gameObject.activeInHierarchy)
                {
                    component.awoken = true;
                    Call(component, "Awake");
                }
            }
        }

        /// <summary>
        /// No OnDestroy is sent here, while Unity sends it to the behaviours of a destroyed object
        /// that had been active.
        /// </summary>
        internal static void DestroyNow(GameObject obj)
        {
            foreach (Transform child in obj.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            obj.transform.SetParent(null);
            obj.destroyed = true;
            objects.Remove(obj);
            foreach (Component component in obj.components)
            {
                component.destroyed = true;
                components.Remove(component);
            }
            coroutines.RemoveAll(c => c.Item1.destroyed);
        }

        //builds a layout: one object a line, two spaces of indent a child; returns its objects in line order
        internal static List<GameObject> Build(string layout, Transform parent)
        {
            var built = new List<GameObject>();
            var lines = new List<GameObject>();
            var references = new List<Action>();
            building = true;
            foreach (string line in layout.Split('\n').Where(l => l.Trim().Length > 0))
            {
                string[] words = line.Trim().Split(' ');
                int depth = (line.Length - line.TrimStart().Length) / 2;
                GameObject obj = new GameObject(words[0]);
                lines.RemoveRange(depth, lines.Count - depth);
                obj.transform.SetParent(depth == 0 ? parent : lines[depth - 1].transform);
                lines.Add(obj);
                Transform root = lines[0].transform;
                Component last = null;
                foreach (string word in words.Skip(1))
                {
                    if (word[0] == '#')
                    {
                        obj.tag = word.Substring(1);
                    }
                    else if (word[0] == '@')
                    {
                        obj.transform.position = ParseVector(word.Substring(1));
                    }
                    else if (word.Contains('='))
                    {
                        string[] pair = word.Split('=', 2);
                        FieldInfo field = last.GetType().GetField(pair[0]);
                        Component target = last;
                        if (typeof(Object).IsAssignableFrom(field.FieldType))
                        {
                            references.Add(() => field.SetValue(target, Reference(root.Find(pair[1]), field.FieldType)));
                        }
                        else
                        {
                            field.SetValue(target, Parse(pair[1], field.FieldType));
                        }
                    }
                    else
                    {
                        last = obj.AddComponent(FindType(word));
                    }
                }
                built.Add(obj);
            }
            references.ForEach(set => set());
            building = false;
            foreach (GameObject obj in built.Where(o => o.transform.parent == parent))
            {
                Wake(obj);
            }
            return built;
        }

        static Object Reference(Transform found, Type type)
        {
            return type == typeof(GameObject) ? found.gameObject : (Object)found.gameObject.components.First(type.IsInstanceOfType);
        }

        static object Parse(string value, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            if (type == typeof(Vector2))
            {
                return (Vector2)ParseVector(value);
            }
            if (type == typeof(Vector3))
            {
                return ParseVector(value);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        static Vector3 ParseVector(string value)
        {
            float[] f = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).Concat(new float[] { 0 }).ToArray();
            return new Vector3(f[0], f[1], f[2]);
        }

        //a component type by its simple name, from the engine and the assemblies that use it
        static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type type))
            {
                types[name] = type = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a == typeof(Engine).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                    .SelectMany(a => a.GetTypes())
                    .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            }
            return type;
        }

        //bodies fall and move, solid bodies going down rest on solid colliders without a body; triggers enter once
        static void Physics()
        {
            BoxCollider2D[] colliders = components.OfType<BoxCollider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
            foreach (Rigidbody2D rb in components.OfType<Rigidbody2D>().Where(rb => rb.gameObject.activeInHierarchy).ToArray())
            {
                rb.velocity.y -= 9.81f * rb.gravityScale * Time.deltaTime;
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
                BoxCollider2D own = rb.GetComponent<BoxCollider2D>();
                // Only falling bodies are stopped here, by solid colliders that have no body, and
                // they snap onto the top. Unity's solver also separates bodies sideways, upward
                // and from each other.
                if (own == null || !own.enabled || own.isTrigger || rb.velocity.y > 0)
                {
                    continue;
                }
                foreach (BoxCollider2D ground in colliders.Where(c => !c.isTrigger && !c.GetComponent<Rigidbody2D>() && c.Overlaps(own)))
                {
                    rb.transform.position.y = ground.transform.position.y + (ground.size.y + own.size.y) / 2;
                    rb.velocity = Vector2.zero;
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            // Only OnTriggerEnter2D is sent; Unity also sends OnTriggerStay2D and OnTriggerExit2D,
            // and OnCollisionEnter2D for solid contacts.
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)))
            {
                foreach (var (self, other) in new[] { (a, b), (b, a) })
                {
                    if (self.enabled && self.gameObject.activeInHierarchy)
                    {
                        foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>())
                        {
                            Call(behaviour, "OnTriggerEnter2D", other);
                        }
                    }
                }
            }
            touching = now;
        }
    }

    public static class Resources
    {
        //GameObject: a prefab from its layout file; AudioClip: where the .wav exists
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (typeof(T) == typeof(GameObject) && File.Exists(file + ".txt"))
            {
                return new GameObject(name, File.ReadAllText(file + ".txt")) as T;
            }
            if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav"))
            {
                return new AudioClip { name = name } as T;
            }
            return null;
        }
    }

    public static class Application
    {
        public static bool isQuitting;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Program");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            // Only the flag is raised, for the frame loop to check; Unity closes the player.
            isQuitting = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held, down, up;

        public static bool GetMouseButton(int button)
        {
            // The button argument is ignored here, so every button reads as the left one, unlike
            // Unity.
            return held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up;
        }

        //stand-in setter: presses or releases the left button for the next frame
        public static void SetMouseButton(bool pressed)
        {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
        }

        internal static void EndFrame()
        {
            down = up = false;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime
        {
            // This is a fixed sixtieth of a second scaled by timeScale, so a timeScale of 0.5
            // gives 1/120; Unity measures the real frame time.
            get { return timeScale / 60; }
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            // This returns the first Camera on an active object, enabled or not and whatever its
            // tag; Unity wants an enabled camera tagged MainCamera.
            get { return Object.FindObjectOfType<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // This models an unrotated orthographic camera: at 1280 by 720 and size 5, pixel
            // (1280, 720) lands 8.89 right of and 5 above the camera.
            float unit = 2 * orthographicSize / Screen.height;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        /// <summary>
        /// The seed is fixed at 1, so every run draws the same sequence; Unity seeds differently
        /// each run.
        /// </summary>
        static System.Random random = new System.Random(1);

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility skips.
        /// </summary>
        static System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;

        public GameObject[] GetRootGameObjects()
        {
            return Engine.objects.Where(obj => obj.transform.parent == null && !obj.kept).ToArray();
        }
    }

    public static class SceneManager
    {
        static List<(string name, string layout)> scenes = new List<(string, string)>();
        static int active = -1, pending = -1;

        //stand-in setter: registers a scene's layout in build order
        public static void AddScene(string name, string layout)
        {
            scenes.Add((name, layout));
        }

        public static void LoadScene(string sceneName)
        {
            // An unknown name gives index -1, which leaves nothing pending, so the call silently
            // does nothing; Unity logs an error.
            LoadScene(scenes.FindIndex(s => s.name == sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active, name = scenes[active].name };
        }

        internal static void LoadPending()
        {
            if (pending < 0)
            {
                return;
            }
            foreach (GameObject root in new Scene().GetRootGameObjects())
            {
                Engine.DestroyNow(root);
            }
            active = pending;
            pending = -1;
            Engine.Build(scenes[active].layout, null);
        }
    }
}
