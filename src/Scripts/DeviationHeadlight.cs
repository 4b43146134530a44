/*
 * Applies its fault by marking the scene's Headlights as not fine.
 */
using UnityEngine;

public class DeviationHeadlight : Deviation
{
    public override void DoAction()
    {
        FindObjectOfType<Headlights>().IsFine = false;
    }
}
