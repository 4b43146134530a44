/*
 * Turns one on-screen touch into a two-axis input read through JoystickInput. Each frame
 * GetFingerID claims a finger whose touch begins inside the container and frees it when that touch
 * ends or is cancelled. It claims nothing when canMove is off or the tablet or in-game menu is
 * visible. While a finger is held, JoystickUpdate maps its offset from the container's origin to
 * the input and moves the knob to match.
 */
using UnityEngine;

/// <summary>
/// Joystick on screen that the user can use to walk in the simulation
/// </summary>
public class Joystick : MonoBehaviour
{
    /// <summary>
    /// -1 means no finger is claimed; any other value is the Touch.fingerId being tracked.
    /// </summary>
    public int fingerId = -1;
    /// <summary>
    /// JoystickMovement clears this while the tablet is open; when it is false, the claim is
    /// dropped and the input is reset to zero.
    /// </summary>
    public bool canMove = true;
    private Vector2 input;
    [SerializeField] private RectTransform container;
    [SerializeField] private RectTransform joystick;
    [SerializeField] private RectTransform crouchButton;
    [SerializeField] private Camera playerCamera;

    private IngameMenu2D ingameMenu;
    private Tablet2D tablet;

    [SerializeField] private bool isOnLeftSide;
    private JoystickMovement movement;
    private CameraFocus cameraFocus;

    public Vector2 JoystickInput { get => input; }

    private void Start()
    {
        movement = FindObjectOfType<JoystickMovement>();
        tablet = FindObjectOfType<Tablet2D>();
        ingameMenu = FindObjectOfType<IngameMenu2D>();
        cameraFocus = FindObjectOfType<CameraFocus>();
    }

    /// <summary>
    /// Update joystick on screen touch inputs 
    /// </summary>
    private void Update()
    {
        // The reset runs before GetFingerID, so when the tracked touch ends, the last input stays
        // set until the next frame.
        if (fingerId == -1 || !canMove)
        {
            input = Vector2.zero;
            joystick.anchoredPosition = Vector2.zero;
        }

        GetFingerID();
        if (fingerId != -1)
            JoystickUpdate();
    }

    /// <summary>
    /// Single touch input
    /// </summary>
    private void GetFingerID()
    {
        // Turning movement off drops the claim at once.
        if (!canMove) { fingerId = -1; return; }

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            Vector2 touchPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(container, touch.position, null, out touchPos);

            Vector2 crouchTouchPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(crouchButton, touch.position, null, out crouchTouchPos);

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    RaycastHit hit;
                    Physics.Raycast(playerCamera.ScreenPointToRay(touch.position), out hit);
                   
                    // A touch that starts while the menu or tablet is shown is not claimed, and
                    // the scan stops for this frame.
                    if (ingameMenu.IsVisible || tablet.IsVisible)
                        return;

                    RectTransformUtility.ScreenPointToLocalPointInRectangle(container, touch.position, null, out touchPos);
                        // Local coordinates are relative to the container's pivot, so Contains
                        // tests whether the touch lies inside the container's rect.
                        if (container.rect.Contains(touchPos))
                            fingerId = touch.fingerId;

                    break;

                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    // Only the tracked finger releases the claim; other fingers ending leave it
                    // held.
                    if (touch.fingerId == fingerId)
                        fingerId = -1;
                    break;
            }
        }
    }


    /// <summary>
    /// Update joystick direction
    /// </summary>
    private void JoystickUpdate()
    {
        // If the tracked finger is not among this frame's touches, touch stays default, with
        // position zero.
        Touch touch = default;
        for (int i = 0; i < Input.touchCount; i++)
            if (Input.GetTouch(i).fingerId == fingerId) touch = Input.GetTouch(i);

        Vector2 touchPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(container, touch.position, null, out touchPos);

        // 100 local units count as full deflection, and anything beyond is normalised: a touch at
        // (150, 0) gives (1, 0) and puts the knob at (100, 0), while (30, 40) gives (0.3, 0.4).
        input = (touchPos) / 100f;
        input = (input.magnitude > 1) ? input.normalized : input;
        joystick.anchoredPosition = (input * 100f);

        // Any drag clears camera focus, which Crouch and JoystickMovement check before acting.
        cameraFocus.IsFocused = false;
    }

    /// <summary>
    /// Update position of the joystick container(Unused method)
    /// </summary>
    /// <param name="i">Id of user finger from single touch</param>
    private void UpdatePosition(int i)
    {
        var screenWidth = Screen.width;

        Touch touch = Input.GetTouch(i);
        // Moves the container only if the touch is more than half the container's height below the
        // top and lies on this joystick's side, beyond a tenth of the screen width from the
        // centre. On a 1000-pixel-wide screen, the left joystick accepts x ≤ 400 and the right x ≥
        // 600.
        if (touch.position.y <= (Screen.height - (container.sizeDelta.y / 2f)))
        {
            if (isOnLeftSide && touch.position.x <= (screenWidth / 2f - screenWidth / 10f))
            {
                container.position = touch.position;
            }
            else if (!isOnLeftSide && touch.position.x >= (screenWidth / 2f + (screenWidth / 10f)))
            {
                container.position = touch.position;
            }
        }
    }
}
