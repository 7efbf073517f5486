// Stand-in for the game engine's player loop: the host side that wakes scripts, runs frames, fixed
// steps, invokes, coroutines and scene loads. The example (Example/) builds the scenes and drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 0.02f;

        // Builds scene N from code; the engine's scene files are not here.
        public static Action<int> sceneBuilder;
        public static bool quit;
        public static int scene { get; internal set; }

        internal static int? pendingScene;
        internal static double now;
        static double fixedTime;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(double due, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        internal static readonly List<(double due, GameObject target)> destroys = new List<(double, GameObject)>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        // The loaded scene's objects, active or not, in the order they were made.
        public static IEnumerable<GameObject> Objects => objects;

        public static string Prefs => string.Join(", ", PlayerPrefs.Values.Select(p => p.Key + "=" + p.Value));

        // A prefab is an asset: it leaves the scene and runs only once copied.
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject part in go.Tree())
                objects.Remove(part);
            return go;
        }

        // The key goes down and up in the next frame.
        public static void PressKey(KeyCode key) => pressed.Add(key);

        // Forgets what a previous run left pending, for tests.
        public static void Reset()
        {
            invokes.Clear();
            destroys.Clear();
            coroutines.Clear();
            pressed.Clear();
            pendingScene = null;
            quit = false;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            AudioListener.pause = false;
            PlayerPrefs.DeleteAll();
        }

        public static void LoadScene(int index)
        {
            pendingScene = null;
            objects.Clear();
            scene = index;
            Console.WriteLine("scene " + index + " loaded");
            sceneBuilder?.Invoke(index);
            Wake(objects);
        }

        public static void Frame()
        {
            keys.UnionWith(pressed);
            pressed.Clear();
            now += Time.deltaTime;
            Wake(objects);
            for (fixedTime += Time.deltaTime; fixedTime >= FrameTime - 1e-6; fixedTime -= FrameTime)
                Each(b => b.started && b.enabled, "FixedUpdate");
            Each(b => b.started && b.enabled, "Update");
            foreach (var invoke in invokes.Where(i => i.due <= now + 1e-6).ToList())
            {
                invokes.Remove(invoke);
                // A destroyed script, as on a scene load, runs no pending Invoke.
                if (objects.Contains(invoke.target.gameObject))
                    Send(invoke.target, invoke.method, null);
            }
            foreach (var destroy in destroys.Where(d => d.due <= now + 1e-6).ToList())
            {
                destroys.Remove(destroy);
                destroy.target.transform.SetParent(null);
                foreach (GameObject part in destroy.target.Tree())
                    objects.Remove(part);
            }
            foreach (IEnumerator routine in coroutines.ToList())
                if (!routine.MoveNext())
                    coroutines.Remove(routine);
            keys.Clear();
            if (pendingScene != null)
                LoadScene(pendingScene.Value);
        }

        // Awake once on each active component, then Start on each enabled one.
        internal static void Wake(IEnumerable<GameObject> list)
        {
            GameObject[] woken = list.ToArray();
            Each(woken, b => !b.awoken, "Awake", b => b.awoken = true);
            Each(woken, b => b.awoken && !b.started && b.enabled, "Start", b => b.started = true);
        }

        static void Each(Func<MonoBehaviour, bool> when, string method) => Each(objects.ToArray(), when, method, null);

        static void Each(GameObject[] list, Func<MonoBehaviour, bool> when, string method, Action<MonoBehaviour> mark)
        {
            foreach (GameObject go in list)
                if (go.activeInHierarchy && objects.Contains(go))
                    foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                        if (when(b))
                        {
                            mark?.Invoke(b);
                            Send(b, method, null);
                        }
        }

        // Calls the script's method of that name, public or not; an exception is logged, as the engine does.
        internal static void Send(MonoBehaviour target, string methodName, object value)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + " in " + target.GetType().Name + "." + methodName + ": " + e.InnerException.Message);
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            Transform transform = (Transform)original.transform.Clone();
            transform.children = new List<Transform>();
            GameObject copy = new GameObject(original.name, transform) { tag = original.tag, active = original.active };
            transform.SetParent(null);
            transform.SetParent(parent);
            foreach (Component component in original.components.Where(c => c != original.transform))
            {
                Component clone = (Component)component.Clone();
                if (clone is MonoBehaviour b)
                    b.awoken = b.started = false;
                copy.Attach(clone);
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, transform);
            return copy;
        }
    }
}
