/// <summary>
/// Game modes with codes 0 to 5; None (0) is the default of an unset field.
/// </summary>
public enum GamePlayMode
{
    None = 0,
    Endless = 1,
    Multiplay = 2,
    Level = 3,
    DayMission = 4,
    Arena = 5,
}
