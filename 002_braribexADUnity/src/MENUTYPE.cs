/// <summary>
/// Menu and popup screens share one numbering with explicit codes. 25 is unused, so the range is
/// not contiguous, and None is 0. Popups, panels and full menus all draw from the same values, so a
/// new screen needs a number not already taken.
/// </summary>
public enum MENUTYPE
{
	None = 0,
	Menu = 1,
	StoreCharacter = 2,
	StoreWeapon = 3,
	StorePet = 4,
	StoreProp = 5,
	InGame = 6,
	Option = 7,
	Pause = 8,
	About = 9,
	Help = 10,
	LevelSelect = 11,
	Multiplay = 12,
	Fail = 13,
	Win = 14,
	LevelDetail = 15,
	Loading = 16,
	Login = 17,
	MESSAGEPOPUP = 18,
	PROCESSPOPUP = 19,
	MESSAGEPOPUP2 = 20,
	Announcement = 21,
	PlayerDead = 22,
	ShopCrystal = 23,
	MenuPlayerInfor = 24,
	LeaderBoard = 26,
	PopupGetItem1 = 27,
	PopupWeaponUpgrade = 28,
	PrepareProp = 29,
	LevelSelectEndless = 30,
	LevelDetailEndless = 31,
	MailCenter = 32,
	SelectTeam = 33,
    DistancePanel = 34
}
