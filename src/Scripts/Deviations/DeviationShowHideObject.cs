/*
 * Toggles the deviation object's own active state, or hides this object itself when no deviation
 * object is assigned.
 */
using UnityEngine;

public class DeviationShowHideObject : Deviation
{
    [SerializeField] private GameObject deviationObject;

    public override void DoAction()
    {
        if (deviationObject != null)
        {
            deviationObject.SetActive(!deviationObject.activeSelf);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
