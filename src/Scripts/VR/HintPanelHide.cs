/*
 * VR button that only deactivates the assigned panel object.
 */
using UnityEngine;

public class HintPanelHide : VRButton
{
    [SerializeField] GameObject panel;

    public override void Select()
    {
        panel.SetActive(false);
    }
}
