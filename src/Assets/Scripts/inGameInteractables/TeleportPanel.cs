/*
 * Shows the panel only while the main camera is within hideDistanceThreshold of the canvas,
 * checked in LateUpdate while GameManager's EquipmentCheck is false. With XR enabled, the object
 * disables itself unless enabledInVR is set.
 */
using UnityEngine;
using UnityEngine.XR;

public class TeleportPanel : MonoBehaviour
{
    [SerializeField] GameObject canvas;
    [SerializeField] GameObject panel;

    Camera mainCamera;
    [SerializeField] bool enabledInVR;
    [SerializeField] float hideDistanceThreshold = 4.0f;

    void Awake()
    {
        if (XRSettings.enabled)
        {
            if (enabledInVR == false)
            {
                gameObject.SetActive(false);
            }
        }
        
            mainCamera = Camera.main;
    }

    void OnEnable()
    {
        InspectPlayer2d.ContinueButtonClicked += ContinueButtonClicked;
    }

    void OnDisable()
    {
        InspectPlayer2d.ContinueButtonClicked -= ContinueButtonClicked;
    }

    void LateUpdate()
    {
        if (GameManager.Instance.EquipmentCheck == false)
        {
            if (Vector3.Distance(mainCamera.transform.position, canvas.transform.position) < hideDistanceThreshold)
            {
                panel.SetActive(true);
            }
            else
            {
                panel.SetActive(false);
            }
        }
            
    }

    /// <summary>
    /// Re-reads Camera.main when InspectPlayer2d's continue event fires, so distance checks use
    /// whichever camera is main at that point.
    /// </summary>
    public void ContinueButtonClicked()
    {
        mainCamera = Camera.main;
    }
}
