/*
 * Sets an indicator's z rotation to a random wrong value.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeviationIndicator : Deviation
{
    [SerializeField] private RectTransform indicatorRectTransform;
    [SerializeField] private float minWrongValue = -80;
    [SerializeField] private float maxWrongValue = -50;

    public override void DoAction()
    {
        float wrongValue = Random.Range(minWrongValue, maxWrongValue);

        float currentValue = indicatorRectTransform.transform.localEulerAngles.z;
        // Rotating by the difference lands on wrongValue; for example, current 350 and target -60
        // rotate by -410, ending at 300, which equals -60.
        indicatorRectTransform.transform.Rotate(new Vector3(0, 0, wrongValue - currentValue));
    }
}
