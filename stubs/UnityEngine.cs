// Stand-in for the Unity engine, which can't run here: only the members the scripts call, plus
// SceneManager.Frame, the frame loop that the host runs. Physics is not simulated: the host sends
// OnTriggerEnter and OnCollisionEnter to the car itself, through GameObject.SendMessage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public static class Time
    {
        // deltaTime is the frame's seconds times timeScale, so timeScale 0 stops all movement.
        public static float deltaTime, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Ints kept as key=value lines in PlayerPrefs.txt, in the folder the program starts from.</summary>
    public static class PlayerPrefs
    {
        public const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Load() => File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Load().ContainsKey(key);

        public static int GetInt(string key) => Load().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(Vector3 translation) => position = position + translation;
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>Belongs to the loaded scene from the moment it is made.</summary>
    public class GameObject
    {
        public string name, tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManagement.SceneManager.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name, public or private, on each script that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var script in GetComponents<MonoBehaviour>())
                script.Call(methodName, value);
        }
    }

    public class MonoBehaviour : Component
    {
        bool started;
        readonly List<(string method, double delay)> invokes = new List<(string, double)>();

        public void Invoke(string methodName, float time) => invokes.Add((methodName, time));

        public static T FindObjectOfType<T>() where T : MonoBehaviour =>
            SceneManagement.SceneManager.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(s => s != null);

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(this, args);

        /// <summary>Start once and Update while the object is active, then the Invokes whose scaled delay has passed.</summary>
        internal void Frame()
        {
            if (gameObject.activeSelf)
            {
                if (!started)
                {
                    started = true;
                    Call("Start");
                }
                Call("Update");
            }
            for (int i = 0; i < invokes.Count; i++)
                invokes[i] = (invokes[i].method, invokes[i].delay - Time.deltaTime);
            foreach (var due in invokes.Where(x => x.delay <= 0).ToList())
            {
                invokes.Remove(due);
                Call(due.method);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static List<GameObject> objects = new List<GameObject>();

        /// <summary>The host, which builds the scene of that name.</summary>
        public static Action<string> sceneLoaded;

        /// <summary>Drops the scene's objects, and with them their pending Invokes.</summary>
        public static void LoadScene(string sceneName)
        {
            objects = new List<GameObject>();
            Debug.Log("Scene loaded: " + sceneName);
            sceneLoaded?.Invoke(sceneName);
        }

        /// <summary>Runs one frame of the given seconds; stops where a script loads another scene.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var scene = objects;
            foreach (var script in scene.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
                if (scene == objects)
                    script.Frame();
        }
    }
}
