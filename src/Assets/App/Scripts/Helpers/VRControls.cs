using UnityEngine;

/// <summary>
/// Handle local input
/// </summary>
public class VRControls : MonoBehaviour
{
    /// <summary>
    /// Singleton pattern
    /// </summary>
    public static VRControls instance;

    /// <summary>
    /// Local player's left hand
    /// </summary>
    [SerializeField]
    private GameObject controllerL;

    /// <summary>
    /// Local player's right hand
    /// </summary>
    [SerializeField]
    private GameObject controllerR;

    /// <summary>
    /// Wether the hands are flipped (Should rarely be used here)
    /// </summary>
    [SerializeField]
    private bool controllersFlipped;

    /// <summary>
    /// Thumbstick position of the local primary hand
    /// </summary>
    private Vector2 stickPrimary;

    /// <summary>
    /// Thumbstick position of the local secondary hand
    /// </summary>
    private Vector2 stickSecondary;

    /// <summary>
    /// Trigger pressed state of the local primary hand
    /// </summary>
    private float triggerPrimary;

    /// <summary>
    /// Trigger pressed state of the local secondary hand
    /// </summary>
    private float triggerSecondary;

    /// <summary>
    /// Grip pressed state of the local secondary hand
    /// </summary>
    private float gripSecondary;

    /// <summary>
    /// Menu button state of the local secondary hand
    /// </summary>
    private bool menuButton;

    /// <summary>
    /// Local player's primary hand reference
    /// </summary>
    public GameObject primaryController
    {
        // Primary is the right hand unless flipped, then the left. Every primary and secondary
        // accessor must flip the same way, or a hand's pose and its buttons stop matching.
        get
        {
            return controllersFlipped ? controllerL : controllerR;
        }
    }

    /// <summary>
    /// Local player's secondary hand reference
    /// </summary>
    public GameObject secondaryController
    {
        get
        {
            return controllersFlipped ? controllerR : controllerL;
        }
    }

    /// <summary>
    /// Local player's primary hand world position
    /// </summary>
    public Vector3 PosPrimary
    {
        get
        {
            // Reads the transform on each call, so the pose is current at the moment of the call
            // rather than cached per frame.
            return controllersFlipped ? controllerL.transform.position : controllerR.transform.position;
        }
    }

    /// <summary>
    /// Local player's secondary hand world position
    /// </summary>
    public Vector3 PosSecondary
    {
        get
        {
            return controllersFlipped ? controllerR.transform.position : controllerL.transform.position;
        }
    }

    /// <summary>
    /// Local player's primary hand world rotation
    /// </summary>
    public Quaternion RotPrimary
    {
        get
        {
            return controllersFlipped ? controllerL.transform.rotation : controllerR.transform.rotation;
        }
    }

    /// <summary>
    /// Local player's secondary hand world rotation
    /// </summary>
    public Quaternion RotSecondary
    {
        get
        {
            return controllersFlipped ? controllerR.transform.rotation : controllerL.transform.rotation;
        }
    }

    /// <summary>
    /// Local player's left hand world position
    /// </summary>
    public Vector3 PosLeft 
    {
        get
        {
            return controllerL.transform.position;
        }
    }

    /// <summary>
    /// Local player's left hand world rotation
    /// </summary>
    public Quaternion RotLeft 
    {
        get
        {
            return controllerL.transform.rotation;
        }
    }

    /// <summary>
    /// Local player's right hand world position
    /// </summary>
    public Vector3 PosRight 
    {
        get
        {
            return controllerR.transform.position;
        }
    }

    /// <summary>
    /// Local player's right hand world rotation
    /// </summary>
    public Quaternion RotRight 
    {
        get
        {
            return controllerR.transform.rotation;
        }
    }

    /// <summary>
    /// Local player's primary hand thumbstick position
    /// </summary>
    public Vector2 StickPrimary
    {
        get
        {
            return stickPrimary;
        }
    }

    /// <summary>
    /// Local player's secondary hand thumbstick position
    /// </summary>
    public Vector2 StickSecondary
    {
        get
        {
            return stickSecondary;
        }
    }

    /// <summary>
    /// Local player's primary hand trigger pressed state
    /// </summary>
    public float TriggerPrimary
    {
        get
        {
            return triggerPrimary;
        }
    }

    /// <summary>
    /// Local player's secondary hand trigger pressed state
    /// </summary>
    public float TriggerSecondary
    {
        get
        {
            return triggerSecondary;
        }
    }

    /// <summary>
    /// Local player's secondary hand grip pressed state
    /// </summary>
    public float GripSecondary
    {
        get
        {
            return gripSecondary;
        }
    }

    /// <summary>
    /// Local player's secondary hand menu button state
    /// </summary>
    public bool MenuButton {
        get
        {
            return menuButton;
        }
    }

    /// <summary>
    /// Forces the inputs to be mirrored
    /// </summary>
    public bool ControllersFlipped
    {
        get
        {
            return controllersFlipped;
        }
        set
        {
            // Stick and trigger values follow a change only on the next Update, while the pose and
            // controller getters switch at once.
            controllersFlipped = value;
        }
    }
    
    /// <summary>
    /// Check for duplicate player controller before init
    /// </summary>
    private void Awake()
    {
        // The first instance to wake becomes the shared one; later copies are removed.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Destroy(this) removes only this component; its GameObject and the hands it
            // references stay in the scene.
            Destroy(this);
        }
    }

    /// <summary>
    /// Start 
    /// </summary>
	void Start ()
    {
        
    }
	
    /// <summary>
    /// Update input every frame
    /// </summary>
	void Update ()
    {
        // Inputs are sampled once per frame. Scripts whose Update runs before this one read last
        // frame's values.
        UpdateThumbSticks();
        UpdateTriggers();
        UpdateMenuButton();
    }

    /// <summary>
    /// Update the thumbstick position every frame
    /// </summary>
    void UpdateThumbSticks()
    {
        // Mirrors primaryController: the right controller feeds primary unless flipped.
        stickPrimary = OVRInput.Get(OVRInput.Axis2D.PrimaryThumbstick, controllersFlipped ? OVRInput.Controller.LTouch : OVRInput.Controller.RTouch);
        stickSecondary = OVRInput.Get(OVRInput.Axis2D.PrimaryThumbstick, controllersFlipped ? OVRInput.Controller.RTouch : OVRInput.Controller.LTouch);
    }

    /// <summary>
    /// Update the grip and trigger button every frame
    /// </summary>
    void UpdateTriggers()
    {
        // Index triggers are analog, from 0 when released to 1 when fully pressed. Callers compare
        // against 0.5 to treat them as pressed.
        triggerPrimary = OVRInput.Get(OVRInput.Axis1D.PrimaryIndexTrigger, controllersFlipped ? OVRInput.Controller.LTouch : OVRInput.Controller.RTouch);
        triggerSecondary = OVRInput.Get(OVRInput.Axis1D.PrimaryIndexTrigger, controllersFlipped ? OVRInput.Controller.RTouch : OVRInput.Controller.LTouch);
        // Grip is read only for the secondary hand. TabletVR shows the tablet while this is above
        // 0.5.
        gripSecondary = OVRInput.Get(OVRInput.Axis1D.PrimaryHandTrigger, controllersFlipped ? OVRInput.Controller.RTouch : OVRInput.Controller.LTouch);
    }

    /// <summary>
    /// Update the menu button every frame
    /// </summary>
    void UpdateMenuButton()
    {
        // Read from whichever controller is active, so flipping the hands has no effect on the
        // menu button.
        menuButton = OVRInput.Get(OVRInput.Button.Start, OVRInput.Controller.Active);
    }
}
