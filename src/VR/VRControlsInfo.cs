/*
 * Shows controller help labels beside each VR hand while the in-game menu or the game info panel
 * is visible. Each frame it decides which side panels show, snaps them to the hand poses, and
 * swaps between the normal and alternate label sets when the controllers are flipped. When neither
 * menu is open, both panels hide and the pose and label updates are skipped.
 */
using UnityEngine;

public class VRControlsInfo : MonoBehaviour
{
    [SerializeField] Transform infoLeft;
    [SerializeField] Transform infoRight;

    [SerializeField] GameObject triggerPrimary;
    [SerializeField] GameObject triggerSecondary;
    [SerializeField] GameObject joystickPrimary;
    [SerializeField] GameObject joystickSecondary;

    [SerializeField] GameObject triggerPrimaryAlt;
    [SerializeField] GameObject triggerSecondaryAlt;
    [SerializeField] GameObject joystickPrimaryAlt;
    [SerializeField] GameObject joystickSecondaryAlt;

    [SerializeField] GameObject grip;
    [SerializeField] GameObject gripAlt;

    [SerializeField] GameObject gripLine;
    [SerializeField] GameObject gripLineAlt;

    [SerializeField] GameObject GameInfoVR;
    VRControls vrControls;
    IngameVR ingameMenu;
    void Start()
    {
        // Both lookups happen once at Start and are read every frame in Update, so an IngameVR
        // must exist in the scene.
        vrControls = FindObjectOfType<VRControls>();
        ingameMenu = FindObjectOfType<IngameVR>();
    }

    void Update()
    {
        //Show/hide panel
        if (ingameMenu.IsVisible || GameInfoVR.activeInHierarchy)
        {
            infoLeft.gameObject.SetActive(true);
            infoRight.gameObject.SetActive(true);
            
            //Show/hide panel depending if controllers are hidden behind the VRMenu
            if(!VRControls.instance.secondaryController.activeInHierarchy)
            {
                if(VRControls.instance.ControllersFlipped)
                {
                    infoRight.gameObject.SetActive(false);
                }
                else
                    infoLeft.gameObject.SetActive(false);
            }
        }
        else
        {
            infoLeft.gameObject.SetActive(false);
            infoRight.gameObject.SetActive(false);
            return;
        }
        UpdateInfoTransforms();
        UpdateInfoTexts();
    }

    private void UpdateInfoTransforms()
    {
        // The panels follow the hand poses every frame, so they stay attached to the hands while a
        // menu is open.
        infoLeft.position = vrControls.PosLeft;
        infoLeft.rotation = vrControls.RotLeft;
        infoRight.position = vrControls.PosRight;
        infoRight.rotation = vrControls.RotRight;
    }

    private void UpdateInfoTexts()
    {
        // Flipped controllers show only the Alt labels and grip line; otherwise only the normal
        // set shows, so exactly one of each pair is active.
        if (vrControls.ControllersFlipped)
        {
            triggerPrimary.SetActive(false);
            triggerSecondary.SetActive(false);
            joystickPrimary.SetActive(false);
            joystickSecondary.SetActive(false);
            triggerPrimaryAlt.SetActive(true);
            triggerSecondaryAlt.SetActive(true);
            joystickPrimaryAlt.SetActive(true);
            joystickSecondaryAlt.SetActive(true);

            grip.SetActive(false);
            gripAlt.SetActive(true);
            gripLine.SetActive(false);
            gripLineAlt.SetActive(true);
        }
        else
        {
            triggerPrimary.SetActive(true);
            triggerSecondary.SetActive(true);
            joystickPrimary.SetActive(true);
            joystickSecondary.SetActive(true);
            triggerPrimaryAlt.SetActive(false);
            triggerSecondaryAlt.SetActive(false);
            joystickPrimaryAlt.SetActive(false);
            joystickSecondaryAlt.SetActive(false);

            grip.SetActive(true);
            gripAlt.SetActive(false);
            gripLine.SetActive(true);
            gripLineAlt.SetActive(false);
        }

    }
}
