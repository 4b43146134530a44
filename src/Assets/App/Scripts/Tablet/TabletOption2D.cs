using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets IsOk on the TabletObject found on the same object in Start, without moving the check mark
/// or playing sound; it does nothing when none was found.
/// </summary>
public class TabletOption2D : MonoBehaviour
{
    TabletObject tabletObject;

    // Start is called before the first frame update
    void Start()
    {
        tabletObject = GetComponent<TabletObject>();
    }

    public void SetNotOk()
    {
        if (tabletObject)
        {
            tabletObject.IsOk = false;
        }
    }

    public void SetOk()
    {
        if (tabletObject)
        {
            tabletObject.IsOk = true;
        }
    }
}
