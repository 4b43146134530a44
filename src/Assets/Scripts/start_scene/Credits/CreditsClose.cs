/*
 * A VR button that hides the credits canvas by disabling it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsClose : VRButton
{
    [SerializeField] Canvas creditsCanvas;

	public override void Select()
    {
        creditsCanvas.enabled = false;
    }
}
