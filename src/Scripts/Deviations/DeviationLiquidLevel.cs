/*
 * Fills a liquid image to a random level outside the optimal band, treating the level as a
 * percentage of 100.
 */
using UnityEngine;
using UnityEngine.UI;
public class DeviationLiquidLevel : Deviation
{
    // It's completely okay if these values match.
    [SerializeField] private float minOptimalValue = 35;
    [SerializeField] private float maxOptimalValue = 65;

    [SerializeField] private float minWrongValue = 10;
    [SerializeField] private float maxWrongValue = 90;
    [SerializeField] private Image liquidImage;

    private float GetRandomValue()
    {

        float value = 0f;
        // Redraws while the value lies strictly inside the band, so the bounds 35 and 65 count as
        // wrong. A draw of 72 gives a fillAmount of 0.72.
        do
        {
            value = Random.Range(minWrongValue, maxWrongValue);
        }
        while (minOptimalValue < value && value < maxOptimalValue);

        return value;
        
    }

    public override void DoAction()
    {
        float wrongValue = GetRandomValue();
        liquidImage.fillAmount = wrongValue / 100;
    }

}
