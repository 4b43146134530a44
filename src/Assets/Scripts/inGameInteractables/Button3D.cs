using UnityEngine;

/// <summary>
/// Class for 3d buttons in haultruck
/// </summary>
public class Button3D : VRButton
{
    protected Camera playerCamera;
    [SerializeField] AudioSource audioSource;

    MeshRenderer meshRenderer;
    UICheck uiCheck;

    /// <summary>
    /// The audioSource set in the Inspector is replaced by the one on this GameObject, which may be
    /// null.
    /// </summary>
    void Awake()
    {
        JoystickMovement movement = FindObjectOfType<JoystickMovement>();
        audioSource = GetComponent<AudioSource>();

        if (movement)
        {
            playerCamera = movement.PlayerCamera;
        }

        meshRenderer = GetComponent<MeshRenderer>();
        uiCheck = FindObjectOfType<UICheck>();
    }

    protected virtual void Update()
    {
        TouchPress();
    }

    /// <summary>
    /// Mobile-interaction fuction. Interacts with the button by touch
    /// </summary>
    void TouchPress()
    {
        // Without a JoystickMovement in the scene there is no camera, so touch input is ignored.
        if (playerCamera == null)
        {
            return;
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            //if the touch position is on UI, do nothing
            if (uiCheck.CheckPosition(touch.position))
            {
                return;
            }

            //if not press started, do nothing
            if (touch.phase != TouchPhase.Began)
            {
                continue;
            }

            //if hit 3d button from camera, interact.
            RaycastHit hit;
            // The ray reaches at most 100 units from the camera.
            if (!Physics.Raycast(playerCamera.ScreenPointToRay(touch.position), out hit, 100f))
            {
                continue;
            }

            Debug.Log(hit.transform.name);
            // Only a direct hit on this object's own collider counts. A hit on a child transform
            // does not.
            if (hit.transform == transform)
            {
                Interact();
            }
        }
    }

    /// <summary>
    /// A virtual method for more detailed interact implementation
    /// </summary>
    public override void Select()
    {
        Interact();
    }

    /// <summary>
    /// A virtual method for more detailed interact implementation
    /// </summary>
    public virtual void Interact()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }

    /// <summary>
    /// Changes the button material color
    /// </summary>
    /// <param name="isClicked"></param>
    public void ChangeMaterialColor(bool isClicked)
    {
        if(isClicked)
        {
            // Renderer.material gives this renderer its own material instance, so other buttons
            // keep their colour.
            meshRenderer.material.color = GameManager.Instance.Button3DOnMaterial;
        }
        else
        {
            meshRenderer.material.color = GameManager.Instance.Button3DOffMaterial;
        }
        
    }
}
