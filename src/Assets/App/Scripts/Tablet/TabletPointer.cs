/*
 * Each frame, casts a ray of up to 100 units from the primary hand along its forward and draws a
 * line to the hit. When the primary trigger reaches half-press, it calls Select on the VRButton
 * that was hit, once per press. It reads the pose and trigger from VRControls.instance, which must
 * exist first.
 */
using UnityEngine;

public class TabletPointer : MonoBehaviour
{
    [SerializeField]
    private LineRenderer lineRenderer;
    bool isVisible;
    RaycastHit hit;
    [SerializeField]
    private LayerMask layerMask;
    bool canPress = true;

    // Update is called once per frame
    void Update()
    {
        UpdateLinerRenderer();

        Select();
    }

    void UpdateLinerRenderer()
    {
        var pos = VRControls.instance.PosPrimary;
        var targetPos = Vector3.zero;
        var dir = VRControls.instance.RotPrimary * Vector3.forward;

        // The hit found here is reused by Select in the same frame.
        isVisible = Physics.Raycast(pos, dir, out hit, 100, layerMask);

        if (isVisible)
        {
            targetPos = hit.point;

            lineRenderer.SetPosition(0, pos);
            lineRenderer.SetPosition(1, targetPos);
        }
        else
        {
            // Both line ends are parked 100 units below the origin, which hides the line when
            // nothing is hit.
            lineRenderer.SetPosition(0, Vector3.down * 100);
            lineRenderer.SetPosition(1, Vector3.down * 100);
        }
    }

    void Select()
    {
        if (VRControls.instance.TriggerPrimary >= .5f)
        {
            // hit.transform is null when this frame's raycast missed.
            if (canPress && hit.transform != null)
            {
                VRButton button = hit.collider.GetComponent<VRButton>();
                // Returning here leaves canPress true, so sweeping onto a button while still
                // holding the trigger still fires it.
                if (button == null) {
                    return;
                }
                button.Select();
                // Latches until the trigger drops below 0.5, so holding the trigger selects only
                // once.
                canPress = false;
            }
        }
        else
        {
            canPress = true;
        }
    }

}
