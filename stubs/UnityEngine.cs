// Stand-in for the game engine (UnityEngine), which is not on these machines: objects, components,
// transforms, time, input, PlayerPrefs and the rest of what the game's scripts call, doing the plain
// work they expect. What a player would see or hear is printed as one line. EngineHost.cs runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// GameObjects, components and transforms keep the scene's state in EngineHost's shared lists,
    /// and building a GameObject adds it there. Instantiate copies and wakes a tree at once, while
    /// Destroy, Invoke and StartCoroutine queue work that EngineHost's Frame runs later. Time,
    /// Input and Application read back EngineHost's clock, keys and scene index.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        internal Object Clone() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here; Unity also copies a lone component along with
            // its object.
            GameObject copy = EngineHost.Copy(original as GameObject, null);
            EngineHost.Wake(copy.Tree());
            return copy as T;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject can be destroyed here; Unity also destroys a single component.
            EngineHost.destroys.Add((EngineHost.now + t, (GameObject)obj));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform())
        {
            foreach (Type type in components)
                if (type != typeof(RectTransform))
                    AddComponent(type);
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            Attach(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// Awake waits for the next frame here; Unity calls it inside AddComponent on an active
        /// object.
        /// </summary>
        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                EngineHost.Send(behaviour, methodName, value);
        }

        public void BroadcastMessage(string methodName, object parameter = null)
        {
            foreach (GameObject go in Tree().ToArray())
                go.SendMessage(methodName, parameter);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => EngineHost.invokes.Add((EngineHost.now + time, this, methodName));

        public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => i.target == this);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Later steps run one per frame whatever was yielded, and they keep running after the
            // object is gone, unlike Unity.
            if (routine.MoveNext())
                EngineHost.coroutines.Add(routine);
            return new Coroutine();
        }
    }

    public class Coroutine { }
    public class WaitForEndOfFrame { }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Parents' local positions are simply summed, so parent rotation is ignored, unlike
            // Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);

        public float this[int i]
        {
            get => i == 0 ? x : i == 1 ? y : z;
            set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        /// <summary>
        /// A zero vector gives NaN here; Unity returns zero.
        /// </summary>
        internal Vector3 normalized => this * (1f / MathF.Sqrt(Dot(this, this)));

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            Vector3 v = axis.normalized * MathF.Sin(degrees * MathF.PI / 360f);
            return new Quaternion(v.x, v.y, v.z, MathF.Cos(degrees * MathF.PI / 360f));
        }

        // Rotates about z, then x, then y, as the engine does.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 from = fromDirection.normalized, to = toDirection.normalized;
            float dot = Vector3.Dot(from, to);
            if (dot < -0.999999f)
            {
                Vector3 axis = Vector3.Cross(new Vector3(1, 0, 0), from);
                if (Vector3.Dot(axis, axis) < 1e-6f)
                    axis = Vector3.Cross(new Vector3(0, 1, 0), from);
                return AngleAxis(180, axis);
            }
            Vector3 c = Vector3.Cross(from, to);
            float s = MathF.Sqrt((1 + dot) * 2);
            return new Quaternion(c.x / s, c.y / s, c.z / s, s / 2);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first active camera found, whatever its tag or enabled flag; Unity picks an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => EngineHost.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // The camera looks along +z; a screen point is an offset from it in world units.
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position + new Vector3(pos.x, pos.y, 0), Vector3.forward);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// A collider that isn't a box never reports a hit here.
        /// </summary>
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        // A box of its size around its object, crossed slab by slab; the face entered gives the normal.
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float near = 0, far = maxDistance;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float offset = ray.origin[i] - transform.position[i], half = size[i] / 2, d = ray.direction[i];
                if (MathF.Abs(d) < 1e-6f)
                {
                    if (MathF.Abs(offset) > half)
                        return false;
                    continue;
                }
                float t1 = (-half - offset) / d, t2 = (half - offset) / d;
                if (t1 > t2)
                    (t1, t2) = (t2, t1);
                if (t1 > near)
                {
                    near = t1;
                    axis = i;
                }
                far = MathF.Min(far, t2);
                if (near > far)
                    return false;
            }
            if (axis < 0)
                return false;
            Vector3 normal = new Vector3();
            normal[axis] = -MathF.Sign(ray.direction[axis]);
            hitInfo.point = ray.origin + ray.direction * near;
            hitInfo.normal = normal;
            return true;
        }
    }

    public class Collision { }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8, FreezePosition = 14, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class Animation : Behaviour
    {
        public void Play(string animation) => Console.WriteLine("animation " + animation);
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("sound " + gameObject.name);
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class ParticleSystem : Component { }
    public class Sprite : Object { }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed step scaled by timeScale; Unity measures the real frame.
        /// </summary>
        public static float deltaTime => EngineHost.FrameTime * timeScale;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => EngineHost.keys.Contains(key);
        /// <summary>
        /// True in the same frame as GetKeyDown, whereas Unity reports the release in a later
        /// frame.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => EngineHost.keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string identifier => "com.example.moto.rider";
        public static int loadedLevel => EngineHost.scene;

        // Takes effect at the end of the frame.
        public static void LoadLevel(int index) => EngineHost.pendingScene = index;

        public static void OpenURL(string url) => Console.WriteLine("open " + url);

        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineHost.quit = true;
            Console.WriteLine("quit");
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// NextDouble stays below 1, so the maximum is never returned, though Unity includes it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    // Kept as "key<TAB>i|s<TAB>value" lines in PlayerPrefs.txt in the working folder.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        internal static Dictionary<string, object> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1] == "i" ? int.Parse(p[2]) : (object)p[2])
            : new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();

        public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + (p.Value is int ? "\ti\t" : "\ts\t") + p.Value));
    }

    // Only compile: off Android nothing calls them.
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) => throw new NotSupportedException("Android only");
        public T Call<T>(string methodName, params object[] args) => throw new NotSupportedException("Android only");
        public void Call(string methodName, params object[] args) => throw new NotSupportedException("Android only");
        public T GetStatic<T>(string fieldName) => throw new NotSupportedException("Android only");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
