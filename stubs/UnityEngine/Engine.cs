// A stand-in for the Unity engine: the frame loop, input, physics triggers, scenes, resources and
// the small services (time, screen, application, player prefs, debug) that the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The stand-in's loop, driven by the host one frame at a time.</summary>
    public static class Engine
    {
        public const float fixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();

        /// <summary>The keys held during the next frames, by Unity's key names; the host sets them.</summary>
        public static readonly HashSet<string> keys = new HashSet<string>();
        /// <summary>The object under the mouse (it needs a collider), and whether the left button is held.</summary>
        public static GameObject mouseTarget;
        public static bool mouseButton;
        /// <summary>Set by Application.Quit; the host ends its loop.</summary>
        public static bool quit;

        internal static HashSet<string> keysDown = new HashSet<string>();
        internal static bool mouseDown;
        static HashSet<string> lastKeys = new HashSet<string>();
        static bool lastButton;
        static GameObject hovered, pressed;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static IEnumerable<GameObject> InScene => objects.Where(o => o.activeInHierarchy).ToList();

        /// <summary>Keeps an object and its children outside the scene, as a prefab: never started or updated.</summary>
        public static GameObject Hold(GameObject prefab)
        {
            prefab.held = true;
            return prefab;
        }

        public static void Frame()
        {
            keysDown = new HashSet<string>(keys.Except(lastKeys));
            mouseDown = mouseButton && !lastButton;

            Start();
            Mouse();
            Triggers();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled)
                    Call(b, "Update");

            RemoveDestroyed();
            Screen.EndOfFrame();
            lastKeys = new HashSet<string>(keys);
            lastButton = mouseButton;
            SceneManagement.SceneManager.EndOfFrame();
        }

        // Each frame, and as a new scene loads (with RemoveDestroyed), so a scene is first seen after its Start.
        internal static void Start()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        internal static void RemoveDestroyed()
        {
            foreach (Object o in toDestroy.ToList())
                Remove(o);
            toDestroy.Clear();
        }

        static List<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).ToList();

        /// <summary>
        /// Unity finds the object under the mouse by a raycast from the camera; in this stub the
        /// host names it, and it counts only if active, with a collider, and not on layer 2 (Ignore
        /// Raycast).
        /// </summary>
        static bool Clickable(GameObject o) => o && o.activeInHierarchy && o.layer != 2 && o.GetComponent<Collider>() != null;

        static void Mouse()
        {
            GameObject over = Clickable(mouseTarget) ? mouseTarget : null;
            if (over != hovered)
            {
                if (hovered) Send(hovered, "OnMouseExit");
                hovered = over;
                if (over) Send(over, "OnMouseEnter");
            }
            if (mouseDown && over)
            {
                pressed = over;
                Send(over, "OnMouseDown");
            }
            if (!mouseButton && lastButton && pressed)
                Send(pressed, "OnMouseUp");
            if (!mouseButton) pressed = null;
        }

        static void Triggers()
        {
            List<Collider> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            var body = colliders.ToDictionary(c => c, c => c.GetComponentInParent<Rigidbody>());
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Unity sends trigger messages only when one of the pair has a Rigidbody; this
                    // stub needs only one trigger collider and an overlap.
                    if (!(a.isTrigger || b.isTrigger) || (body[a] != null && body[a] == body[b]) || !a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                        Pair(a, b, "OnTriggerEnter");
                    Pair(a, b, "OnTriggerStay");
                }
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && body.ContainsKey(a) && body.ContainsKey(b))
                    Pair(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Pair(Collider a, Collider b, string message)
        {
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Messages reach the private methods of every behaviour on the object, as Unity's do.
        internal static void Send(GameObject target, string message, object argument = null)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                Call(b, message, argument);
        }

        static void Call(MonoBehaviour b, string name, object argument = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        static void Remove(Object o)
        {
            if (o is GameObject g)
            {
                g.transform.Detach();
                Destroy(g);
            }
            else if (o is Component c && c.gameObject)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void Destroy(GameObject g)
        {
            foreach (Transform child in g.transform)
                Destroy(child.gameObject);
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        internal static void ClearScene()
        {
            foreach (GameObject g in objects)
                if (!g.held)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
            objects.Clear();
            toDestroy.Clear();
            touching.Clear();
            hovered = pressed = mouseTarget = null;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Here deltaTime is always 0.02 times timeScale, e.g. 0.01 at scale 0.5, while in Unity it
        /// is the measured time of the last frame.
        /// </summary>
        public static float deltaTime => Engine.fixedStep * timeScale;
    }

    public static class Input
    {
        public static bool GetKey(string name) => Engine.keys.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLower());
        public static bool GetKeyDown(string name) => Engine.keysDown.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());
        /// <summary>
        /// Only button 0 ever reads as pressed in this stub, while Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
    }

    public static class Screen
    {
        static Resolution size = new Resolution { width = 1024, height = 768 };
        static Resolution? nextSize;
        static bool full;
        static bool? nextFull;

        public static int width => size.width;
        public static int height => size.height;
        /// <summary>
        /// Always 1920 by 1080 here, while Unity reports the display's own resolution.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
        // Both changes take effect at the end of the frame, as Unity's do.
        public static bool fullScreen { get => full; set => nextFull = value; }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            nextSize = new Resolution { width = width, height = height };
            nextFull = fullscreen;
        }

        internal static void EndOfFrame()
        {
            size = nextSize ?? size;
            full = nextFull ?? full;
            nextSize = null;
            nextFull = null;
        }
    }

    public static class Application
    {
        public static bool isEditor { get; set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Only logs the address in this stub, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in a plain file of key=value lines beside the program; a test may point path elsewhere.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> all = Read();
            all[key] = value;
            File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Reads the Resources folder beside the program; art is a blank placeholder, a prefab a named placeholder.</summary>
    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path, Type type)
        {
            string full = Path.Combine(Root, path);
            return Files(Path.GetDirectoryName(full), type).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)).Select(f => Make(f, type)).FirstOrDefault();
        }

        public static T[] LoadAll<T>(string path) where T : Object => Files(Path.Combine(Root, path), typeof(T)).Select(f => (T)Make(f, typeof(T))).ToArray();

        static IEnumerable<string> Files(string folder, Type type)
        {
            if (!Directory.Exists(folder)) return new string[0];
            string[] images = { ".png", ".jpg" };
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Where(f =>
                type == typeof(TextAsset) ? f.EndsWith(".txt") : type == typeof(Sprite) ? images.Contains(Path.GetExtension(f)) : type == typeof(GameObject));
        }

        static Object Make(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (type == typeof(TextAsset)) return new TextAsset(File.ReadAllText(file)) { name = name };
            if (type == typeof(Sprite)) return new Sprite { name = name };
            return Engine.Hold(new GameObject(name));
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string property, Texture texture) => textures[property] = texture;
        public Texture GetTexture(string property) => textures.TryGetValue(property, out Texture t) ? t : null;
    }

    public class Renderer : Component
    {
        Material shared;
        public Material material => shared ??= new Material();
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Moves at once in this stub, while Unity applies MovePosition and MoveRotation during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual Vector3 Center => Vector3.zero;
        internal virtual Vector3 Size => Vector3.one;

        // The collider's box, from the transform's position and lossyScale.
        (Vector3 min, Vector3 max) Box()
        {
            // The box ignores rotation and stays aligned with the world axes, unlike Unity's box
            // colliders, which turn with their transform.
            Vector3 s = transform.lossyScale, c = transform.position + new Vector3(Center.x * s.x, Center.y * s.y, Center.z * s.z);
            Vector3 h = new Vector3(Math.Abs(Size.x * s.x), Math.Abs(Size.y * s.y), Math.Abs(Size.z * s.z)) * 0.5f;
            return (c - h, c + h);
        }

        public Vector3 ClosestPoint(Vector3 point)
        {
            (Vector3 min, Vector3 max) = Box();
            return new Vector3(Math.Clamp(point.x, min.x, max.x), Math.Clamp(point.y, min.y, max.y), Math.Clamp(point.z, min.z, max.z));
        }

        internal bool Overlaps(Collider other)
        {
            (Vector3 a0, Vector3 a1) = Box();
            (Vector3 b0, Vector3 b1) = other.Box();
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Center => center;
        internal override Vector3 Size => size;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "", next;

        /// <summary>The host registers a builder for each scene in the build.</summary>
        public static void AddBuilder(string name, Action build) => builders[name] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string name)
        {
            if (builders.ContainsKey(name))
                next = name;
            else
                Debug.Log($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
        }

        internal static void EndOfFrame()
        {
            if (next == null) return;
            active = next;
            next = null;
            Engine.ClearScene();
            builders[active]();
            Engine.Start();
            Engine.RemoveDestroyed();
        }
    }
}
