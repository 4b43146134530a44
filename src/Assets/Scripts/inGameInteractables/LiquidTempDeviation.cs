using UnityEngine;
using UnityEngine.UI;
public class LiquidTempDeviation : Deviation {
    [SerializeField] float minOptimalValue = 35;
    [SerializeField] float maxOptimalValue = 65;
    [SerializeField] float minWrongValue = 10;
    [SerializeField] float maxWrongValue = 90;

    /// <summary>
    /// Value of the warm water tank liquid level
    /// </summary>
    float valueWarm;

    /// <summary>
    /// Value of the cold water tank liquid level
    /// </summary>
    float valueCold;
    bool isVehicleWarm;

    [SerializeField] Image liquidLevelWarm;
    [SerializeField] Image liquidLevelCold;

    // Use this for initialization
    void Awake()
    {
        // Both tanks start inside the optimal range, by default 35 to 65.
        valueWarm = Random.Range(minOptimalValue, maxOptimalValue);
        valueCold = Random.Range(minOptimalValue, maxOptimalValue);
    }

    /// <summary>
    /// Gets a random value outside optimal values
    /// </summary>
    /// <returns></returns>
    float GetRandomValue()
    {
        float val = 0;
        do
        {
            val = Random.Range(minWrongValue, maxWrongValue);
        } while (minOptimalValue < val && val < maxOptimalValue);
        return val;
    }

    /// <summary>
    /// Changes the outside thermometer red liquid level
    /// </summary>
    public override void DoAction()
    {
        isVehicleWarm = FindObjectOfType<VehicleTemperature>().IsWarm;
        // Only the tank matching the vehicle's temperature gets a wrong value.
        if (isVehicleWarm)
        {
            valueWarm = GetRandomValue();
        }

        else
        {
            valueCold = GetRandomValue();
        }

        // Values are percentages. For example, 90 gives a fillAmount of 0.9.
        liquidLevelWarm.fillAmount = valueWarm / 100;
        liquidLevelCold.fillAmount = valueCold / 100;
    }
}
