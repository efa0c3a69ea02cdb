// A plain stand-in for the Unity engine, not the engine: only the members that the game's scripts
// call, plus the part of the host that Unity itself plays (making objects, running frames). There
// is no physics, rendering or sound device; the math that the scripts lean on is real.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Runs the OnDestroy of the object's scripts, and of the objects under it, and takes them
        /// out of the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            foreach (Component component in gameObject.components)
            {
                Host.Call(component, "OnDestroy");
            }
            gameObject.transform.parent = null;
            GameObject.all.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Every object of the scene, in the order it was made.
        /// </summary>
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Active objects only, as in Unity.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in all)
            {
                if (gameObject.activeInHierarchy && gameObject.name == name) return gameObject;
            }
            return null;
        }

        /// <summary>
        /// Calls the method of that name, private or public, on every script of this object, as
        /// Unity's messages do; says so when none has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= component is MonoBehaviour && Host.Call(component, methodName, args);
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// This object first, then each parent.
        /// </summary>
        public T GetComponentInParent<T>() where T : class
        {
            for (Transform level = transform; level != null; level = level.parent)
            {
                T found = level.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 worldPosition;

        /// <summary>
        /// The world position; moving an object moves the objects under it along.
        /// </summary>
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position = child.position + delta;
                }
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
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

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1})");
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        /// <summary>
        /// A vector too short to have a direction gives zero, as in Unity.
        /// </summary>
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// Degrees, turned about z first, then x, then y, as Unity does.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double half = Math.PI / 360;
            double sx = Math.Sin(x * half), cx = Math.Cos(x * half);
            double sy = Math.Sin(y * half), cy = Math.Cos(y * half);
            double sz = Math.Sin(z * half), cz = Math.Cos(z * half);
            return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
        }

        /// <summary>
        /// Degrees from 0 to 360, so -45 reads back as 315.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                double ax = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
                double ay = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                double az = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
        }

        static float Degrees(double radians)
        {
            double degrees = radians * 180 / Math.PI % 360;
            return (float)(degrees < 0 ? degrees + 360 : degrees);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            double sign = dot < 0 ? -1 : 1;
            dot *= sign;
            double fromA = 1 - t, fromB = t * sign;
            if (dot < 0.9995)
            {
                double angle = Math.Acos(dot);
                fromA = Math.Sin((1 - t) * angle) / Math.Sin(angle);
                fromB = Math.Sin(t * angle) / Math.Sin(angle) * sign;
            }
            double qx = fromA * a.x + fromB * b.x, qy = fromA * a.y + fromB * b.y;
            double qz = fromA * a.z + fromB * b.z, qw = fromA * a.w + fromB * b.w;
            double length = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
            return new Quaternion((float)(qx / length), (float)(qy / length), (float)(qz / length), (float)(qw / length));
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public struct Rect
    {
        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString() => FormattableString.Invariant($"(x:{x:F3}, y:{y:F3}, width:{width:F3}, height:{height:F3})");
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color blue => new Color(0, 0, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);

        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color;
    }

    public class GUIStyle
    {
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// The touches of the current frame, which the host sets.
    /// </summary>
    public static class Input
    {
        internal static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    /// <summary>
    /// In pixels, set by the host.
    /// </summary>
    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The viewport on the screen, from 0 to 1.
        /// </summary>
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in GameObject.all)
                {
                    Camera camera = gameObject.GetComponent<Camera>();
                    if (camera != null && gameObject.activeInHierarchy && gameObject.tag == "MainCamera") return camera;
                }
                return null;
            }
        }

        /// <summary>
        /// For an orthographic camera: its rect on the screen spans 2 × orthographicSize world
        /// units high, centred on the camera's position; z is the camera's z plus the point's z.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / (rect.height * Screen.height);
            float centreX = (rect.x + rect.width / 2) * Screen.width;
            float centreY = (rect.y + rect.height / 2) * Screen.height;
            Vector3 camera = transform.position;
            return new Vector3(camera.x + (position.x - centreX) * unitsPerPixel,
                camera.y + (position.y - centreY) * unitsPerPixel, camera.z + position.z);
        }
    }

    public struct RaycastHit2D
    {
        public Transform transform { get; }

        public RaycastHit2D(Transform transform)
        {
            this.transform = transform;
        }

        public static implicit operator bool(RaycastHit2D hit) => hit.transform != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The scripts always cast with direction zero, a point test: the hit is the first active
        /// object, in the order made, on a layer of the mask, whose box collider holds the point.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            foreach (GameObject gameObject in GameObject.all)
            {
                BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
                Vector3 centre = gameObject.transform.position;
                if (box != null && gameObject.activeInHierarchy && (layerMask & 1 << gameObject.layer) != 0
                    && Math.Abs(origin.x - centre.x) <= box.size.x / 2
                    && Math.Abs(origin.y - centre.y) <= box.size.y / 2)
                {
                    return new RaycastHit2D(gameObject.transform);
                }
            }
            return new RaycastHit2D();
        }
    }

    public struct LayerMask
    {
        /// <summary>
        /// The project's layer table: Unity's built-in layers, then the game's own.
        /// </summary>
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "karagiozi_body", "karagiozi_down", "karagiozis_hand" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    /// <summary>
    /// A box the size given, centred on its object.
    /// </summary>
    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public class HingeJoint2D : Component
    {
        public bool useLimits;
        public bool useMotor;
    }

    public class LineRenderer : Component
    {
        public int positionCount { get; private set; }
        public Color startColor { get; private set; }
        public Color endColor { get; private set; }
        public Material material { get; set; } = new Material();
        public bool useWorldSpace { get; set; } = true;

        public void SetVertexCount(int count)
        {
            positionCount = count;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit; the host ends its run.
        /// </summary>
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    /// <summary>
    /// The Java bridge: makes the stand-in class of that full name from stubs/ and calls its
    /// methods by name.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly object javaObject;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaObject = Activator.CreateInstance(Type.GetType(className, true), args);
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)javaObject.GetType().GetMethod(methodName).Invoke(javaObject, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    /// <summary>
    /// The host's part that Unity plays: a new scene, and frames.
    /// </summary>
    public static class Host
    {
        static readonly HashSet<Component> started = new HashSet<Component>();

        public static void LoadEmptyScene()
        {
            GameObject.all.Clear();
            started.Clear();
            Input.touches = new Touch[0];
        }

        /// <summary>
        /// One frame with the given touches: on the scripts of active objects, in the order the
        /// objects were made, Start once before a script's first Update, then Update. A script
        /// whose object is switched on during the frame runs from the next one.
        /// </summary>
        public static void RunFrame(params Touch[] touches)
        {
            Input.touches = touches;
            List<Component> scripts = new List<Component>();
            foreach (GameObject gameObject in GameObject.all.ToArray())
            {
                scripts.AddRange(gameObject.components.FindAll(component => component is MonoBehaviour && gameObject.activeInHierarchy));
            }
            foreach (Component script in scripts)
            {
                if (script.gameObject.activeInHierarchy && started.Add(script)) Call(script, "Start");
            }
            foreach (Component script in scripts)
            {
                if (script.gameObject.activeInHierarchy && started.Contains(script)) Call(script, "Update");
            }
        }

        /// <summary>
        /// Calls a script's method by name, private or public; an exception that it throws is
        /// printed, as Unity's console would, and the run goes on. False when it has no such method.
        /// </summary>
        internal static bool Call(object script, string methodName, params object[] args)
        {
            foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.Name != methodName || method.GetParameters().Length != args.Length) continue;
                try
                {
                    method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception);
                }
                return true;
            }
            return false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only so that the scripts' using resolves.
    /// </summary>
    public static class SceneManager
    {
    }
}
