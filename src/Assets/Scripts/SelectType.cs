using UnityEngine;
/// <summary>
/// Select VR/2D game mode
/// </summary>
public class SelectType : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Object for VR mode
    /// </summary>
    [SerializeField] private GameObject typeVR;

    /// <summary>
    /// Object for 2D mode
    /// </summary>
    [SerializeField] private GameObject type2d;
    #endregion

    /// <summary>
    /// Runs in Awake so only one mode's objects are active before any Start runs.
    /// </summary>
    private void Awake()
    {
        //Open VR mode if XR is enabled or running as a Windows player
        //Otherwise open 2D mode
        if (UnityEngine.XR.XRSettings.enabled || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // A Windows player always gets VR mode, even when XR is not enabled.
            typeVR.SetActive(true);
            type2d.SetActive(false);
        }
        else
        {
            type2d.SetActive(true);
            typeVR.SetActive(false);
        }
    }
}
