/// <summary>
/// What a work card item inspects: the worker's own equipment is checked first, then the truck
/// </summary>
public enum InspectedObject
{
    Miner,
    Truck
}
