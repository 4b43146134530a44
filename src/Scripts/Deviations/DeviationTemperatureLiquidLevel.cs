/*
 * Sets a temperature meter to a random wrong level. It fills the warm meter when the vehicle is
 * warm and the cold meter otherwise, including when no vehicle is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeviationTemperatureLiquidLevel : Deviation
{
    [SerializeField] VehicleTemperature vehicleTemperature;

    [SerializeField] Image coldMeter;
    [SerializeField] Image warmMeter;

    [SerializeField] private int minOptimalValue;
    [SerializeField] private int maxOptimalValue;

    [SerializeField] private int minWrongValue;
    [SerializeField] private int maxWrongValue;

    private int GetRandomValue()
    {

        int value = 0;
        do
        {
            // Integer Range excludes maxWrongValue, and values strictly inside the optimal band
            // are redrawn.
            value = Random.Range(minWrongValue, maxWrongValue);
        }
        while (minOptimalValue < value && value < maxOptimalValue);

        return value;
    }

    public override void DoAction()
    {
        float wrongValue = GetRandomValue();
        if (vehicleTemperature != null && vehicleTemperature.IsWarm)
        {
            // The int was widened to float before dividing, so 80 gives 0.8 rather than 0.
            warmMeter.fillAmount = wrongValue/100;
        }
        else
        {
            coldMeter.fillAmount = wrongValue/100;
        }
    }

}
