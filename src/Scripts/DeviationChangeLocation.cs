/*
 * Applies its fault by copying another transform's local position and world rotation onto this
 * object.
 */
using UnityEngine;

public class DeviationChangeLocation : Deviation
{
    [SerializeField] private Transform newLocationTransform;
    
    public override void DoAction()
    {
        transform.localPosition = newLocationTransform.localPosition;
        transform.rotation = newLocationTransform.rotation;
    }
}
