using UnityEngine;

/// <summary>
/// Visuals for VR player teleporting
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class TeleportLine : MonoBehaviour
{
    private LineRenderer _lineRenderer;
    private void Start()
    {
        // Get lineRenderer component from scene
        _lineRenderer = GetComponent<LineRenderer>();
    }

    /// <summary>
    /// Draw new lines to player vr headset
    /// </summary>
    /// <param name="points"></param>
    public void SetPoints(Vector3[] points)
    {
        // positionCount must be set first, because SetPositions only fills up to the current
        // count.
        _lineRenderer.positionCount = points.Length;
        _lineRenderer.SetPositions(points);
    }
}
