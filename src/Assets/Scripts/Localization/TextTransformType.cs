/// <summary>
/// Case transform applied to a localized text
/// </summary>
public enum TextTransformType
{
    Normal,
    Uppercase,
    Lowercase,
    Capitalize
}
