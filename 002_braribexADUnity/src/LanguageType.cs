/// <summary>
/// Supported languages with implicit values, so Japanese is 0 and also the default; reordering
/// changes both values.
/// </summary>
public enum LanguageType
{
    Japanese,
    Chinese_Simplified
}
