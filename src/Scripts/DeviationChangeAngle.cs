/*
 * Applies its fault by setting the target's local rotation to the set angle about z, with x and y
 * zeroed.
 */
using UnityEngine;

public class DeviationChangeAngle : Deviation
{
    [SerializeField] private float angle;

    [SerializeField] private Transform objectTransform;

    public override void DoAction()
    {
        objectTransform.localEulerAngles = Vector3.forward * angle;
    }
}
