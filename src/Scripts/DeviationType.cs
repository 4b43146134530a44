/// <summary>
/// Identity of a work card check, shared by the tablet item and the deviation it asks about
/// </summary>
public enum DeviationType
{
    // The worker's own protective equipment
    Helmet,
    SafetyGlasses,

    // The haul truck
    Headlights,
    Blinkers,
    FuelLevel,
    HydraulicOilLevel,
    CoolantLevel,
    Temperature,
    ReversingBuzzer,
    Gauges,
    BrakePressure,
    EngineSound,
    Tyres,
    Mirror,
    FireExtinguisher,
    Windshield,
    Hose
}
