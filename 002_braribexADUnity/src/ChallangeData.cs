/// <summary>
/// The challenge of one level: its kind (1 unseen, 2 timer, 3 kills, 4 rescues, 5 times seen,
/// 6 pickups, 7 trap knock-outs, 8 no pickups, 9 crystals), the number it asks for and the short
/// name the level's challenge label shows.
/// </summary>
public class ChallangeData
{
    public int gameType;
    public int number;
    public string showMissionName;

    public ChallangeData(string missionName, string missionInfor, string rewardName, string showMissionName, int gameType, int number)
    {
        this.showMissionName = showMissionName;
        this.gameType = gameType;
        this.number = number;
    }
}
