/*
 * A VR button whose Select flips the scene's Locomotion between teleport aiming and continuous
 * stick movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeMovementType : VRButton
{
    private Locomotion locomotion;
    private AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }
    private void Start()
    {
        locomotion = FindObjectOfType<Locomotion>();
    }

    public override void Select()
    {
        // Locomotion reads this flag in its Update, so the switch takes effect on its next frame.
        locomotion.UsingAlternativeMovement = !locomotion.UsingAlternativeMovement;
    }

}
