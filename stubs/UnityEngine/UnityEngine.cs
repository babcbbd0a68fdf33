// Stands in for the Unity engine, which is not rebuilt: only the members that src/ calls,
// and the engine's own part that runs them (objects, the frame loop, keys, scene loading).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public enum Space { World, Self }

    public struct Vector3 {
        public float x, y, z;
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Color {
        public float r, g, b;

        public Color(float r, float g, float b) {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public class Component {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        /// <summary>
        /// MemberwiseClone is shallow, so a copied component shares any reference-type fields with
        /// the original.
        /// </summary>
        internal Component Copy() {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component {
        Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale;

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform p) {
            parent = p;
        }

        /// <summary>
        /// relativeTo is ignored and the offset is added directly. This stub has no rotation, so
        /// Self and World give the same result here.
        /// </summary>
        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) {
            localPosition += new Vector3(x, y, z);
        }
    }

    public class GameObject {
        public string name;
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            return (T)Add(new T());
        }

        internal Component Add(Component c) {
            c.gameObject = this;
            components.Add(c);
            (c as MonoBehaviour)?.Call("Awake");
            return c;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value) {
            activeSelf = value;
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;

        internal void Call(string method) {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        public static GameObject Instantiate(GameObject original) {
            // The copy gets a fresh Transform at the origin and is always active. Unity's
            // Instantiate keeps the original's position and active state.
            GameObject copy = new GameObject(original.name);
            foreach (Component c in original.components) {
                if (!(c is Transform)) {
                    copy.Add(c.Copy());
                }
            }
            return copy;
        }
    }

    public class Camera : Component {
        public Color backgroundColor;
    }

    public class CanvasGroup : Component {
        /// <summary>
        /// Alpha starts at 0 here, where a new Unity CanvasGroup starts at 1.
        /// </summary>
        float value;
        public float alpha { get { return value; } set { this.value = Math.Clamp(value, 0f, 1f); } }
    }

    public class AudioSource : Component {
        public bool isPlaying;

        public void Play() {
            // isPlaying is never reset to false, unlike Unity, where it clears when the clip ends.
            isPlaying = true;
            Console.WriteLine($"{Engine.Clock:0.00}s sound: {gameObject.name}");
        }
    }

    public static class Time {
        public static float deltaTime;
    }

    public static class Input {
        public static bool GetKey(string name) {
            return Engine.Held.Contains(name);
        }

        public static bool GetKeyDown(string name) {
            return Engine.Pressed.Contains(name);
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Mathf {
        public static float Abs(float f) {
            return Math.Abs(f);
        }

        public static float Min(float a, float b) {
            return Math.Min(a, b);
        }
    }

    public static class Random {
        public static int Range(int min, int max) {
            return System.Random.Shared.Next(min, max);
        }
    }

    public static class Screen {
        public static int width, height;

        public static void SetResolution(int w, int h, bool fullscreen) {
            width = w;
            height = h;
        }
    }

    public static class Application {
        public static void LoadLevel(string name) {
            SceneManagement.SceneManager.LoadScene(name);
        }
    }

    public static class Engine {
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static List<GameObject> Objects = new List<GameObject>();
        public static HashSet<string> Held = new HashSet<string>();
        public static HashSet<string> Pressed = new HashSet<string>();
        public static string Scene;
        public static float Clock;
        internal static string next;

        public static void Load(string name) {
            Objects.Clear();
            Scene = name;
            Clock = 0;
            Console.WriteLine($"scene: {name}");
            Scenes[name]();
        }

        public static void Frame(float dt) {
            Time.deltaTime = dt;
            Clock += dt;
            foreach (GameObject o in Objects.ToList()) {
                foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToList()) {
                    if (!o.activeSelf) {
                        break;
                    }
                    if (!m.started) {
                        m.started = true;
                        m.Call("Start");
                    }
                    m.Call("Update");
                }
            }
            if (next != null) {
                string name = next;
                next = null;
                Load(name);
            }
        }
    }
}

namespace UnityEngine.UI {

    public class Text : Component {
        public string text;
    }

    public class Image : Component {
        public Color color;
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        public static void LoadScene(string name) {
            Engine.next = name;
        }
    }
}
