/*
 * On interact, turns the main camera to face this object and narrows its field of view to 40
 * degrees; initialFOV is recorded at Start.
 */
using UnityEngine;

public class ZoomCanvas : Button3D
{

    Camera mainCamera;
    float zoomLevel;
    float initialFOV;

    // Start is called before the first frame update
    void Start()
    {
        mainCamera = Camera.main;
        initialFOV = mainCamera.fieldOfView;
    }

    private void HandleMove()
    {


    }

    public override void Interact()
    {
        Debug.Log("ZoomCanvas interact");

        mainCamera.transform.LookAt(gameObject.transform);

        mainCamera.fieldOfView = 40;


    }
}
