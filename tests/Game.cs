using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Drives the game through the example host, as a player would</summary>
static class Game
{
    public static void Start(bool vr = false) => Host.Start(vr);
    public static void Run(params string[] lines) => Host.Run(lines);
    public static GameObject Find(string name) => Host.Find(name);
    public static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static bool Active(string name) => Host.Find(name).activeInHierarchy;

    /// <summary>A private field of a game object's component</summary>
    public static T Field<T>(object target, string name)
    {
        for (System.Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (field != null) return (T)field.GetValue(target);
        }
        throw new System.ArgumentException(name);
    }

    /// <summary>Loads the HaulTruck scene from the main menu</summary>
    public static void ToTruck(bool vr = false)
    {
        Start(vr);
        if (vr) Run("aim RightHand VRPlayButton", "vr RTouch.PrimaryIndexTrigger 1", "frames 1", "vr RTouch.PrimaryIndexTrigger 0", "frames 2");
        else Run("click HaulTruckButton", "frames 10");
    }

    /// <summary>Loads the HaulTruck scene in 2D with GameManager's test flag set: the faults are picked from the test list</summary>
    public static void ToTruckWith(params string[] faults)
    {
        Start();
        Run("click HaulTruckButton", "frames 8");
        Build.Set(GameManager.Instance, "test", true, "testList", faults.Select(f => Get<Deviation>(f)).ToList());
        Run("frames 1");
    }

    /// <summary>In 2D, after the equipment check</summary>
    public static void AtTruck()
    {
        ToTruck();
        Run("click ContinueButton", "frames 1");
    }

    /// <summary>A finger that taps the screen where the player camera sees the object</summary>
    public static void Tap(string name)
    {
        Vector2 p = Press(name);
        Run(string.Format(CultureInfo.InvariantCulture, "touch 0 Ended {0} {1}", p.x, p.y), "frames 1");
    }

    /// <summary>A finger that begins, and stays, on the screen where the player camera sees the object</summary>
    public static Vector2 Press(string name)
    {
        Camera camera = Get<Camera>("PlayerCamera");
        Vector3 p = camera.transform.InverseTransformPoint(Find(name).transform.position);
        float tan = (float)System.Math.Tan(camera.fieldOfView * Mathf.Deg2Rad / 2);
        float x = (p.x / p.z / (tan * 16 / 9) + 1) * 960, y = (p.y / p.z / tan + 1) * 540;
        Run(string.Format(CultureInfo.InvariantCulture, "touch 0 Began {0} {1}", x, y), "frames 1");
        return new Vector2(x, y);
    }

    /// <summary>A finger that begins on the screen, moves once, is held there for some frames, then lifted</summary>
    public static void Drag(float x, float y, float toX, float toY, int frames)
    {
        Run(string.Format(CultureInfo.InvariantCulture, "touch 0 Began {0} {1}", x, y), string.Format(CultureInfo.InvariantCulture, "touch 0 Moved {0} {1}", toX, toY),
            "frames " + (frames + 1), string.Format(CultureInfo.InvariantCulture, "touch 0 Ended {0} {1}", toX, toY), "frames 1");
    }

    /// <summary>What the game printed while running the lines</summary>
    public static string Output(params string[] lines)
    {
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        try
        {
            Run(lines);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>In VR, points a hand at the object and pulls its trigger once</summary>
    public static void Select(string name, string hand = "RightHand")
    {
        string controller = hand == "RightHand" ? "RTouch" : "LTouch";
        Run($"aim {hand} {name}", $"vr {controller}.PrimaryIndexTrigger 1", "frames 2", $"vr {controller}.PrimaryIndexTrigger 0", "frames 2");
    }

    public static void Near(Vector3 expected, Vector3 actual, float within = 0.001f) =>
        Xunit.Assert.True(Vector3.Distance(expected, actual) < within, expected + " is not " + actual);
}
