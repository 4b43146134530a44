/*
 * Applies its fault by hiding the default object and showing the deviation object in its place.
 */
using UnityEngine;

public class DeviationChangeObject : Deviation
{
    [SerializeField] private GameObject defaultObject;
    [SerializeField] private GameObject deviationObject;
    public override void DoAction()
    {
        defaultObject.SetActive(false);
        deviationObject.SetActive(true);
    }
}
