using UnityEngine;

public class DeviationChangePosition : Deviation
{
    private float value = 0.55f;

    public override void DoAction()
    {
        Vector3 center = gameObject.transform.localPosition.normalized;
        gameObject.transform.localPosition = center * value;
    }
}
