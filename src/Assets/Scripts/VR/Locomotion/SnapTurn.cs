using UnityEngine;

/// <summary>
/// Snap turning script
/// </summary>
public class SnapTurn : MonoBehaviour
{
    private bool needReset;
    private TabletVR tablet;
    private Locomotion locomotion;
    private void Start()
    {
        tablet=FindObjectOfType<TabletVR>();
        locomotion = GetComponent<Locomotion>();
    }
    private void Update()
    {
        // The primary stick also aims teleports, so turning is suppressed while aiming or while
        // the tablet is open.
        if (tablet.IsActive||locomotion._teleporting) return;

        float x = VRControls.instance.StickPrimary.x;


        // An absolute value of exactly 0.5 neither turns nor resets.
        if (Mathf.Abs(x) > 0.5f)
        {
            RotatePlayer(x>0?1:-1);
        }

        // Reset snap turn if no value
        if (Mathf.Abs(x) < 0.5f)
        {
            // The stick must come back under 0.5 before another turn is allowed.
            needReset = false;
        }
    }

    /// <summary>
    /// Rotate player
    /// </summary>
    /// <param name="direction">Snap angle</param>
    private void RotatePlayer(int direction)
    {
        // One 45 degree step per push, however long the stick is held.
        if (needReset) return;

        needReset = true;

        transform.Rotate(Vector3.up * 45 * direction);
    }
}
