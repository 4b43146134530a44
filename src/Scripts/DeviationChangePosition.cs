/*
 * Applies its fault by pushing this object along its current local direction to 0.55 units from
 * its parent's origin.
 */
using UnityEngine;

public class DeviationChangePosition : Deviation
{
    private float distance = 0.55f;

    public override void DoAction()
    {
        Vector3 direction = gameObject.transform.localPosition.normalized;
        gameObject.transform.localPosition = direction * distance;
    }
}
