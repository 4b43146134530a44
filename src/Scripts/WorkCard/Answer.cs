/// <summary>
/// Grade of a single work card item
/// </summary>
public enum Answer
{
    Empty,
    Right,
    Wrong
}
