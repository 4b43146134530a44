/*
 * Base class for pointer-selectable objects: the pointers call Select on the VRButton they hit,
 * and this default does nothing.
 */
using UnityEngine;

public class VRButton : MonoBehaviour
{
    public virtual void Select()
    {

    }
}
