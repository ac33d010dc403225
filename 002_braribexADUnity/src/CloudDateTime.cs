/// <summary>
/// Shared timestamp format: year-month-day with 24-hour time to the second.
/// </summary>
public static class CloudDateTime
{
    public const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
}
