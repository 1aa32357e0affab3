// Stand-in for the Unity engine, which can't be had here: only the members that the scripts in
// src/, the example host in play/ and the tests call. It runs the scripts as the engine does:
// Awake when a level loads, Start once before the first Update, Update every frame, then
// OnTriggerEnter2D for colliders that begin to overlap. Nothing is drawn. Engine, Input.setButton
// and Input.setAxisRaw are the host's side, which Unity keeps to itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_started;

        // The engine calls a script's messages by name, private or not, where the script has them.
        internal void send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A world position: moving a parent does not move its children.
        /// </summary>
        public Vector3 position { get; set; }
        public Transform parent { get; set; }

        public int childCount
        {
            get { return Engine.m_objects.Count(other => other.transform.parent == this); }
        }
    }

    public class GameObject
    {
        private readonly List<Component> m_components = new List<Component>();
        public string name { get; set; }
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Made while a level loads, by the code registered for it; it belongs to that level.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.m_objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            m_components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        internal MonoBehaviour[] scripts
        {
            get { return m_components.OfType<MonoBehaviour>().ToArray(); }
        }
    }

    public class Collider2D : Component
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; }
    }

    public class AnimationCurve
    {
        private readonly (float time, float value)[] m_keys;

        private AnimationCurve(params (float time, float value)[] keys)
        {
            m_keys = keys;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve((timeStart, valueStart), (timeEnd, valueEnd));
        }

        /// <summary>
        /// Straight lines between the keys, and the first or last key's value beyond them.
        /// </summary>
        public float Evaluate(float time)
        {
            for (int i = 1; i < m_keys.Length; i++)
            {
                if (time < m_keys[i].time)
                {
                    (float time, float value) from = m_keys[i - 1];
                    float t = Mathf.Clamp01((time - from.time) / (m_keys[i].time - from.time));
                    return from.value + (m_keys[i].value - from.value) * t;
                }
            }
            return m_keys[m_keys.Length - 1].value;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }
    }

    public static class Time
    {
        /// <summary>
        /// The length of a frame in seconds, fixed by the host.
        /// </summary>
        public static float deltaTime { get; set; }
    }

    public static class Input
    {
        private static readonly Dictionary<string, bool> m_buttons = new Dictionary<string, bool>();
        private static readonly Dictionary<string, float> m_axes = new Dictionary<string, float>();

        public static bool GetButton(string buttonName)
        {
            return m_buttons.GetValueOrDefault(buttonName);
        }

        public static float GetAxisRaw(string axisName)
        {
            return m_axes.GetValueOrDefault(axisName);
        }

        public static void setButton(string buttonName, bool down)
        {
            m_buttons[buttonName] = down;
        }

        public static void setAxisRaw(string axisName, float value)
        {
            m_axes[axisName] = value;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name)
        {
            Engine.loadLevel(name);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// The host's side: levels built by code registered under their names, the loaded level's
    /// objects in creation order, and frames.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> m_objects = new List<GameObject>();
        private static readonly Dictionary<string, Action> m_levels = new Dictionary<string, Action>();
        private static HashSet<(Collider2D, Collider2D)> m_contacts = new HashSet<(Collider2D, Collider2D)>();
        private static bool m_inFrame;
        private static string m_pendingLevel;

        public static void registerLevel(string name, Action build)
        {
            m_levels[name] = build;
        }

        // Asked for during a frame, the level loads once that frame is over.
        internal static void loadLevel(string name)
        {
            if (m_inFrame)
            {
                m_pendingLevel = name;
                return;
            }
            m_objects.Clear();
            m_contacts.Clear();
            m_levels[name]();
            Application.loadedLevelName = name;
            foreach (GameObject gameObject in m_objects.ToArray())
            {
                if (gameObject.activeSelf)
                {
                    foreach (MonoBehaviour script in gameObject.scripts)
                    {
                        script.send("Awake");
                    }
                }
            }
        }

        public static void runFrame()
        {
            m_inFrame = true;
            GameObject[] objects = m_objects.ToArray();
            foreach (GameObject gameObject in objects)
            {
                foreach (MonoBehaviour script in gameObject.scripts)
                {
                    if (gameObject.activeSelf && !script.m_started)
                    {
                        script.m_started = true;
                        script.send("Start");
                    }
                }
            }
            foreach (GameObject gameObject in objects)
            {
                foreach (MonoBehaviour script in gameObject.scripts)
                {
                    if (gameObject.activeSelf && script.m_started)
                    {
                        script.send("Update");
                    }
                }
            }
            touch(objects);
            m_inFrame = false;
            if (m_pendingLevel != null)
            {
                string name = m_pendingLevel;
                m_pendingLevel = null;
                loadLevel(name);
            }
        }

        // Each pair of active circles that overlap now and did not last frame gets OnTriggerEnter2D,
        // on every script of both objects, unless an earlier contact hid one of them.
        private static void touch(GameObject[] objects)
        {
            CircleCollider2D[] colliders = objects.Where(gameObject => gameObject.activeSelf)
                .Select(gameObject => gameObject.GetComponent<CircleCollider2D>())
                .Where(collider => collider != null).ToArray();
            HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Vector3 a = colliders[i].transform.position;
                    Vector3 b = colliders[j].transform.position;
                    float dx = a.x - b.x;
                    float dy = a.y - b.y;
                    float reach = colliders[i].radius + colliders[j].radius;
                    if (dx * dx + dy * dy < reach * reach)
                    {
                        contacts.Add((colliders[i], colliders[j]));
                        if (!m_contacts.Contains((colliders[i], colliders[j])))
                        {
                            entered.Add((colliders[i], colliders[j]));
                        }
                    }
                }
            }
            m_contacts = contacts;
            foreach ((Collider2D first, Collider2D second) in entered)
            {
                if (first.gameObject.activeSelf && second.gameObject.activeSelf)
                {
                    foreach (MonoBehaviour script in first.gameObject.scripts)
                    {
                        script.send("OnTriggerEnter2D", second);
                    }
                    foreach (MonoBehaviour script in second.gameObject.scripts)
                    {
                        script.send("OnTriggerEnter2D", first);
                    }
                }
            }
        }
    }
}
