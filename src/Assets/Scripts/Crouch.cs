/*
 * Sets the player's capsule collider height and eases the camera towards eye height each frame,
 * choosing among standing, crouching and an inside height that takes precedence over the crouch
 * toggle; nothing changes while camera focus is active.
 */
using UnityEngine;


public class Crouch : MonoBehaviour
{
    private CameraFocus cameraFocus;
    [SerializeField] private CapsuleCollider collider;
    [SerializeField] private Camera camera;

    [SerializeField] private bool isCrouching;

    float normalHeight = 1.85f;
    float crouchHeight = 1.25f;
    float insideHeight = 1.4f;

    [SerializeField] private bool isInside;

    public bool IsInside { get => isInside; set => isInside = value; }

    private void Start()
    {
        cameraFocus = FindObjectOfType<CameraFocus>();
    }

    private void Update()
    {
        if (cameraFocus.IsFocused) return;

        if (isInside)
        {
            collider.height = insideHeight;
            // Putting the centre at half the height keeps the capsule's bottom at the object's
            // origin, so only its top moves.
            collider.center = Vector3.up * insideHeight / 2f;

            // Each frame the camera moves a quarter of the remaining distance: going from 1.85 to
            // 1.4 it reaches about 1.74, then 1.65, and so on.
            camera.transform.localPosition = Vector3.Lerp(camera.transform.localPosition, Vector3.up * insideHeight, 0.25f);
        }
        else
        {
            if (isCrouching)
            {
                collider.height = crouchHeight;
                collider.center = Vector3.up * crouchHeight / 2f;

                camera.transform.localPosition = Vector3.Lerp(camera.transform.localPosition, Vector3.up * crouchHeight, 0.25f);
            }
            else
            {
                collider.height = normalHeight;
                collider.center = Vector3.up * normalHeight / 2f;

                camera.transform.localPosition = Vector3.Lerp(camera.transform.localPosition, Vector3.up * normalHeight, 0.25f);
            }
        }
    }

    /// <summary>
    /// Crouch toggle button
    /// </summary>
    public void ToggleCrouch()
    {
        isCrouching = !isCrouching;
    }
}
