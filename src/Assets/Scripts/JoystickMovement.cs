using UnityEngine;

/// <summary>
/// Control user movment on screen
/// </summary>
public class JoystickMovement : MonoBehaviour
{
    [SerializeField] private Camera playerCamera;
    [SerializeField] private Joystick joystickMove;
    [SerializeField] private Joystick joystickLook;
    private bool canMove = true;

    private const float speed = 2f;
    private const float mouseSensitivity = 2f;

    private Tablet2D tablet;
    private Rigidbody rb;
    private Vector2 mouseLook;
    private CameraFocus cameraFocus;

    public bool CanMove { get => canMove; set => canMove = value; }
    public Camera PlayerCamera { get => playerCamera; }

    private void Start()
    {
        tablet = FindObjectOfType<Tablet2D>();
        rb = GetComponent<Rigidbody>();
        cameraFocus = FindObjectOfType<CameraFocus>();

        //Set current angle as default angle
        mouseLook.x = transform.eulerAngles.y;
    }

    /// <summary>
    /// Update joystick inputs
    /// </summary>
    private void Update()
    {
        // While the camera is focused, joystick state and player rotation are left untouched.
        if (cameraFocus.IsFocused) return;

        if (tablet.IsVisible)
        {
            // An open tablet disables both joysticks.
            joystickMove.canMove = joystickLook.canMove = false;
        }
        else
        {
            // With movement blocked, the look stick still works. MovePlayer is skipped, so the
            // velocity is not written here.
            if (!canMove)
            {
                joystickMove.canMove = false;
                joystickLook.canMove = true;
                MouseLook();
            }
            else
            {
                joystickMove.canMove = joystickLook.canMove = true;
                MovePlayer();
                MouseLook();
            }


        }
    }

    /// <summary>
    /// Move player with joystick
    /// </summary>
    private void MovePlayer()
    {
        Vector3 vel = (joystickMove.JoystickInput.x * transform.right + joystickMove.JoystickInput.y * transform.forward) * speed;
        // Keeping the current vertical velocity leaves falling to physics.
        vel.y = rb.velocity.y;
        // The horizontal part is doubled on top of speed, so a full stick gives 4 units per
        // second.
        rb.velocity = new Vector3(vel.x * 2, vel.y, vel.z * 2);
    }

    /// <summary>
    /// Move camera with joystick
    /// </summary>
    private void MouseLook()
    {
        // Only yaw is scaled by sensitivity. Pitch uses the raw stick value per frame.
        mouseLook += new Vector2(joystickLook.JoystickInput.x * mouseSensitivity, joystickLook.JoystickInput.y);
        // Pitch is clamped to ±90 degrees so the camera cannot go over the top.
        mouseLook.y = Mathf.Clamp(mouseLook.y, -90f, 90f);

        transform.rotation = Quaternion.Euler(0f, mouseLook.x, 0f);
        playerCamera.transform.localRotation = Quaternion.Euler(-mouseLook.y, 0f, 0f);
    }

    /// <summary>
    /// Set camera mouse look, this function is used by focus camera script
    /// </summary>
    /// <param name="value">Float value to set camera mouse look</param>
    public void SetMouseLook(float value)
    {
        // Only yaw is replaced. The current pitch is kept.
        mouseLook.x = value;
    }
}
