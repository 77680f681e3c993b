// The start: plays the host, that is Unity's player, the device and the Android side. It builds
// a scene from the project's scripts and feeds it frames, touches and the commands typed on
// standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using GoogleARCore;
using GoogleARCore.Examples.Common;
using GoogleARCore.Examples.HelloAR;
using UnityEngine;
using UnityEngine.Playables;

public static class Host
{
    public static void Main(string[] args)
    {
        Open(args.Length > 0 ? args[0] : "MainScene");
        string line;
        while (!Player.hasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Starts the app anew in the named scene, with the AR session tracking.
    /// </summary>
    public static void Open(string scene)
    {
        Player.Reset();
        Player.sceneBuilder = Load;
        Session.Status = SessionStatus.Tracking;
        Load(scene);
    }

    /// <summary>
    /// Builds the scene and runs its first frame.
    /// </summary>
    static void Load(string scene)
    {
        Build(scene);
        Player.Frame();
    }

    /// <summary>
    /// Builds a scene with each script on an object named after its class; an AR scene starts a
    /// new session with no planes.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "MainScene")
        {
            Add<TheMainScript>(null);
            Add<TimeLineController>(null).gameObject.AddComponent<PlayableDirector>();
            return;
        }
        if (scene != "AlphapetScene" && scene != "FruitScene" && scene != "AnimalScene")
        {
            throw new ArgumentException("no scene named " + scene);
        }
        Session.Planes.Clear();
        var camera = new GameObject("FirstPersonCamera").AddComponent<Camera>();
        camera.transform.position = Frame.Pose.position;
        camera.transform.rotation = Frame.Pose.rotation;
        var planePrefab = Prefab("DetectedPlanePrefab");
        planePrefab.tag = "plane";
        planePrefab.AddComponent<Renderer>();
        planePrefab.AddComponent<DetectedPlaneVisualizer>();
        Add<ObjectPlaneDetector>(camera).DetectedPlanePrefab = planePrefab;
        if (scene == "AlphapetScene")
        {
            Add<ObjectPlacerController>(camera).gameObject.AddComponent<AudioSource>();
        }
        else if (scene == "FruitScene")
        {
            Add<FruitPlacerController>(camera).gameObject.AddComponent<AudioSource>();
        }
    }

    /// <summary>
    /// Adds the script on a new object; its camera field gets the camera, and each prefab and clip
    /// field a blank placeholder named after the field.
    /// </summary>
    static T Add<T>(Camera camera) where T : MonoBehaviour, new()
    {
        var behaviour = new GameObject(typeof(T).Name).AddComponent<T>();
        foreach (var field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(Camera))
            {
                field.SetValue(behaviour, camera);
            }
            else if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(behaviour, Prefab(field.Name));
            }
            else if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(behaviour, new AudioClip { name = field.Name });
            }
        }
        return behaviour;
    }

    /// <summary>
    /// An object kept out of the scene, as a prefab is.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        Player.scene.Remove(prefab);
        return prefab;
    }

    /// <summary>
    /// Runs one typed line, then at least one frame.
    /// </summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
        var frames = 1;
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "plane":
                var centre = new Pose(new Vector3(number(1), number(2), number(3)), Quaternion.identity);
                Session.Planes.Add(new DetectedPlane(centre, number(4), number(5)));
                break;
            case "status":
                Session.Status = Enum.Parse<SessionStatus>(words[1]);
                break;
            case "tap":
                Player.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(number(1), number(2)) });
                break;
            case "drag":
                Player.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(number(1), number(2)) });
                break;
            case "back":
                Player.keys.Add(KeyCode.Escape);
                break;
            case "wait":
                frames = Math.Max(1, (int)Math.Round(number(1) / Player.FrameTime));
                break;
            case "objects":
                foreach (var o in Player.scene)
                {
                    Player.Print(o.name + " [" + o.tag + "] at " + o.transform.position + " rotation " +
                        o.transform.rotation + " parent " + (o.transform.parent?.gameObject.name ?? "-") +
                        string.Concat(o.GetComponents<Behaviour>().Select(b => " " + b.GetType().Name + (b.enabled ? " on" : " off"))));
                }
                break;
            default:
                // The Android side's UnitySendMessage(object, method, message).
                var message = line.Trim().Split(' ', 3);
                var target = GameObject.Find(message[0]);
                if (target == null)
                {
                    Player.Print("no object named " + message[0]);
                }
                else
                {
                    target.SendMessage(message.Length > 1 ? message[1] : "", message.Length > 2 ? message[2] : "");
                }
                break;
        }
        for (var i = 0; i < frames && !Player.hasQuit; i++)
        {
            Player.Frame();
        }
    }
}
