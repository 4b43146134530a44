using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Touch inspection view: one finger spins the character about Y, two fingers move the camera up or
/// down and pinch-zoom its field of view.
/// </summary>
public class InspectPlayer2d : MonoBehaviour
{
    [SerializeField] private GameObject character;
    [SerializeField] private new Camera camera;
    float zoomLevel;

    float rotY;

    [SerializeField] private GameObject joysticks;
    [SerializeField] private GameObject playerCamera;
    [SerializeField] private Button continueButton;

    private float offset = 1f;


    public static UnityAction ContinueButtonClicked;

    // Start is called before the first frame update
    void Start()
    {
        rotY = character.transform.eulerAngles.y;
        zoomLevel = camera.fieldOfView;
        // Starts in inspect mode: joysticks and the player camera hidden, this object active and
        // EquipmentCheck on.
        SetGameObjectsActived(false);
        // The delegate held by the static field at this moment is added; assigning the field after
        // Start does not reach the button.
        continueButton.onClick.AddListener(ContinueButtonClicked);
    }

    // Update is called once per frame
    void Update()
    {
        HandleInput();
        RotatePlayer();
    }

    private void HandleInput()
    {
        if (Input.touchCount == 1)
        {
            HandleRotation();
        }
        else if (Input.touchCount >= 2)
        {
            HandleMove();
        }
    }

    private void HandleRotation()
    {
        Touch touchOne = Input.GetTouch(0);

        // A 100-pixel swipe to the right lowers rotY by 40 degrees.
        rotY -= touchOne.deltaPosition.x / 2.5f;

    }

    private void HandleMove()
    {
        Touch touchOne = Input.GetTouch(0);
        Touch touchTwo = Input.GetTouch(1);

        float currentFOV = camera.fieldOfView;

        // Both fingers moving up 50 pixels lowers the offset by 0.1; the clamp keeps the camera
        // height between 0.25 and 1.75.
        offset -= (touchOne.deltaPosition.y + touchTwo.deltaPosition.y) / 1000;
        offset = Mathf.Clamp(offset, 0.25f, 1.75f);

        // Set the new position
        camera.transform.localPosition = new Vector3(-2f, offset, 0f);

        //Zoom in & ouut

        //Position of first finger last frame
        Vector2 touchOneLastPos = touchOne.position - touchOne.deltaPosition;
        //Position of second finger last frame
        Vector2 touchTwoLastPos = touchTwo.position - touchTwo.deltaPosition;

        //Magnitued of the vector from position of one finger to the second last frame
        float lastMag = (touchOneLastPos - touchTwoLastPos).magnitude;
        //Magnitued of the vector from position of one finger to the second one Y-axis
        float currentMag = (touchOne.position - touchTwo.position).magnitude;

        // Spreading the fingers 100 pixels apart lowers the field of view by 10, which zooms in.
        zoomLevel += (lastMag - currentMag) / 10;

        Debug.Log(zoomLevel);

        //clamp is now from 25 to 60, because we need to see the naumber plate.  
        zoomLevel = Mathf.Clamp(zoomLevel, 25, 60);

        camera.fieldOfView = zoomLevel;
    }

    private void RotatePlayer()
    {
        character.transform.rotation = Quaternion.Euler(0f, rotY, 0f);
    }

    /// <summary>
    /// true returns to play mode (joysticks and player camera on, this object off, EquipmentCheck
    /// off); false does the reverse.
    /// </summary>
    public void SetGameObjectsActived(bool value)
    {
        joysticks.SetActive(value);
        playerCamera.SetActive(value);
        this.gameObject.SetActive(!value);
        GameManager.Instance.EquipmentCheck = !value;
    }
}
