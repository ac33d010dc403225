/// <summary>
/// Facial expression states, codes 0 to 5; None is the default.
/// </summary>
public enum ExpressionType
{
    None = 0,
    Normal = 1,
    Smail = 2,
    Sad = 3,
    Crazy = 4,
    Happy = 5
}
