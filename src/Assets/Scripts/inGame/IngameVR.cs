using UnityEngine;

/// <summary>
/// Controls the menu behaviour
/// </summary>
public class IngameVR : MonoBehaviour
{
    [SerializeField] private GameObject menuContainer;
    [SerializeField] private GameObject hmd;
    VRControls vrControls;
    Transform menu;
    Canvas inGameCanvas;

    bool isVisible;

    public bool IsVisible
    {
        get
        {
            return isVisible;
        }
    }

    // Use this for initialization
    void Start()
    {
        vrControls = FindObjectOfType<VRControls>();
        menu = menuContainer.transform.parent;
        inGameCanvas = GetComponent<Canvas>();
    }

    // Update is called once per frame
    void Update()
    {
        // Every menu button press shows the menu again and re-places it in front of the headset.
        if (vrControls.MenuButton)
        {
            ShowMenu();
        }

        // Visibility is applied every frame from isVisible.
        menuContainer.SetActive(isVisible);
    }

    /// <summary>
    /// Positions the menu in front of the player and shows it
    /// </summary>
    public void ShowMenu()
    {
        Vector3 newMenuFwd = hmd.transform.forward;
        // The forward vector is flattened to the horizontal plane, so the menu turns only around
        // the vertical axis.
        newMenuFwd.y = 0;
        Quaternion newMenuRot = Quaternion.LookRotation(newMenuFwd, Vector3.up);
        newMenuRot.x = newMenuRot.z = 0;

        Vector3 desiredPosition = hmd.transform.position + (newMenuFwd.normalized * 2);
        // The menu goes 2 units ahead horizontally and keeps its own height.
        menu.position = new Vector3(desiredPosition.x, menu.position.y, desiredPosition.z);
        menu.rotation = newMenuRot;
        isVisible = true;
    }

    /// <summary>
    /// Hides the menu
    /// </summary>
    public void HideMenu()
    {
        isVisible = false;
    }

}
