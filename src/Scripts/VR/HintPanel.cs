/*
 * Sets up a hint canvas for VR or desktop at Awake, then lets the VR secondary controller scroll
 * its content. In VR the canvas becomes world-space, scaled to 0.001 and placed beside the button;
 * otherwise it renders in camera space at full scale. The panel is hidden at Awake.
 */
using UnityEngine;
using UnityEngine.XR;

public class HintPanel : MonoBehaviour
{
    [SerializeField] GameObject _panel;
    [SerializeField] GameObject _button;
    [SerializeField] RectTransform _contentTransform;
    [SerializeField] bool _isVR;
    [SerializeField] Canvas _canvas;
    [SerializeField] Camera _vrCam;
    [SerializeField] Camera _2dCam;

    private Camera _camera;

    void Awake()
    {
        SetRenderMode();
    }

    private void Update()
    {
        float distance = Vector3.Distance(transform.position, _camera.transform.position);
        Scroll();
    }

    private void SetRenderMode()
    {
        // Check if VR mode is enabled
        _isVR = UnityEngine.XR.XRSettings.enabled;

        if (_isVR)
        {
            _canvas.renderMode = RenderMode.WorldSpace;
            _canvas.transform.localScale = Vector3.one * 0.001f;
            // Offset half the button's right vector to the left and a quarter unit up, facing the
            // same way as the button.
            _canvas.transform.position = _button.transform.position - _button.transform.right/2 + Vector3.up/4;
            _canvas.transform.rotation = _button.transform.rotation;
            _camera = _vrCam;
        }
        else
        {
            _canvas.renderMode = RenderMode.ScreenSpaceCamera;
            _canvas.transform.localScale = Vector3.one;
            _camera = _2dCam;
            
        }
        HidePanel();
    }

    public void HidePanel()
    {
        _panel.SetActive(false);
    }

    public void Scroll()
    {
        if (!_isVR)
        {
            return;
        }

        RaycastHit hit;
        // Layer 5 is Unity's built-in UI layer, so only UI colliders within 100 units are hit.
        LayerMask mask = 1 << 5;

        // Does the ray intersect controller
        if (Physics.Raycast(VRControls.instance.PosSecondary, VRControls.instance.RotSecondary * Vector3.forward, out hit,100, mask))
        {
            Debug.Log(hit.transform);
            if (hit.transform.IsChildOf(transform))
            {
                Debug.Log("ASDF");
                // Stick y scrolls up to 25 units per frame, and pushing up moves the content down.
                _contentTransform.localPosition -= Vector3.up * VRControls.instance.StickSecondary.y * 25 ;
                
            }

        }

    }
}
