/*
 * VR button that hides the game info canvas and shows the continue canvas in its place.
 */
using UnityEngine;

public class GameInfoVR_Close : VRButton
{
    [SerializeField] private GameObject gameInfoCanvas;
    [SerializeField] private GameObject continueCanvas;

    public override void Select()
    {
        gameInfoCanvas.SetActive(false);
        continueCanvas.SetActive(true);
    }
}
