// Stand-in for the Oculus Integration SDK's OVRInput (no headset here): returns, per controller,
// the state that the host last set for each axis and button.
using System.Collections.Generic;
using UnityEngine;

public static class OVRInput
{
    public enum Axis2D { PrimaryThumbstick }
    public enum Axis1D { PrimaryIndexTrigger, PrimaryHandTrigger }
    public enum Button { Start }
    public enum Controller { LTouch, RTouch, Active }

    static readonly Dictionary<string, float[]> state = new Dictionary<string, float[]>();

    /// <summary>Holds an input, such as "PrimaryIndexTrigger" on RTouch, until it is set again</summary>
    public static void Set(Controller controller, string input, params float[] values) => state[controller + "." + input] = values;

    internal static void Clear() => state.Clear();

    // Active is either controller: the one that holds the larger value
    static float[] Read(Controller controller, string input, int count)
    {
        float[] best = new float[count];
        Controller[] controllers = controller == Controller.Active
            ? new[] { Controller.LTouch, Controller.RTouch, Controller.Active }
            : new[] { controller };
        foreach (Controller c in controllers)
        {
            if (state.TryGetValue(c + "." + input, out float[] v) && v.Length >= count && Magnitude(v) > Magnitude(best)) best = v;
        }
        return best;
    }

    static float Magnitude(float[] v)
    {
        float sum = 0;
        foreach (float f in v) sum += f * f;
        return sum;
    }

    public static Vector2 Get(Axis2D axis, Controller controller)
    {
        float[] v = Read(controller, axis.ToString(), 2);
        return new Vector2(v[0], v[1]);
    }

    public static float Get(Axis1D axis, Controller controller) => Read(controller, axis.ToString(), 1)[0];

    public static bool Get(Button button, Controller controller) => Read(controller, button.ToString(), 1)[0] > 0.5f;
}
