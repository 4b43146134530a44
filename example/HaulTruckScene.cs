using UnityEngine;
using static Build;

/// <summary>
/// The HaulTruck scene
/// </summary>
public static class HaulTruckScene
{
    public static void Build()
    {
        Go("LocalizationManager").AddComponent<LocalizationManager>();
    }
}
