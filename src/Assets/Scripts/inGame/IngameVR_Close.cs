using UnityEngine;
using UnityEngine.SceneManagement;
public class IngameVR_Close : VRButton
{
    IngameVR ingameMenu;
    AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }
    // Use this for initialization
    void Start()
    {
        // Requires an IngameVR in the scene, looked up once at Start.
        ingameMenu = FindObjectOfType<IngameVR>();
    }

    /// <summary>
    /// VR-Menu select function. Closes the menu
    /// </summary>
    public override void Select()
    {
        // Only clears the visibility flag. IngameVR.Update hides the container on its next frame.
        ingameMenu.HideMenu();
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
