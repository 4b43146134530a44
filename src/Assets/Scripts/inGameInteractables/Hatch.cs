/*
 * A hatch that eases toward openAngle when open and back to identity rotation when closed, moving
 * 12.5% of the remaining way each frame.
 */
using UnityEngine;

public class Hatch : Button3D {
    bool canPress = true;

    [SerializeField] bool isOpen;
    [SerializeField] Vector3 openAngle;

    // Update is called once per frame
    protected override void Update () {
        base.Update();
        UpdateRotation();

        // VR Select toggles once per trigger press; canPress re-arms when TriggerPrimary falls to
        // 0.5 or less.
        if (VRControls.instance.TriggerPrimary <= 0.5f)
        {
            canPress = true;
        }
    }

    public override void Select()
    {
        if (canPress)
        {
            canPress = false;
            isOpen = !isOpen;
        }

    }

    /// <summary>
    /// Touch presses toggle directly, with no trigger gate and no base-class sound.
    /// </summary>
    public override void Interact()
    {
        isOpen = !isOpen;
    }

    void UpdateRotation()
    {
        if (isOpen)
        {
            Quaternion desiredRotation = Quaternion.Euler(openAngle);
            transform.rotation = Quaternion.Lerp(transform.rotation, desiredRotation, 0.125f);
        }
        else
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.identity, 0.125f);
        }
    }
}
