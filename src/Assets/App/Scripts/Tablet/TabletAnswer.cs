/*
 * Pointer button that opens the tablet's summary panel for its assigned row, falling back to a
 * TabletVR among its parents when no tablet is set.
 */
using UnityEngine;

public class TabletAnswer : VRButton
{
    [SerializeField]
    Tablet tablet;

    [SerializeField]
    TabletObject tabletObject;

    public void Awake() {
        if (tablet == null)
        {
            tablet = GetComponentInParent<TabletVR>();
        }
    }

    public override void Select()
    {
        tablet.ShowSummaryPanel(tabletObject);
    }
}
