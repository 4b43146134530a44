/*
 * Eases a camera toward a target pose while IsFocused is true. SetTargetTransform stores that pose
 * as a position plus a rotation that faces a look point.
 */
using UnityEngine;

public class CameraFocus : MonoBehaviour
{
    [SerializeField] private Camera _camera;

    [SerializeField] private bool _isFocused;
    public bool IsFocused
    {
        get
        {
            return _isFocused;
        }
        set
        {
            _isFocused = value;
        }
    }
    private Vector3  _targetPos;
    private Quaternion _targetRot;

    void Start()
    {

    }

    void FixedUpdate()
    {
        if(_isFocused)
        {
            // Each physics step moves 5% of the remaining gap, so the camera slows as it nears the
            // target instead of snapping onto it.
            _camera.transform.position = Vector3.Lerp(_camera.transform.position, _targetPos, 0.05f);
            _camera.transform.rotation = Quaternion.Lerp(_camera.transform.rotation, _targetRot, 0.05f);
        }
    }


    

    public void SetTargetTransform(Vector3 pos, Vector3 lookPos)
    {
        _targetPos = pos;
        _targetRot = Quaternion.LookRotation(lookPos - pos);
    }
}
