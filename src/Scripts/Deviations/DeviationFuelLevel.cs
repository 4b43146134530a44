/*
 * Fuel gauge needle that eases toward angleOn while the light system is powered and back to
 * angleOff when it is not. DoAction replaces angleOn with a random angle.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeviationFuelLevel : Deviation
{
    [SerializeField] private GameObject deviationObject;

    private bool isOk = true;
    
    [SerializeField] private float angleOff;
    [SerializeField] private float angleOn;

    LightSystem lightSystem;

    private void Start()
    {
        lightSystem = FindObjectOfType<LightSystem>();
    }

    private void Update()
    {
        Quaternion end;
        if (isOk && lightSystem.PowerOn)
        {
            end = Quaternion.Euler(0, 0, angleOn);
        }
        else
        {
            end = Quaternion.Euler(0, 0, angleOff);
        }

        deviationObject.transform.localRotation = Quaternion.Lerp(deviationObject.transform.localRotation, end, 0.01f);
    }

    public override void DoAction()
    {
        // Integer Range excludes its maximum, so the result is a whole number from -90 to -76.
        angleOn = UnityEngine.Random.Range(-90, -75);
    }

}
