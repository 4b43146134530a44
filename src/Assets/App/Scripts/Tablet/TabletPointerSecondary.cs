/*
 * Mirror of TabletPointer for the secondary hand. Each frame it raycasts up to 100 units along the
 * secondary hand's forward, draws the line, and selects the VRButton that was hit once per
 * secondary trigger press. It reads the pose and trigger from VRControls.instance.
 */
using UnityEngine;

public class TabletPointerSecondary : MonoBehaviour
{
    [SerializeField]
    private LineRenderer lineRenderer;
    bool isVisible;
    RaycastHit hit;
    [SerializeField]
    private LayerMask layerMask;

    TabletPointer pointer;

    private void Start() {
        pointer = FindObjectOfType<TabletPointer>();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateLinerRenderer();

        Select();
    }

    void UpdateLinerRenderer()
    {
        var pos = VRControls.instance.PosSecondary;
        var targetPos = Vector3.zero;
        var dir = VRControls.instance.RotSecondary * Vector3.forward;

        // The stored hit is read by Select later in the same Update.
        isVisible = Physics.Raycast(pos, dir, out hit, 100, layerMask);

        if (isVisible)
        {
            targetPos = hit.point;

            lineRenderer.SetPosition(0, pos);
            lineRenderer.SetPosition(1, targetPos);
        }
        else
        {
            // Parking both ends 100 units below the origin hides the line when nothing is hit.
            lineRenderer.SetPosition(0, Vector3.down * 100);
            lineRenderer.SetPosition(1, Vector3.down * 100);
        }
    }
    /// <summary>
    /// A latch separate from the primary pointer's, so each hand's presses are tracked on their
    /// own.
    /// </summary>
    bool canPress = true;
    void Select()
    {
        if (VRControls.instance.TriggerSecondary >= .5f)
        {
            // Requires a fresh press and a hit this frame; when the hit has no VRButton, the latch
            // stays open.
            if (canPress && hit.transform != null)
            {
                VRButton button = hit.collider.GetComponent<VRButton>();
                if (button == null) {
                    return;
                }
                Debug.LogError("ASDF");
                button.Select();
                canPress = false;
            }
        }
        else
        {
            // Re-arms once the trigger falls below half-press.
            canPress = true;
        }
    }

}
