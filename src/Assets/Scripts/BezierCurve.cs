using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Provides functions for generating curves
/// </summary>
public class BezierCurve : MonoBehaviour
{
    /// <summary>
    /// Generate curve
    /// </summary>
    /// <param name="p1">startpoint</param>
    /// <param name="p2">Second point</param>
    /// <param name="p3">Endpoint</param>
    /// <param name="seqments">Number of the segments</param>
    /// <returns>Returns list of points</returns>
    public static List<Vector3> GenerateCurve(Vector3 p1, Vector3 p2, Vector3 p3,float seqments)
    {
        List<Vector3> points = new List<Vector3>();

        // Runs seqments + 1 times because the bound is inclusive, so both endpoints are included.
        // The float count makes i / seqments a fractional t. For example, 10 gives 11 points at t
        // = 0, 0.1, ..., 1.
        for (int i = 0; i <= seqments; i++)
        {
            // Quadratic Bezier built from three lerps: first along both control legs, then between
            // those two results.
            Vector3 a = Vector3.Lerp(p1, p2, i / seqments);
            Vector3 b = Vector3.Lerp(p2, p3, i / seqments);
            Vector3 p = Vector3.Lerp(a, b, i / seqments);

            points.Add(p);
        }

        return points;
    }
}
