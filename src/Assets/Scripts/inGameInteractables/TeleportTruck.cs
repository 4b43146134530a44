/*
 * Moves the player between two marker transforms, inside and outside the truck. In VR, Select
 * hands the chosen marker to Locomotion's StartTeleport and locks locomotion only for an inside
 * button with lockMovement set. TeleportInside and TeleportOutside instead place the
 * JoystickMovement player directly and align its mouse look to the marker's yaw. Going inside with
 * lockMovement stops movement and marks Crouch as inside, while going outside always restores
 * both.
 */
using UnityEngine;

/// <summary>
/// Teleports the player inside or outside the truck
/// </summary>
public class TeleportTruck : VRButton
{
    [SerializeField] Transform transformInside;
    [SerializeField] Transform transformOutside;

    [SerializeField] buttonType type;
    JoystickMovement playerMovement;

    [SerializeField] bool lockMovement;
    [SerializeField] GameObject colliders;
    public enum buttonType
    {
        inside, outside
    };

    // Use this for initialization
    void Start()
    {
        playerMovement = FindObjectOfType<JoystickMovement>();
    }

    /// <summary>
    /// VR-interaction method. Tells the locomotion script where to teleport. Activates canvas panel with a fade in.
    /// </summary>
    public override void Select()
    {
        Locomotion locomotion = FindObjectOfType<Locomotion>();
        locomotion.StartTeleport(type == buttonType.inside ? transformInside : transformOutside);
        locomotion.IsLocked = type == buttonType.inside && lockMovement;

        if (colliders != null)
        {
            // Colliders are active only when the button leads outside; an inside teleport turns
            // them off.
            colliders.SetActive(type == buttonType.outside);
        }
    }

    /// <summary>
    /// Moves the player inside
    /// </summary>
    public void TeleportInside()
    {
        if (playerMovement != null)
        {
            GameObject player = playerMovement.gameObject;
            // Placed one unit below the inside marker, unlike the outside move, which uses the
            // marker position as is.
            player.transform.position = transformInside.position + Vector3.down;
            player.transform.rotation = transformInside.rotation;
            playerMovement.SetMouseLook(transformInside.eulerAngles.y);
        }


        JoystickMovement movement = FindObjectOfType<JoystickMovement>();
        if (movement && lockMovement)
        {
            movement.CanMove = false;
        }

        Crouch crouch = FindObjectOfType<Crouch>();
        if (crouch && lockMovement)
        {
            crouch.IsInside = true;
        }
    }

    /// <summary>
    /// Moves the player outside
    /// </summary>
    public void TeleportOutside()
    {
        if (playerMovement != null)
        {
            GameObject player = playerMovement.gameObject;
            player.transform.position = transformOutside.position;
            player.transform.rotation = transformOutside.rotation;
            playerMovement.SetMouseLook(transformOutside.eulerAngles.y);
        }

        JoystickMovement movement = FindObjectOfType<JoystickMovement>();
        if (movement)
        {
            movement.CanMove = true;
        }

        Crouch crouch = FindObjectOfType<Crouch>();
        if (crouch)
        {
            crouch.IsInside = false;
        }
    }
}
