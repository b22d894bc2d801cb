// Stand-in for the Unity engine (UnityEngine, UnityEngine.AI, UnityEngine.SceneManagement), not the engine:
// only the members that the scripts, CinemachineShake and the example host call, with plain behaviour
// where a job's result depends on it. Engine.Frame does the engine's frame for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        // degrees; turns about z first, then x, then y
        public static Quaternion Euler(float x, float y, float z) => Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);
        static Quaternion Turn(float ax, float ay, float az, float degrees)
        {
            float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
        }
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##}, {w:0.##})";
    }

    public enum KeyCode { Space }

    public static class Time { public static float time, deltaTime; }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static bool hasQuit;
        public static void Quit() { Debug.Log("Application quit"); hasQuit = true; }
    }

    // the host sets what the player presses, holds and points at
    public static class Input
    {
        public static readonly HashSet<string> keysDown = new HashSet<string>();
        public static readonly HashSet<int> buttonsHeld = new HashSet<int>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());
        public static bool GetMouseButton(int button) => buttonsHeld.Contains(button);
        /// <summary>
        /// An axis the host never set reads 0 here; Unity throws an ArgumentException for an axis
        /// not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = Copy(original);
            copy.transform.SetParent(parent, false);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Copy(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// The copy gets only the name, tag, local position and rotation, with no components or
        /// children; Unity's Instantiate clones the whole hierarchy with its components.
        /// </summary>
        static GameObject Copy(GameObject original)
        {
            var copy = new GameObject(original.name + " (Clone)") { tag = original.tag };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            return copy;
        }

        /// <summary>
        /// The object and its children leave the world at once; Unity's Destroy takes effect only
        /// after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
            Engine.objects.Remove(obj);
            foreach (var child in Engine.objects.Where(g => g.transform.parent == obj.transform).ToList())
                Destroy(child);
        }

        public static T FindObjectOfType<T>() => Engine.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        // the host's: finds hidden objects too
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    // position follows the parent's; rotation is the object's own
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var stay = position;
            this.parent = parent;
            if (worldPositionStays) position = stay;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public static void print(object message) => Debug.Log(message);
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, false);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this && !r.invoke);
        public void Invoke(string methodName, float time) => Engine.Run(this, Later(methodName, time), true);
        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }
        internal void Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class ScriptableObject : Object { }
    public class Texture2D : Object { }

    // a box round its object's position
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        public Vector3 ClosestPoint(Vector3 point)
        {
            var c = transform.position;
            return new Vector3(Math.Clamp(point.x, c.x - size.x / 2, c.x + size.x / 2),
                Math.Clamp(point.y, c.y - size.y / 2, c.y + size.y / 2), Math.Clamp(point.z, c.z - size.z / 2, c.z + size.z / 2));
        }
        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position, s = size + other.size;
            return Math.Abs(a.x - b.x) <= s.x / 2 && Math.Abs(a.y - b.y) <= s.y / 2 && Math.Abs(a.z - b.z) <= s.z / 2;
        }
    }

    // looks along +z
    public struct Ray { public Vector3 origin; }
    public struct RaycastHit { public Collider collider; }

    public class Camera : Component
    {
        /// <summary>
        /// Screen coordinates are added to the camera's position as world units; Unity's ray goes
        /// through the camera's projection.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = transform.position + new Vector3(position.x, position.y, 0) };
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            var o = ray.origin;
            hitInfo = new RaycastHit
            {
                collider = (from c in Engine.Live<Collider>() let p = c.ClosestPoint(o)
                            where p.x == o.x && p.y == o.y && p.z >= o.z orderby p.z select c).FirstOrDefault()
            };
            return hitInfo.collider != null;
        }
    }

    // the engine's part: the world and its frame
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; public bool invoke; }
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<T> Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        internal static void Run(MonoBehaviour owner, IEnumerator body, bool invoke)
        {
            var routine = new Routine { owner = owner, body = body, invoke = invoke };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            // Only WaitForSeconds may be yielded here; a yield return null, which Unity resumes on
            // the next frame, fails this cast.
            if (routine.body.MoveNext()) routine.due = Time.time + ((WaitForSeconds)routine.body.Current).seconds;
            else routines.Remove(routine);
        }

        // starts again from an empty world
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            routines.Clear();
            touching.Clear();
            Input.keysDown.Clear();
            Input.buttonsHeld.Clear();
            Input.axes.Clear();
            Input.mousePosition = default;
            SceneManagement.SceneManager.unloading = false;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Awake and Start run one script after another, in object and component order; Unity
            // runs every Awake in the scene before any Start.
            foreach (var script in Live<MonoBehaviour>())
                if (!script.started && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    script.Call("Awake");
                    script.Call("Start");
                }
            var colliders = Live<Collider>();
            // OnTriggerEnter goes only to scripts on the trigger's own object and needs no
            // Rigidbody; Unity sends it to both objects and needs a Rigidbody on one of them.
            foreach (var trigger in colliders.Where(c => c.isTrigger))
                foreach (var other in colliders.Where(c => c != trigger))
                    if (!trigger.Overlaps(other)) touching.Remove((trigger, other));
                    else if (touching.Add((trigger, other)))
                        foreach (var script in trigger.gameObject.GetComponents<MonoBehaviour>()) script.Call("OnTriggerEnter", other);
            foreach (var script in Live<MonoBehaviour>())
                if (script.started && script.gameObject.activeInHierarchy) script.Call("Update");
            foreach (var routine in routines.Where(r => r.due <= Time.time + 1e-4f).ToList())
                if (routines.Contains(routine) && routine.owner.gameObject.activeInHierarchy) Resume(routine);
            Input.keysDown.Clear();
            if (SceneManagement.SceneManager.unloading) Reset(); // the loaded scene is not here: the world is left empty
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static bool unloading;
        public static void LoadScene(int sceneBuildIndex)
        {
            Debug.Log("Loaded scene " + sceneBuildIndex);
            unloading = true;
        }
    }
}

namespace UnityEngine.AI
{
    // no navmesh: heads straight for the destination at its speed
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        Vector3? destination;
        public void SetDestination(Vector3 target) { destination = target; }
        void Update()
        {
            if (destination == null) return;
            Vector3 from = transform.position, to = destination.Value;
            float dist = Vector3.Distance(from, to), step = speed * Time.deltaTime;
            transform.position = dist <= step ? to : from + (to - from) * (step / dist);
        }
    }
}
