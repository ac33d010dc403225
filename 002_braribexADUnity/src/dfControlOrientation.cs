/// <summary>
/// Layout direction with implicit values, Horizontal 0 and Vertical 1, so Horizontal is the
/// default.
/// </summary>
public enum dfControlOrientation
{
    Horizontal,
    Vertical
}
