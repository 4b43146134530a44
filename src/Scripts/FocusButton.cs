/*
 * 3D button that toggles the shared CameraFocus onto a point in front of itself. It shows its
 * highlights only while the player camera is within 2 units and no focus is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class FocusButton : Button3D
{
    private CameraFocus cameraFocus;
    [SerializeField] List<GameObject> highlightObjs;

    [SerializeField] float distance = 1f;

    void Start()
    {
        cameraFocus = FindObjectOfType<CameraFocus>();
    }

    private void FixedUpdate()
    {
        foreach (GameObject obj in highlightObjs)
        {
            if (playerCamera == null)
            {
                obj.SetActive(false);
                continue;
            }

            // Each highlight is rechecked every physics step, and all of them are hidden when
            // there is no player camera.
            if (Vector3.Distance(playerCamera.transform.position, transform.position) <= 2f && !cameraFocus.IsFocused)
            {
                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
        }

        

    }

    /// <summary>
    /// Change camera stance.
    /// </summary>
    public override void Interact()
    {
        // The target sits distance units along this object's forward axis, looking back at it; the
        // target is also set when the toggle turns focus off.
        cameraFocus.SetTargetTransform(transform.position + transform.forward * distance, transform.position);
        cameraFocus.IsFocused = cameraFocus.IsFocused == true ? false : true;
    }
}
