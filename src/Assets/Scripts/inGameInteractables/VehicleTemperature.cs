/*
 * Picks at random whether the vehicle is warm and eases the temperature pointer toward warmRot
 * while powered and warm, otherwise toward defaultRot.
 */
using UnityEngine;

public class VehicleTemperature : MonoBehaviour
{
    bool isWarm;
    [SerializeField] GameObject tempPointer;
    LightSystem lightSystem;

    [SerializeField] Vector3 defaultRot;
    [SerializeField] Vector3 warmRot;

    public bool IsWarm
    {
        get
        {
            return isWarm;
        }
    }

    // Use this for initialization
    void Awake()
    {
        lightSystem = FindObjectOfType<LightSystem>();
        isWarm = Random.Range(0, 2) == 0 ? true : false;
    }

    // Update is called once per frame
    void Update()
    {
        Quaternion desiredRotation = lightSystem.PowerOn ? isWarm ? Quaternion.Euler(warmRot) : Quaternion.Euler(defaultRot) : Quaternion.Euler(defaultRot);
        // Moves 1% of the remaining rotation each frame, so the pointer settles slowly and its
        // speed depends on frame rate.
        tempPointer.transform.localRotation = Quaternion.Lerp(tempPointer.transform.localRotation, desiredRotation, 0.01f);
    }
}
