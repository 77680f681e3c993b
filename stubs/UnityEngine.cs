// Stand-in for the Unity engine: a plain scene of objects and components, a frame loop that the
// host (example/) drives, real vector and quaternion maths, and one printed line for each thing a
// user would see or hear. There is no renderer: the screen is blank. Also the stand-in for Unity's
// JNI bridge to the Android side (AndroidJavaObject).
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// The player loop, driven by the host: the scene's objects, the frame's input, time, pending
    /// Invokes and coroutines, and where what a user would see or hear is printed.
    /// </summary>
    public static class Player
    {
        /// <summary>
        /// Each Frame adds this fixed 0.02 s to time, so Invoke delays are counted in whole frames:
        /// for example, 1 s is 50 frames. In Unity the time between frames varies.
        /// </summary>
        public const double FrameTime = 0.02;

        public static TextWriter Out = Console.Out;

        public static readonly List<GameObject> scene = new List<GameObject>();

        public static readonly List<Touch> touches = new List<Touch>();

        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// Builds and runs the scene of the given name, which SceneManager.LoadSceneAsync asked for,
        /// when the frame has ended.
        /// </summary>
        public static Action<string> sceneBuilder;

        public static bool hasQuit;

        internal static double time;

        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines =
            new List<(MonoBehaviour, IEnumerator)>();

        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes =
            new List<(MonoBehaviour, string, double)>();

        internal static readonly List<GameObject> destroyed = new List<GameObject>();

        internal static string sceneToLoad;

        public static void Print(string line)
        {
            Out.WriteLine(line);
        }

        /// <summary>
        /// Prints an exception as Unity's console does; the frame goes on.
        /// </summary>
        internal static void Report(Exception exception)
        {
            if (exception is TargetInvocationException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            Print(exception.GetType().Name + ": " + exception.Message);
        }

        internal static void Call(object target, MethodInfo method, params object[] arguments)
        {
            try
            {
                method.Invoke(target, arguments);
            }
            catch (Exception exception)
            {
                Report(exception);
            }
        }

        internal static MethodInfo Method(object target, string name)
        {
            return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
        }

        /// <summary>
        /// Starts a new run: an empty scene, no input, no pending calls, time zero.
        /// </summary>
        public static void Reset()
        {
            scene.Clear();
            touches.Clear();
            keys.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyed.Clear();
            sceneToLoad = null;
            time = 0;
            hasQuit = false;
            Screen.s_SleepTimeout = SleepTimeout.SystemSetting;
        }

        /// <summary>
        /// Runs one frame: Start before the first Update of each enabled behaviour, Update, due
        /// Invokes, one step of each coroutine; then destroyed objects leave the scene and a scene
        /// asked for is loaded.
        /// </summary>
        public static void Frame()
        {
            time += FrameTime;
            var behaviours = scene.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (var behaviour in behaviours)
            {
                if (!behaviour.m_Started)
                {
                    behaviour.m_Started = true;
                    var start = Method(behaviour, "Start");
                    if (start != null)
                    {
                        Call(behaviour, start);
                    }
                }
                var update = Method(behaviour, "Update");
                if (update != null)
                {
                    Call(behaviour, update);
                }
            }

            foreach (var invoke in invokes.Where(i => i.due <= time + 1e-9).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.owner.gameObject.m_Destroyed)
                {
                    Call(invoke.owner, Method(invoke.owner, invoke.method));
                }
            }

            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.owner.gameObject.m_Destroyed || !Step(coroutine.routine))
                {
                    coroutines.Remove(coroutine);
                }
            }

            foreach (var gameObject in destroyed)
            {
                gameObject.m_Destroyed = true;
                scene.Remove(gameObject);
            }
            destroyed.Clear();
            touches.Clear();
            keys.Clear();

            if (sceneToLoad != null)
            {
                var name = sceneToLoad;
                scene.Clear();
                coroutines.Clear();
                invokes.Clear();
                sceneToLoad = null;
                Print("scene loaded: " + name);
                sceneBuilder(name);
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield; false when it has ended or thrown.
        /// </summary>
        internal static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception exception)
            {
                Report(exception);
                return false;
            }
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Clones an object with its components into the scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation,
            Transform parent = null)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var component in original.m_Components)
            {
                // Each component is copied field by field, so a field of the copy that points to
                // another component or object still points to the original's. Unity points such
                // references inside the copied object at the copy. Children of the original are
                // not cloned either, unlike Unity.
                var copy = component.Clone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.m_Started = false;
                }
                clone.m_Components.Add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.parent = parent;
            return clone;
        }

        /// <summary>
        /// Takes a game object out of the scene at the end of the frame; other objects hold nothing
        /// to free.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // A component passed here stays on its object, unlike Unity, which removes it at the
            // end of the frame.
            if (obj is GameObject gameObject)
            {
                Player.destroyed.Add(gameObject);
            }
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";

        public readonly Transform transform;

        internal readonly List<Component> m_Components = new List<Component>();

        internal bool m_Destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Player.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is called here, unlike Unity, which calls them as the component
            // is added to an active object. Start comes on the next Frame.
            var component = new T { gameObject = this };
            m_Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return m_Components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            return Player.scene.FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Player.scene.Where(o => o.tag == tag).ToArray();
        }

        /// <summary>
        /// Calls the named method, public or private, on every MonoBehaviour of this object; a
        /// method without a parameter ignores the value.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var behaviour in GetComponents<MonoBehaviour>())
            {
                var method = Player.Method(behaviour, methodName);
                if (method != null)
                {
                    received = true;
                    Player.Call(behaviour, method, method.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            if (!received)
            {
                Player.Print("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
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

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        /// <summary>
        /// Runs the routine to its first yield at once, then one step a frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (Player.Step(routine))
            {
                Player.coroutines.Add((this, routine));
            }
        }

        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add((this, methodName, Player.time + time));
        }
    }

    /// <summary>
    /// World position and rotation; setting parent keeps them.
    /// </summary>
    public class Transform : Component
    {
        /// <summary>
        /// Each Transform holds world values only, so moving or turning a parent leaves its
        /// children where they are, unlike Unity, where children follow the parent.
        /// </summary>
        public Vector3 position;

        public Quaternion rotation = Quaternion.identity;

        public Transform parent;

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            var turn = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Renderer : Behaviour
    {
    }

    public class Animator : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, since no clip length is kept, unlike Unity, where
            // it turns false when the clip ends.
            isPlaying = true;
            Player.Print("sound plays: " + clip);
        }

        public void Stop()
        {
            isPlaying = false;
            Player.Print("sound stops: " + clip);
        }
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public struct Vector2
    {
        public float x;

        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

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

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public override string ToString()
        {
            return "(" + string.Join(", ", new[] { x, y, z }.Select(f => Text(f, "F2"))) + ")";
        }

        internal static string Text(float f, string format)
        {
            return (Math.Abs(f) < 1e-5f ? 0f : f).ToString(format, CultureInfo.InvariantCulture);
        }
    }

    public struct Quaternion
    {
        public float x;

        public float y;

        public float z;

        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        /// <summary>
        /// Turns z degrees about z, then x about x, then y about y, as Unity does.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(y, new Vector3(0, 1, 0)) * Axis(x, new Vector3(1, 0, 0)) * Axis(z, new Vector3(0, 0, 1));
        }

        static Quaternion Axis(float degrees, Vector3 axis)
        {
            double half = degrees * Math.PI / 360;
            var s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var axis = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(axis, v) * 2;
            return v + t * q.w + Vector3.Cross(axis, t);
        }

        public override string ToString()
        {
            return "(" + string.Join(", ", new[] { x, y, z, w }.Select(f => Vector3.Text(f, "F5"))) + ")";
        }
    }

    public struct Pose
    {
        public Vector3 position;

        public Quaternion rotation;

        public Pose(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }

    public struct Rect
    {
        /// <summary>
        /// The arguments are dropped, unlike Unity's Rect, which keeps them; ReadPixels here
        /// ignores the rectangle anyway.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>
    /// The touches and keys that the host gives this frame.
    /// </summary>
    public static class Input
    {
        public static int touchCount
        {
            get { return Player.touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return Player.touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return Player.keys.Contains(key);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;

        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        internal static int s_SleepTimeout = SleepTimeout.SystemSetting;

        public static int width
        {
            // The screen size is fixed at 1080 by 1920 pixels, unlike Unity, which gives the
            // device's size. Frame.Raycast builds its ray from these two values.
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }

        /// <summary>
        /// Prints each change of how the screen may sleep.
        /// </summary>
        public static int sleepTimeout
        {
            get { return s_SleepTimeout; }
            set
            {
                if (value != s_SleepTimeout)
                {
                    s_SleepTimeout = value;
                    Player.Print(value == SleepTimeout.NeverSleep ? "screen never sleeps"
                        : value == SleepTimeout.SystemSetting ? "screen sleeps as the system is set"
                        : "screen sleeps after " + value + " s");
                }
            }
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            if (!Player.hasQuit)
            {
                Player.hasQuit = true;
                Player.Print("application quits");
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Player.Print(message.ToString());
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    /// <summary>
    /// RGB pixels, bottom row first; with no renderer the screen it reads is blank.
    /// </summary>
    public class Texture2D : Object
    {
        public readonly int width;

        public readonly int height;

        readonly byte[] m_Pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new byte[width * height * 3];
        }

        /// <summary>
        /// The screen is blank, as are the pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            var data = new MemoryStream();
            using (var zlib = new ZLibStream(data, CompressionLevel.Fastest, true))
            {
                for (int row = height - 1; row >= 0; row--)
                {
                    zlib.WriteByte(0);
                    zlib.Write(m_Pixels, row * width * 3, width * 3);
                }
            }
            var header = new byte[13];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, width);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            var number = new byte[4];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(typed);
            System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(number, System.IO.Hashing.Crc32.HashToUInt32(typed));
            png.Write(number);
        }
    }

    /// <summary>
    /// isDone stays false here, unlike Unity, where it turns true once the load finishes.
    /// </summary>
    public class AsyncOperation
    {
        /// <summary>
        /// Never read once done: the scene that asked for the load is gone by then.
        /// </summary>
        public bool isDone { get; }
    }

    /// <summary>
    /// Stand-in for Unity's JNI bridge to the Android side: every call is printed with its
    /// arguments, a runnable argument is run at once, and a static field or call stands for its
    /// Java result.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string m_Name;

        public AndroidJavaObject(string name)
        {
            m_Name = name;
        }

        public void Call(string methodName, params object[] args)
        {
            Player.Print("java: " + m_Name + "." + methodName + "(" + string.Join(", ", args.Select(Text)) + ")");
            foreach (var runnable in args.OfType<AndroidJavaRunnable>())
            {
                runnable();
            }
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)new AndroidJavaObject(m_Name + "." + methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            Player.Print("java: " + m_Name + "." + fieldName);
            return (T)(object)new AndroidJavaObject(m_Name + "." + fieldName);
        }

        static string Text(object arg)
        {
            return arg is string ? "\"" + arg + "\"" : arg is AndroidJavaRunnable ? "runnable" : arg.ToString();
        }

        public override string ToString()
        {
            return m_Name;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public delegate void AndroidJavaRunnable();
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is loaded at the end of the frame, when the current one is unloaded.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Player.sceneToLoad = sceneName;
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        /// <summary>
        /// Only a line is printed and nothing is played, unlike Unity, where Play starts the
        /// director's timeline.
        /// </summary>
        public void Play()
        {
            Player.Print("timeline plays");
        }

        public void Stop()
        {
            Player.Print("timeline stops");
        }
    }
}
