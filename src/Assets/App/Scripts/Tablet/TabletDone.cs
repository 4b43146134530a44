/*
 * Pointer button that forwards selection to the assigned tablet's done handling.
 */
using UnityEngine;

public class TabletDone : VRButton
{
    [SerializeField]
    Tablet tablet;

    public override void Select()
    {
        tablet.DoneButtonClicked();
    }
}
