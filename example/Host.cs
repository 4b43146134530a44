/*
 * Runs the game without Unity's own loop. Main starts the engine, then passes each line from
 * standard input to Run until the input ends or the engine asks to quit. Start clears the engine
 * and the shared object list, enables XR only when --vr is given, registers both scenes and loads
 * the main menu. Run splits a line on spaces and Execute acts on its first word. Any error is
 * printed and the next line still runs. Commands find objects by name, and show prints one line of
 * state from Describe.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;

/// <summary>
/// Plays Unity's part: registers the game's two scenes, runs the frames and feeds the player's device input,
/// one command a line from standard input.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        Start(args.Contains("--vr"));
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(bool vr)
    {
        Engine.Reset();
        // Cleared before the first scene loads, so Find and click only see objects from this
        // start.
        Build.Objects.Clear();
        XRSettings.enabled = vr;
        Engine.RegisterScene("MainMenu", MainMenuScene.Build);
        Engine.RegisterScene("HaulTruck", HaulTruckScene.Build);
        Engine.LoadScene("MainMenu");
    }

    /// <summary>An object that the scenes built, the active one first</summary>
    public static GameObject Find(string name) =>
        Build.Objects.FirstOrDefault(g => g && g.name == name && g.activeInHierarchy) ?? Build.Objects.FirstOrDefault(g => g && g.name == name)
        ?? throw new ArgumentException("No object called " + name);

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            try
            {
                Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    /// <summary>
    /// Invariant culture, so 1.5 parses the same whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static Vector3 V(string[] a, int i) => new Vector3(F(a[i]), F(a[i + 1]), F(a[i + 2]));

    static void Execute(string[] a)
    {
        // Blank lines and lines beginning with # are skipped.
        if (a.Length == 0 || a[0].StartsWith("#")) return;
        switch (a[0])
        {
            case "frames":
                // The count is parsed again on each pass, and the loop stops early once the engine
                // asks to quit.
                for (int i = 0; i < int.Parse(a[1]) && !Engine.QuitRequested; i++) Engine.Frame();
                break;
            case "click":
                Button button = Build.Objects.Where(g => g && g.name == a[1] && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null)
                    ?? throw new ArgumentException("No active button called " + a[1]);
                // A button that is not interactable is skipped silently.
                if (button.interactable) button.onClick.Invoke();
                break;
            case "touch":
                Engine.AddTouch(new Touch
                {
                    fingerId = int.Parse(a[1]),
                    phase = Enum.Parse<TouchPhase>(a[2]),
                    position = new Vector2(F(a[3]), F(a[4])),
                    deltaPosition = a.Length > 6 ? new Vector2(F(a[5]), F(a[6])) : Vector2.zero
                });
                break;
            case "vr":
                string[] input = a[1].Split('.');
                OVRInput.Set(Enum.Parse<OVRInput.Controller>(input[0]), input[1], a.Skip(2).Select(F).ToArray());
                break;
            case "pose":
                Transform tracked = Find(a[1]).transform;
                tracked.position = V(a, 2);
                // The rotation changes only when three Euler angles follow the position. For
                // example, pose Head 0 1.6 0 0 90 0 has 8 words and turns the object to (0, 90,
                // 0).
                tracked.rotation = a.Length > 7 ? Quaternion.Euler(V(a, 5)) : tracked.rotation;
                break;
            case "aim":
                Find(a[1]).transform.LookAt(Find(a[2]).transform);
                break;
            case "show":
                Console.WriteLine(Describe(Find(a[1])));
                break;
            default:
                throw new ArgumentException("Unknown command " + a[0]);
        }
    }

    public static string Describe(GameObject go)
    {
        StringBuilder s = new StringBuilder(FormattableString.Invariant(
            $"{go.name}: active={go.activeInHierarchy} position={go.transform.position} rotation={go.transform.eulerAngles}"));
        Text text = go.GetComponent<Text>();
        if (text != null) s.Append($" text=\"{text.text}\" color={text.color}");
        Image image = go.GetComponent<Image>();
        if (image != null) s.Append(FormattableString.Invariant($" fill={image.fillAmount:F2} color={image.color}"));
        Slider slider = go.GetComponent<Slider>();
        if (slider != null) s.Append(FormattableString.Invariant($" slider={slider.value:F2}"));
        Canvas canvas = go.GetComponent<Canvas>();
        if (canvas != null) s.Append($" canvas={canvas.enabled}");
        Camera camera = go.GetComponent<Camera>();
        if (camera != null) s.Append(FormattableString.Invariant($" fieldOfView={camera.fieldOfView:F1}"));
        OVRScreenFade fade = go.GetComponent<OVRScreenFade>();
        if (fade != null) s.Append(FormattableString.Invariant($" fade={fade.currentAlpha:F2}"));
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null) s.Append($" playing={audio.isPlaying}");
        LineRenderer line = go.GetComponent<LineRenderer>();
        // Prints the first and last points of the line.
        if (line != null) s.Append($" line={line.GetPosition(0)}->{line.GetPosition(line.positionCount - 1)}");
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null)
        {
            s.Append($" material={renderer.material.color}");
            foreach (string property in new[] { "_isLit", "_isValidPosition" }) s.Append($" {property}={renderer.material.GetInt(property)}");
        }
        return s.ToString();
    }
}
