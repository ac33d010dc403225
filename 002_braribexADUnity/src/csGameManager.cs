/*
 * Holds the game's global state in static fields and runs the game's flow: menus, level loading
 * and transitions, music and alarm sounds, star scoring, saving to PlayerPrefs and store purchase
 * callbacks. Static methods reach the scene instance stored in Game to start coroutines, own the
 * theme AudioSource and name the alert receiver, so Game must be assigned before FadeToFunction,
 * SetTheme or ShowAlert run. LoadGameData fills LevelData with keys "L1" to "L{FinalLevel}", each
 * holding "L", "C" and "A" entries, and sets DataLoadComplete. SaveGameData writes this data and
 * the counters back, but only after that flag is set. A finished level goes LevelCompleted, then
 * FadeToFunction("TallyScreen"), then LoadTallyScreen, which scores stars through
 * CheckForAchievement before the tally scene loads, while a failure fades to ReloadLevel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csGameManager : MonoBehaviour
{
	
	/// <summary>
	/// Each level built in BuildZoneLibrary carries one of these; CheckForAchievement grants the
	/// extra star only for Greedy, Sneaky, Speedy, Bully, Risky, Heroic, Showoff and Clever, so
	/// None, Training, Bonus and Butterflies levels cannot earn it.
	/// </summary>
	public enum ChallengeTypes
	{
		None,
		Greedy,
		Speedy,
		Sneaky,
		Bully,
		Risky,
		Heroic,
		Showoff,
		Clever,
		Training,
		Bonus,
		Butterflies
	}


	public enum ProductionAPIs
	{
		NONE,
		CRYSTAL,
		MOBAGE
	}


	public enum SupportedLanguages
	{
		ENGLISH,
		MANDARIN,
		FRENCH,
		ITALIAN,
		GERMAN,
		SPANISH,
		KOREAN,
		JAPANESE,
		PORTUGEUSE,
		HINDI,
		SWEDISH,
		DANISH,
		DUTCH,
		NORWEGIAN,
		RUSSIAN,
		ARABIC
	}
	/// <summary>
	/// SetDpadFocus places the pad only for DPadLeft and DPadRight, and SaveGameData keeps a single
	/// bit of this: SEAC is 1 for JoystickFixed and 0 for every other scheme.
	/// </summary>
	public enum ControlSchemes
	{
		JoystickLoose,
		JoystickFixed,
		DPadLeft,
		DPadRight,
		PathDrawing,
		InitialTap
	}
	// Level states in the xm chapter arrays (xmGameData.chapterNLevelDatas): 5 passed, 0 locked.
	public static class StatePerTryLevel
	{
		public const int PASSED = 5;
		public const int LOCK = 0;
	}

	public static float GameVersion;

	/// <summary>
	/// Every static helper that needs a MonoBehaviour (coroutines, the theme AudioSource, alert
	/// replies, menu components) goes through this instance; of these, only SetTheme checks it for
	/// null.
	/// </summary>
	public static csGameManager Game ;
	public static csGameManager.SupportedLanguages CurrentLanguage = csGameManager.SupportedLanguages.ENGLISH;
	public static csGameManager.ProductionAPIs ProductionAPI = csGameManager.ProductionAPIs.NONE;
	/// <summary>
	/// SaveGameData maps ActiveHat by name to LHAT 1 through 12; the default "Basic" and any
	/// unlisted name are stored as 0.
	/// </summary>
	public static string ActiveHat = "Basic";	public static string InterLevelScene = "DefaultTally";
	public static Vector2 BaseResolution = new Vector2(960f, 640f);
	

	public static ChallangeData challangeData;

	
	public static CEPlayer Player ;
	public static LineDrawer ActiveLineDrawer;
	
	/// <summary>
	/// Per-level progress built by LoadGameData: key "L{n}" for n from 1 to FinalLevel maps to "L"
	/// (1 when unlocked, level 1 unlocked by default), "C" (checked by LoadLevel for a first visit
	/// and set to 1 when a bonus level finishes) and "A" (best star count written by
	/// CheckForAchievement). Indexing a level key that is not present throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<string, Dictionary<string, int>> LevelData;

	
	public static bool EditorMode = false;
	
	public static bool JoystickChases = false;

	
	public static csGameManager.ControlSchemes ControlScheme = csGameManager.ControlSchemes.JoystickLoose;
	public static CameraController CameraController;
	
	public static bool GameplayActive = false;

	
	public static bool AllLevelsArePlayable = false;

	
	public static float LastZoomLevel = 2f;
	public static Vector3 LastOffsetLevel = default(Vector3);
	public static Vector3 LastTiltLevel = default(Vector3);

	
	public static bool IsMuted = false;
	
	public static bool Initialized = false;
	
	public static bool RefreshHUD = false;
	
	/// <summary>
	/// FadeToFunctionRoutine clears LevelFadeIn and then only waits for LevelFadeAlpha to reach 1;
	/// no method in this class raises the alpha, so its starting value of 1 lets a fade pass
	/// straight through.
	/// </summary>
	public static float LevelFadeAlpha = 1f;
	public static bool LevelFadeIn = true;

	
	public static Vector2 InverseResolution;
	public static LevelScript ActiveLevelScript;
	
	public static bool IsPreLevel = false;
	public static bool IsBonus = false;
	
	public static Vector2 DFocus;
	public static Vector2 DTouch;
	public static float DMagnitude = 0f;
	public static float GlobalVolume = 1f;
	
	/// <summary>
	/// Transition methods set this to "RESUME", to an empty string or to null; ReloadLevel picks
	/// the empty string while the player's MightyMuck mode is active.
	/// </summary>
	public static string LastTheme = "NONE";
	
	public static bool GotNewAchievement = false;
	public static bool GotAchievement = false;
	public static bool LevelNeedsTransition = true;
	public static bool UnlockedBonusLevel = false;
	public static bool UnlockedNewChapter = false;
	
	public static InterLevelController InterLevelControl;
	
	public static float SleepDistance = 4800f;

	
	public static bool ContinueMoving = false;

	
	public static bool DynamicCameraEnabled = true;

	
	public static string CutsceneToLoad = "IntroCutscene";
	public static int MotionComicId = 0;

	
	public static GameObject PlayerPrefab;
	public static GameObject PlayerGHPrefab;
	public static GameObject PoofPrefab;
	public static GameObject SmokePrefab;
	public static GameObject StaticSpherePrefab;
	public static GameObject SnowPrefab;
	
	public static Shader GlowComposeShader;
	public static Shader GlowConeTapShader;
	public static Shader GlowDownSampleShader;
	public static Shader NightVisionShader;

	
	public static AudioClip sClick;
	public static AudioClip sPurchase;
	public static AudioClip sAlarmLoop;
	public static AudioClip sCCTheme;
	public static AudioClip sTFTheme;
	public static AudioClip sLABTheme;
	public static AudioClip sPROTheme;
	public static AudioClip sBonusTheme;
	public static AudioClip sGHTheme;
	public static AudioClip sLevelComplete;
	public static AudioClip sLevelFailed;
	public static AudioClip sChallengeComplete;
	public static AudioClip sChallengeFailed;
	public static AudioClip sMightyMuckTheme;
	public static AudioClip sClownTheme;
	public static AudioClip sCowboyTheme;
	public static AudioClip sFruitTheme;
	public static AudioClip sHeadphonesTheme;
	public static AudioClip sTophatTheme;
	public static AudioClip sVikingTheme;
	public static AudioClip sNinjetteTheme;
	public static AudioClip sBrutusTheme;
	public static AudioClip sHolidayTheme;
	public static AudioClip sEndLevelDoor;
	public static AudioClip sPirateTheme;
	
	/// <summary>
	/// Doubles as ToggleMusic's state: 0 means the theme plays at its set volume, any other value
	/// is the volume saved while muted.
	/// </summary>
	public static float StoredMusicVolume = 0f;
	
	/// <summary>
	/// Mirrors the last value given to SetGameTimeScale; ReloadLevel and the return methods reset
	/// Time.timeScale to 1 without updating this field.
	/// </summary>
	public static float GameTimeScale = 1f;

	
	public static int LastLevelPlayed = 0;
	
	public static int MediaID = 0;
	public static bool IsMediaCutscene = false;
	
	public static bool AdDownloadCompleted = false;
	public static bool AdImageDownloadCompleted = false;
	public static bool NoInternetConnection = false;
	
	public static int LevelFailCount = 0;
	
	public static bool HasDisplayedPromoAd = false;

	
	public static bool LastBonusCrystalCollected = false;
	public static bool ModalScreenIsActive = false;
	
	/// <summary>
	/// Created by SetTheme on first use; the music methods check it against null before changing
	/// its volume.
	/// </summary>
	[HideInInspector]
	public AudioSource ActiveTheme;
	[HideInInspector]
	public AudioClip LastActiveTheme;
	
	public static bool IsPlayingNonLevelTheme = false;
	public static float EnemyViewMod = 1f;
	
	private bool MouseDown;
	private bool MouseClicked;
	
	/// <summary>
	/// SaveGameData does nothing until LoadGameData sets this, so an early quit or pause cannot
	/// overwrite stored progress with default values or walk a LevelData that is still null.
	/// </summary>
	public static bool DataLoadComplete = false;
		
	public static bool HasObtainedFreeCrystalsFromFacebook = false;
	public static bool NewAdsExist = false;

	
	public static bool AndroidBillingIsSupported = false;
	/// <summary>
	/// Starts true, so LevelCompleted and LevelFailed skip their main work until it is cleared;
	/// each sets it back, so only the first completion or failure of a run is handled.
	/// </summary>
	public static bool GameplayEnded = true;
	
	public static int LevelsPlayedThisSessionForAds = 0;

	
	public static float TotalDistanceTraveled = 0f;

	
	public static float TimeAlarmActive = 0f;

	
	public static float TimeSinceLoad = 0f;
	
	public static bool isMarketingBuild = false;

	
	/// <summary>
	/// Session counters are floats that grow by 1f per event: ReloadLevel adds restarts,
	/// LevelCompleted completions and LevelFailed failures.
	/// </summary>
	public static float LevelsPlayedThisSession = 0f;
	public static float LevelsCompletedThisSession = 0f;
	public static float LevelsFailedThisSession = 0f;
	public static float LevelsRestartedThisSession = 0f;
	public static float InAppPurchasesThisSession = 0f;

	
	public static string DefaultMenu = "StartMenu";
	public static string CurrentMenu = "NONE";
	
	public static int AchievementPoints = 0;
	public static int CurrentZone = 0;
	public static int CurrentChapter = 0;
	public static int CurrentLevel = 0;
	/// <summary>
	/// Upper bound for LevelData keys and for LoadLevel; LoadGameData, SaveGameData and the reset
	/// methods all loop from 1 to FinalLevel, so raising it adds new L{n} entries on the next load.
	/// </summary>
	public static int FinalLevel = 36;

	
	public static bool HasShownControlSelection = false;

	
	/// <summary>
	/// Saved as GHP1 to GHP3 (1 or 0) by SaveGameData and cleared by ResetAllSavedData.
	/// </summary>
	public static bool GHP1 = false;
	public static bool GHP2 = false;
	public static bool GHP3 = false;
	
	public static bool Setting_MusicEnabled = true;
	public static bool Setting_SwipeEnabled = true;
	public static bool Setting_FixedDPad = true;
	public static bool Setting_TiltEnabled = true;

	
	public static int LightningPurchaseCost = 20;
	public static int GhostPurchaseCost = 20;
	public static int BeakerPurchaseCost = 20;
	public static int WelkHatPurchaseCost = 20;
	public static int MightyMuckPurchaseCost = 50;
	public static int PlayerCrystalsPurchased = 0;
	public static int PlayerCrystalsEarned = 0;
	public static int PlayerCrystalsSpent = 0;
	public static int PlayerCoins = 0;
	/// <summary>
	/// Balance derived from the three counters and clamped at 0: purchased 20, earned 5, spent 30
	/// gives -5, returned as 0. SaveGameData stores the three parts as LUMP, LUME and LUMS, not the
	/// balance.
	/// </summary>
	public static int PlayerCrystals
	{
		get
		{
			return (PlayerCrystalsPurchased + PlayerCrystalsEarned - PlayerCrystalsSpent <= 0) ? 0 : (PlayerCrystalsPurchased + PlayerCrystalsEarned - PlayerCrystalsSpent);
		}
	}
	

	
	/// <summary>
	/// Scene number for every prologue stage: NextPrologueLevel and ReloadPrologueLevel both load
	/// "Level124" and tell stages apart by CurrentPrologueLevel.
	/// </summary>
	public static int PrologueLevelId = 124;
	public static int PrologueTooltipId = 0;
	public static float PrologueTooltipActiveTime = 0f;
	public static float TransitionAudioTime = 19f;
	
	public static int TimesSeenByEnemies = 0;
	/// <summary>
	/// The Speedy check subtracts TimeLevelStarted plus TimeLevelPaused from Time.time, so
	/// TimeLevelPaused has to hold the total paused seconds of the run.
	/// </summary>
	public static float TimeLevelStarted = 0f;
	public static float TimeLevelPaused = 0f;
	public static float TimePauseStarted = 0f;
	/// <summary>
	/// Per-level tallies read by CheckForAchievement and zeroed by ResetLevelStats; the lifetime
	/// counters further down are what SaveGameData persists.
	/// </summary>
	public static int PickupsCollected = 0;
	public static int TotalPickups = 0;
	public static int EnemiesDefeated = 0;
	public static int TotalEnemies = 0;
	public static int RescuedCritters = 0;
	public static int TrappedCritters = 0;
	public static int LostCritters = 0;
	public static bool FoundHiddenItem = false;

	
	public static int CurrentPrologueLevel = 0;
	public static int PrologueTacos = 0;
	public static int BonusTacosCollected = 0;
	public static int BonusTacosTotal = 0;
	public static int ButterfliesCollected = 0;

	
	/// <summary>
	/// Lifetime counters written by SaveGameData under A_ keys and left alone by ResetLevelStats;
	/// CrittersRescued grows in CheckForAchievement by each Heroic level's net rescues.
	/// </summary>
	public static int WelkGuardsKOd = 0;
	public static int KOdByWelkGuard = 0;
	public static int ScientistsAlerted = 0;
	public static int ScientistsKOd = 0;
	public static int CagesOpened = 0;
	public static int CrittersSacrificed = 0;
	public static int CrittersRescued = 0;
	public static int KOdByOozePit = 0;
	public static int KOdByTCB = 0;
	public static int KOdByFirePit = 0;
	public static int GuardamatonsKOd = 0;
	public static int KOdByGuardamaton = 0;
	public static int KOdByLaserGrid = 0;
	public static int RampagePickupsCollected = 0;
	public static int GhostPickupsCollected = 0;
	public static int WelkHatPickupsCollected = 0;
	public static int FlashPickupsCollected = 0;
	public static int GaseousPickupsCollected = 0;
	public static int TotalPickupsCollected = 0;
	public static int AlarmsCanceledByPickups = 0;
	public static int EscapeAlertedGuardByPickup = 0;
	public static int SwitchesHit = 0;
	public static int KOdEnemiesWithTraps = 0;
	public static int KOdByTraps = 0;
	public static int TotalButterfliesCollected = 0;
	public static int LevelsReplayed = 0;
	public static int ChartBoostCounter = 0;
	
	/// <summary>
	/// Built by BuildZoneLibrary as one zone whose chapters are indexed 0 to 6; LoadLevel and
	/// CheckForAchievement read
	/// Zones[CurrentZone].Chapters[CurrentChapter].Levels[GetAdjustedIndex()], so it must be built
	/// before either runs.
	/// </summary>
	public static List<ZoneData> Zones;

	public static bool HasFailedChallenge = false;
	public static bool HasCompletedChallenge = false;
	public static Rect ChallengeStarTexture;
	
	public static bool Alarmed = false;
	
	

	public static AudioClip sStartMenu;
	public static AudioClip sSelectMenu;
	public static AudioClip sCoins;
	public static AudioClip sSuper;
	public static AudioClip sCompleteLevel;
	public static AudioClip sGirlLaugh1;
	public static AudioClip sGirlLaugh2;
	public static AudioClip sGirlLaugh3;
	public static AudioClip sOpenTrunk;
	public static AudioClip sOpenDoor;
	public static AudioClip sScientistFound;
	public static AudioClip sChapter0;
	public static AudioClip sChapter1;
	public static AudioClip sChapter2;
	public static AudioClip sChapter3;
	public static AudioClip sChapter4;
	public static AudioClip sChapter5;
	
	/// <summary>
	/// Hooks the purchase handlers below into the store SDK's success events once, and only if
	/// xmStoreSDK.instance already exists when Start runs; an instance created later gets no
	/// handlers from here.
	/// </summary>
	private void Start()
	{
		
		if (xmStoreSDK.instance != null)
		{
			xmStoreSDK.instance.buyCharacter1Success += PurchaseCharacter1Success;
			xmStoreSDK.instance.buyCharacter2Success += PurchaseCharacter2Success;
			xmStoreSDK.instance.buyCharacter3Success += PurchaseCharacter3Success;
			xmStoreSDK.instance.buyCharacter4Success += PurchaseCharacter4Success;
			
			xmStoreSDK.instance.buyCrystal1Success += PurchaseCrystal1Success;
			xmStoreSDK.instance.buyCrystal2Success += PurchaseCrystal2Success;
			xmStoreSDK.instance.buyCrystal3Success += PurchaseCrystal3Success;
			
			xmStoreSDK.instance.buyCoin1Success += PurchaseCoin1Success;
			xmStoreSDK.instance.buyCoin2Success += PurchaseCoin2Success;
			xmStoreSDK.instance.buyCoin3Success += PurchaseCoin3Success;
			

			xmStoreSDK.instance.buyChapter2Success += PurchaseChapter2;
			xmStoreSDK.instance.buyChapter3Success += PurchaseChapter3;
			xmStoreSDK.instance.buyChapter4Success += PurchaseChapter4;

		}
		

	}
	
	/// <summary>
	/// Polls every half second and copies the device's landscape side to the screen; portrait,
	/// face-up and unknown readings leave the screen orientation as it was. The loop never exits,
	/// so it runs until stopped or until its object is destroyed.
	/// </summary>
	IEnumerator CheckDeviceOrientation()
	{
		for (;;)
		{
			if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			{
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Zeroes every per-level tally and flag, plus the pickup classes' static scid counters and the
	/// GTacos list, so a reload or new level counts from scratch. Lifetime A_ counters, crystals
	/// and LevelData are untouched. LoadTallyScreen scores stars without calling this first, so the
	/// tallies still describe the finished level at that point.
	/// </summary>
	public static void ResetLevelStats()
	{
		StoreMenu.ReturnToPauseMenu = false;
		TimesSeenByEnemies = 0;
		TimeLevelStarted = 0f;
		TimeLevelPaused = 0f;
		PickupsCollected = 0;
		TotalPickups = 0;
		EnemiesDefeated = 0;
		TotalEnemies = 0;
		RescuedCritters = 0;
		TrappedCritters = 0;
		LostCritters = 0;
		PrologueTacos = 0;
		BonusTacosCollected = 0;
		BonusTacosTotal = 0;
		DMagnitude = 0f;
		ButterfliesCollected = 0;
		BonusTaco.scid = 0;
		ProTaco.scid = 0;
		Pickup_Taco.scid = 0;
		Pickup_Present.scid = 0;
		Pickup_TacoG.scid = 0;
		Pickup_TacoG.GTacos.Clear();
		HasFailedChallenge = false;
		HasCompletedChallenge = false;
		LastBonusCrystalCollected = false;
		FoundHiddenItem = false;
		GotNewAchievement = false;
		GotAchievement = false;
		UnlockedBonusLevel = false;
		UnlockedNewChapter = false;
		Alarmed = false;
	}
	
	/// <summary>
	/// Switches the one visible menu; asking for the current name does nothing. The old menu is
	/// torn down only when it has a layer in SpriteCamera.LayerNames: its Close runs, sprite layers
	/// and the render list are cleared and its component, looked up by the menu name, is destroyed.
	/// "NONE" leaves no menu; any other name is built by SetupMenu, whose layer id is stored under
	/// the name, replacing an earlier id, and added to RenderList.
	/// </summary>
	public static void DisplayMenu(string name)
	{
		if (name != CurrentMenu)
		{
			if (SpriteCamera.LayerNames.ContainsKey(CurrentMenu))
			{
				CloseMenu(CurrentMenu);
				SpriteCollection.RemoveLayers();
				SpriteCamera.RenderList.Clear();
				UnityEngine.Object.Destroy(Game.gameObject.GetComponent(CurrentMenu));
			}
			CurrentMenu = name;
			if (name != "NONE")
			{
				int value = SetupMenu(CurrentMenu);
				// The menu's own behaviour (Awake starts its input loop) is added once its sprites are set up.
				Type menuType = Type.GetType(name);
				// Type.GetType with a bare name searches only the calling assembly and mscorlib;
				// when nothing matches, no component is added but the layer is still registered
				// below.
				if (menuType != null) Game.gameObject.AddComponent(menuType);
				if (SpriteCamera.LayerNames.ContainsKey(name))
				{
					SpriteCamera.LayerNames[name] = value;
				}
				else
				{
					SpriteCamera.LayerNames.Add(name, value);
				}
				// When the old menu had no registered layer, RenderList was not cleared, so this
				// layer is added beside whatever is already listed.
				SpriteCamera.RenderList.Add(SpriteCamera.LayerNames[CurrentMenu]);
			}
		}
	}
	
	/// <summary>
	/// Dispatches by menu name to that menu's static Setup, which returns the sprite layer id that
	/// DisplayMenu records. Unknown names fall back to StartMenu.Setup, so DisplayMenu then
	/// registers StartMenu's layer under the unknown name.
	/// </summary>
	public static int SetupMenu(string name)
	{
		int result = -1;
		switch (name)
		{
		case "StartMenu":
			result = StartMenu.Setup();
			break;
		case "AboutPage":
			result = AboutPage.Setup();
			break;
		case "ChapterSelect":
			result = ChapterSelect.Setup();
			break;
		case "LevelSelect":
			result = LevelSelect.Setup();
			break;
		case "PreLevelMenu":
			result = PreLevelMenu.Setup();
			break;
		case "PostLevelMenu":
			result = PostLevelMenu.Setup();
			break;
		case "PauseMenu":
			result = PauseMenu.Setup();
			break;
		case "HelpScreen":
			result = HelpScreen.Setup();
			break;
		case "HUD":
			result = HUD.Setup();
			break;
		case "LoadingScreen_Zalrizo":
			result = LoadingScreen_Zalrizo.Setup();
			break;
		case "LoadingScreen_TorlaNex":
			result = LoadingScreen_TorlaNex.Setup();
			break;
		case "PrologueHUD":
			result = PrologueHUD.Setup();
			break;
		case "MotionComic":
			result = MotionComic.Setup();
			break;
		case "PostBonusMenu":
			result = PostBonusMenu.Setup();
			break;
		case "MediaMenu":
			result = MediaMenu.Setup();
			break;
		case "MediaViewer":
			result = MediaViewer.Setup();
			break;
		case "SettingsMenu":
			result = SettingsMenu.Setup();
			break;
		case "MoreMuckMenu":
			result = MoreMuckMenu.Setup();
			break;
		case "PreLevelOfferMenu":
			result = PreLevelOfferMenu.Setup();
			break;
		case "StoreMenu":
			result = StoreMenu.Setup();
			break;
		case "CustomizationMenu":
			result = CustomizationMenu.Setup();
			break;
		case "SelectController":
			result = SelectController.Setup();
			break;
		case "GamecenterMenu":
			result = GamecenterMenu.Setup();
			break;
		default:
			result = StartMenu.Setup();
			break;
		}
		return result;
	}
	
	/// <summary>
	/// Teardown counterpart of SetupMenu; a name with no case, including "NONE", does nothing.
	/// </summary>
	public static void CloseMenu(string name)
	{
		switch (name)
		{
		case "StartMenu":
			StartMenu.Close();
			break;
		case "AboutPage":
			AboutPage.Close();
			break;
		case "ChapterSelect":
			ChapterSelect.Close();
			break;
		case "LevelSelect":
			LevelSelect.Close();
			break;
		case "PreLevelMenu":
			PreLevelMenu.Close();
			break;
		case "PostLevelMenu":
			PostLevelMenu.Close();
			break;
		case "PauseMenu":
			PauseMenu.Close();
			break;
		case "HelpScreen":
			HelpScreen.Close();
			break;
		case "HUD":
			HUD.Close();
			break;
		case "LoadingScreen_Zalrizo":
			LoadingScreen_Zalrizo.Close();
			break;
		case "LoadingScreen_TorlaNex":
			LoadingScreen_TorlaNex.Close();
			break;
		case "PrologueHUD":
			PrologueHUD.Close();
			break;
		case "MotionComic":
			MotionComic.Close();
			break;
		case "PostBonusMenu":
			PostBonusMenu.Close();
			break;
		case "MediaMenu":
			MediaMenu.Close();
			break;
		case "MediaViewer":
			MediaViewer.Close();
			break;
		case "SettingsMenu":
			SettingsMenu.Close();
			break;
		case "MoreMuckMenu":
			MoreMuckMenu.Close();
			break;
		case "PreLevelOfferMenu":
			PreLevelOfferMenu.Close();
			break;
		case "StoreMenu":
			StoreMenu.Close();
			break;
		case "CustomizationMenu":
			CustomizationMenu.Close();
			break;
		case "SelectController":
			SelectController.Close();
			break;
		case "GamecenterMenu":
			GamecenterMenu.Close();
			break;
		}
	}
	
	public static void TrackEvent(string name)
	{
		UnityEngine.Debug.Log("Close Store Event");

	}
	
	public static void TrackEvent(string name, int value)
	{
	}
	
	public static void TrackEvent(string name, float value)
	{
	}
	
	public static void TrackEvent(string name, bool repeatable)
	{
	}
	
	public static void TrackEvent(string name, int value, bool repeatable)
	{
	}
	
	public static void TrackEvent(string name, float value, bool repeatable)
	{
	}
	/// <summary>
	/// Seeds every missing PlayerPrefs key with its default, reads AP, LPL, FFBC and NWAD into the
	/// statics, then rebuilds LevelData from the L{n}L, L{n}C and L{n}A keys. Keys already present
	/// keep their values, so a repeat call only bumps RVWCTR and reloads LevelData from storage. It
	/// must run before SaveGameData, which stays inert until DataLoadComplete is set at the end.
	/// </summary>
	public static void LoadGameData()
	{
		if (!PlayerPrefs.HasKey("RVWCTR"))
		{
			PlayerPrefs.SetInt("RVWCTR", 0);
		}
		else
		{
			// RVWCTR counts loads: it is set to 0 on the first run and raised by one on each later
			// call.
			int @int = PlayerPrefs.GetInt("RVWCTR");
			PlayerPrefs.SetInt("RVWCTR", @int + 1);
		}
		if (!PlayerPrefs.HasKey("RVWDON"))
		{
			PlayerPrefs.SetInt("RVWDON", 0);
		}
		if (!PlayerPrefs.HasKey("FLE_uniquePayingUser"))
		{
			PlayerPrefs.SetInt("FLE_uniquePayingUser", 0);
		}
		if (!PlayerPrefs.HasKey("FLE_completeTutorial"))
		{
			PlayerPrefs.SetInt("FLE_completeTutorial", 0);
		}
		if (!PlayerPrefs.HasKey("FLE_completeMuckLabs1"))
		{
			PlayerPrefs.SetInt("FLE_completeMuckLabs1", 0);
		}
		if (!PlayerPrefs.HasKey("FLE_completeMuckLabs2"))
		{
			PlayerPrefs.SetInt("FLE_completeMuckLabs2", 0);
		}
		if (!PlayerPrefs.HasKey("FLE_completeMuckLabs3"))
		{
			PlayerPrefs.SetInt("FLE_completeMuckLabs3", 0);
		}
		if (!PlayerPrefs.HasKey("FLE_completeTesting1"))
		{
			PlayerPrefs.SetInt("FLE_completeTesting1", 0);
		}
		if (!PlayerPrefs.HasKey("FLE_completeTesting2"))
		{
			PlayerPrefs.SetInt("FLE_completeTesting2", 0);
		}
		if (!PlayerPrefs.HasKey("FLE_completeCommand3"))
		{
			PlayerPrefs.SetInt("FLE_completeCommand3", 0);
		}
		if (!PlayerPrefs.HasKey("FLE_completeCommand1"))
		{
			PlayerPrefs.SetInt("FLE_completeCommand1", 0);
		}
		if (!PlayerPrefs.HasKey("FLE_completeCommand2"))
		{
			PlayerPrefs.SetInt("FLE_completeCommand2", 0);
		}
		if (!PlayerPrefs.HasKey("FLE_completeCommand3"))
		{
			PlayerPrefs.SetInt("FLE_completeCommand3", 0);
		}
		if (!PlayerPrefs.HasKey("GEAR"))
		{
			PlayerPrefs.SetInt("GEAR", 0);
		}
		if (!PlayerPrefs.HasKey("AP"))
		{
			PlayerPrefs.SetInt("AP", 0);
		}
		AchievementPoints = PlayerPrefs.GetInt("AP");
		if (!PlayerPrefs.HasKey("LPL"))
		{
			PlayerPrefs.SetInt("LPL", 1);
		}
		CurrentLevel = PlayerPrefs.GetInt("LPL");
		if (!PlayerPrefs.HasKey("FFBC"))
		{
			PlayerPrefs.SetInt("FFBC", 0);
		}
		if (PlayerPrefs.GetInt("FFBC") == 1)
		{
			HasObtainedFreeCrystalsFromFacebook = true;
		}
		if (!PlayerPrefs.HasKey("NWAD"))
		{
			PlayerPrefs.SetInt("NWAD", 0);
		}
		if (PlayerPrefs.GetInt("NWAD") == 1)
		{
			NewAdsExist = true;
		}
		// FT is written only when missing, so HelpScreen.IsFirstPlay is set here just on the very
		// first load.
		if (!PlayerPrefs.HasKey("FT"))
		{
			PlayerPrefs.SetInt("FT", 1);
			HelpScreen.IsFirstPlay = true;
		}
		LevelData = new Dictionary<string, Dictionary<string, int>>();
		// Level 1 defaults to unlocked (L = 1) and every other level to locked, with C and A at 0.
		// Entries are rebuilt from storage, so in-memory LevelData changes not yet saved are
		// replaced.
		for (int i = 1; i <= FinalLevel; i++)
		{
			if (!PlayerPrefs.HasKey("L" + i + "L"))
			{
				if (i == 1)
				{
					PlayerPrefs.SetInt("L" + i + "L", 1);
				}
				else
				{
					PlayerPrefs.SetInt("L" + i + "L", 0);
				}
			}
			if (!PlayerPrefs.HasKey("L" + i + "C"))
			{
				PlayerPrefs.SetInt("L" + i + "C", 0);
			}
			if (!PlayerPrefs.HasKey("L" + i + "A"))
			{
				PlayerPrefs.SetInt("L" + i + "A", 0);
			}
			LevelData["L" + i] = new Dictionary<string, int>();
			LevelData["L" + i]["L"] = PlayerPrefs.GetInt("L" + i + "L");
			LevelData["L" + i]["C"] = PlayerPrefs.GetInt("L" + i + "C");
			LevelData["L" + i]["A"] = PlayerPrefs.GetInt("L" + i + "A");
		}
		DataLoadComplete = true;
	}
	
	/// <summary>
	/// Writes the in-memory state back to PlayerPrefs: crystal counters, flags, hat, settings,
	/// lifetime counters, AP, LPL and every LevelData entry. OnApplicationQuit,
	/// OnApplicationPause(true) and the level transition methods call it.
	/// </summary>
	public static void SaveGameData()
	{
		if (!DataLoadComplete)
		{
			return;
		}
		PlayerPrefs.SetInt("LUMP", PlayerCrystalsPurchased);
		PlayerPrefs.SetInt("LUMS", PlayerCrystalsSpent);
		PlayerPrefs.SetInt("LUME", PlayerCrystalsEarned);
		// FFBC and NWAD are only ever set to 1 here, so once stored as 1 they stay 1 even if the
		// static later turns false.
		if (HasObtainedFreeCrystalsFromFacebook)
		{
			PlayerPrefs.SetInt("FFBC", 1);
		}
		if (NewAdsExist)
		{
			PlayerPrefs.SetInt("NWAD", 1);
		}
		// Hat names map to LHAT 1 to 12 in this order; "Basic" and any other name give 0.
		switch (ActiveHat)
		{
		case "Clown":
			PlayerPrefs.SetInt("LHAT", 1);
			break;
		case "Cowboy":
			PlayerPrefs.SetInt("LHAT", 2);
			break;
		case "Fire":
			PlayerPrefs.SetInt("LHAT", 3);
			break;
		case "Fruit":
			PlayerPrefs.SetInt("LHAT", 4);
			break;
		case "Hazmat":
			PlayerPrefs.SetInt("LHAT", 5);
			break;
		case "Headphones":
			PlayerPrefs.SetInt("LHAT", 6);
			break;
		case "Kilowatt":
			PlayerPrefs.SetInt("LHAT", 7);
			break;
		case "Nerd":
			PlayerPrefs.SetInt("LHAT", 8);
			break;
		case "Ninja":
			PlayerPrefs.SetInt("LHAT", 9);
			break;
		case "Tophat":
			PlayerPrefs.SetInt("LHAT", 10);
			break;
		case "Viking":
			PlayerPrefs.SetInt("LHAT", 11);
			break;
		case "Winged":
			PlayerPrefs.SetInt("LHAT", 12);
			break;
		default:
			PlayerPrefs.SetInt("LHAT", 0);
			break;
		}
		if (GHP1)
		{
			PlayerPrefs.SetInt("GHP1", 1);
		}
		else
		{
			PlayerPrefs.SetInt("GHP1", 0);
		}
		if (GHP2)
		{
			PlayerPrefs.SetInt("GHP2", 1);
		}
		else
		{
			PlayerPrefs.SetInt("GHP2", 0);
		}
		if (GHP3)
		{
			PlayerPrefs.SetInt("GHP3", 1);
		}
		else
		{
			PlayerPrefs.SetInt("GHP3", 0);
		}
		if (IsMuted)
		{
			PlayerPrefs.SetInt("MUTE", 1);
		}
		else
		{
			PlayerPrefs.SetInt("MUTE", 0);
		}
		if (Setting_MusicEnabled)
		{
			PlayerPrefs.SetInt("SEME", 1);
		}
		else
		{
			PlayerPrefs.SetInt("SEME", 0);
		}
		if (ControlScheme == csGameManager.ControlSchemes.JoystickFixed)
		{
			PlayerPrefs.SetInt("SEAC", 1);
		}
		else
		{
			PlayerPrefs.SetInt("SEAC", 0);
		}
		PlayerPrefs.SetInt("A_WGKO", WelkGuardsKOd);
		PlayerPrefs.SetInt("A_KOWG", KOdByWelkGuard);
		PlayerPrefs.SetInt("A_SA", ScientistsAlerted);
		PlayerPrefs.SetInt("A_SKO", ScientistsKOd);
		PlayerPrefs.SetInt("A_CO", CagesOpened);
		PlayerPrefs.SetInt("A_CS", CrittersSacrificed);
		PlayerPrefs.SetInt("A_CR", CrittersRescued);
		PlayerPrefs.SetInt("A_OPKO", KOdByOozePit);
		PlayerPrefs.SetInt("A_TCBKO", KOdByTCB);
		PlayerPrefs.SetInt("A_FPKO", KOdByFirePit);
		PlayerPrefs.SetInt("A_GKO", GuardamatonsKOd);
		PlayerPrefs.SetInt("A_KOG", KOdByGuardamaton);
		PlayerPrefs.SetInt("A_LGKO", KOdByLaserGrid);
		PlayerPrefs.SetInt("A_RPC", RampagePickupsCollected);
		PlayerPrefs.SetInt("A_GPC", GhostPickupsCollected);
		PlayerPrefs.SetInt("A_WHPC", WelkHatPickupsCollected);
		PlayerPrefs.SetInt("A_FPC", FlashPickupsCollected);
		PlayerPrefs.SetInt("A_GASPC", GaseousPickupsCollected);
		PlayerPrefs.SetInt("A_TPC", TotalPickupsCollected);
		PlayerPrefs.SetInt("A_ACBP", AlarmsCanceledByPickups);
		PlayerPrefs.SetInt("A_EAGBP", EscapeAlertedGuardByPickup);
		PlayerPrefs.SetInt("A_SH", SwitchesHit);
		PlayerPrefs.SetInt("A_KOEWT", KOdEnemiesWithTraps);
		PlayerPrefs.SetInt("A_KOBT", KOdByTraps);
		PlayerPrefs.SetInt("A_BC", TotalButterfliesCollected);
		PlayerPrefs.SetInt("A_LR", LevelsReplayed);
		PlayerPrefs.SetInt("AP", AchievementPoints);
		PlayerPrefs.SetInt("LPL", CurrentLevel);
		if (HasDisplayedPromoAd)
		{
			PlayerPrefs.SetInt("IAPAD", 1);
		}
		else
		{
			PlayerPrefs.SetInt("IAPAD", 0);
		}
		// Each key from L1 to L{FinalLevel} must exist in LevelData; LoadGameData creates them for
		// the same FinalLevel.
		for (int i = 1; i <= FinalLevel; i++)
		{
			PlayerPrefs.SetInt("L" + i + "L", LevelData["L" + i]["L"]);
			PlayerPrefs.SetInt("L" + i + "C", LevelData["L" + i]["C"]);
			PlayerPrefs.SetInt("L" + i + "A", LevelData["L" + i]["A"]);
		}

	}
	
	/// <summary>
	/// Adds amt to the purchased counter, so a negative amount lowers the balance PlayerCrystals
	/// reports, which still never drops below 0.
	/// </summary>
	public static void AddLumins(int amt)
	{
		PlayerCrystalsPurchased += amt;
		if (amt < 0)
		{
			amt = 0;
		}

	}


	
	/// <summary>
	/// Plays clip as the looping theme on an AudioSource added to Game on first use. The clip is
	/// swapped only when it is non-null and differs from the current one, with the previous clip
	/// kept in LastActiveTheme. Volume comes from the musicvolume pref, default 1: when it is 1,
	/// 0.4 while xmGameUI.instance exists and 1 otherwise; any other value gives 0. Play runs at
	/// the end of every call, including when the clip is unchanged or null.
	/// </summary>
	public static void SetTheme(AudioClip clip)
	{
		if (Game==null)
		{
			return;
		}
		if (Game.ActiveTheme == null)
		{
			Game.ActiveTheme = Game.gameObject.AddComponent<AudioSource>();
		}
		// Comparing as UnityEngine.Object uses Unity's overloaded equality, which also treats a
		// destroyed AudioSource as null.
		if ((UnityEngine.Object)Game.ActiveTheme != (UnityEngine.Object)null)
		{
			if (clip != Game.ActiveTheme.clip && clip != null)
			{
				Game.LastActiveTheme = Game.ActiveTheme.clip;
				Game.ActiveTheme.clip = clip;
				Game.ActiveTheme.Play();
			}
			Game.ActiveTheme.loop = true;
			if (PlayerPrefs.GetInt("musicvolume", 1) == 1)
			{
				if (xmGameUI.instance != null)
				{
					Game.ActiveTheme.volume = 0.4f;
				}
				else
				{
					Game.ActiveTheme.volume = 1f;
				}
			}
			else
			{
				Game.ActiveTheme.volume = 0f;
			}
			Game.ActiveTheme.Play();
		}
	}
	
	public static void StopTheme()
	{
	}
	
	/// <summary>
	/// Picks the theme by xmGameData.selectChapterNum from 0 to 5; any other chapter number leaves
	/// the current theme playing.
	/// </summary>
	public static void SetThemeToBase()
	{
		switch (xmGameData.selectChapterNum)
		{
		case 0:
			SetTheme(sChapter0);
			break;
		case 1:
			SetTheme(sChapter1);
			break;
		case 2:
			SetTheme(sChapter2);
			break;
		case 3:
			SetTheme(sChapter3);
			break;
		case 4:
			SetTheme(sChapter4);
			break;
		case 5:
			SetTheme(sChapter5);
			break;
		}
	}
	
	/// <summary>
	/// Mutes by saving the current volume in StoredMusicVolume and setting 0, and unmutes by
	/// restoring it. Since 0 marks the unmuted state, toggling while the volume is already 0 saves
	/// 0, and the next toggle mutes again instead of restoring.
	/// </summary>
	public static void ToggleMusic()
	{
		if (StoredMusicVolume == 0f)
		{
			if ((UnityEngine.Object)Game.ActiveTheme != (UnityEngine.Object)null)
			{
				StoredMusicVolume = Game.ActiveTheme.volume;
				Game.ActiveTheme.volume = 0f;
			}
		}
		else
		{
			if ((UnityEngine.Object)Game.ActiveTheme != (UnityEngine.Object)null)
			{
				Game.ActiveTheme.volume = StoredMusicVolume;
			}
			// Cleared even when no theme source exists, so the next toggle is treated as a mute.
			StoredMusicVolume = 0f;
		}
	}
	
	/// <summary>
	/// Sets the volume straight to 0 without touching StoredMusicVolume, so ToggleMusic keeps
	/// following its own saved state.
	/// </summary>
	public static void DisableMusic()
	{
		if ((UnityEngine.Object)Game.ActiveTheme != (UnityEngine.Object)null)
		{
			Game.ActiveTheme.volume = 0f;
		}
	}
	
	/// <summary>
	/// Restores a volume of 1, not the 0.4 that SetTheme uses while xmGameUI is present.
	/// </summary>
	public static void EnableMusic()
	{
		if ((UnityEngine.Object)Game.ActiveTheme != (UnityEngine.Object)null)
		{
			Game.ActiveTheme.volume = 1f;
		}
	}
	
	/// <summary>
	/// One-shot sound at pos through AudioSource.PlayClipAtPoint, which creates a temporary source;
	/// skipped while IsMuted is set or when clip is null.
	/// </summary>
	public static void PlaySound(AudioClip clip, Vector3 pos)
	{
		if (!IsMuted && clip != null)
		{
			AudioSource.PlayClipAtPoint(clip, pos);
		}
	}
	
	/// <summary>
	/// Same as the two-argument form with an explicit volume; the alarm sequences use it to play
	/// quieter repeats.
	/// </summary>
	public static void PlaySound(AudioClip clip, Vector3 pos, float volume)
	{
		if (!IsMuted && clip != null)
		{
			AudioSource.PlayClipAtPoint(clip, pos, volume);
		}
	}

	/// <summary>
	/// Forces the first-play help flag and opens the TorlaNex loading screen as DisplayMenu's
	/// current menu.
	/// </summary>
	public static void SimulateFirstPlay()
	{
		HelpScreen.IsFirstPlay = true;
		DisplayMenu("LoadingScreen_TorlaNex");
	}
	
	/// <summary>
	/// Places the pad centre 150 units in from the bottom corner on the chosen side, scaled by
	/// GUIAtlas.AspectMod: on a 960x640 screen with AspectMod (1, 1), DPadLeft gives (150, 490) and
	/// DPadRight (810, 490). Other schemes leave DFocus unchanged.
	/// </summary>
	public static void SetDpadFocus()
	{
		if (ControlScheme == csGameManager.ControlSchemes.DPadLeft)
		{
			DFocus = new Vector2(150f * GUIAtlas.AspectMod.x, (float)Screen.height - 150f * GUIAtlas.AspectMod.y);
		}
		else if (ControlScheme == csGameManager.ControlSchemes.DPadRight)
		{
			DFocus = new Vector2((float)Screen.width - 150f * GUIAtlas.AspectMod.x, (float)Screen.height - 150f * GUIAtlas.AspectMod.y);
		}
	}

	/// <summary>
	/// Sets spent equal to purchased so the balance falls back to earned crystals alone: purchased
	/// 50, earned 10, spent 5 becomes spent 50 and PlayerCrystals 10. Only LUMS is written to
	/// PlayerPrefs here.
	/// </summary>
	public static void ResetLuminCounts()
	{
		PlayerPrefs.SetInt("LUMS", PlayerCrystalsPurchased);
		PlayerCrystalsSpent = PlayerCrystalsPurchased;
	}

	/// <summary>
	/// Clears stars and unlocks for every level in memory, level 1 included; C values are kept and
	/// storage changes only when SaveGameData next runs.
	/// </summary>
	public static void ResetSavedChallengeData()
	{
		for (int i = 1; i <= FinalLevel; i++)
		{
			LevelData["L" + i]["A"] = 0;
			LevelData["L" + i]["L"] = 0;
		}
	}

	/// <summary>
	/// Starts from cleared data and gives levels 2 through 18 one star each, so GetAchievementCount
	/// then returns 17 while no level is unlocked.
	/// </summary>
	public static void SetTestSavedChallengeData()
	{
		ResetSavedChallengeData();
		for (int i = 2; i <= 18; i++)
		{
			LevelData["L" + i]["A"] = 1;
		}
	}

	/// <summary>
	/// Sets the flag only; the L unlock values in LevelData stay as they are.
	/// </summary>
	public static void UnlockAllLevelData()
	{
		AllLevelsArePlayable = true;
	}
	
	/// <summary>
	/// Returns LevelData to a fresh profile (level 1 unlocked, all else locked, no completions or
	/// stars) and zeroes the HAT, LHAT, CHP and MC keys in PlayerPrefs directly. LevelData reaches
	/// storage only on the next SaveGameData; crystals and lifetime counters are kept.
	/// </summary>
	public static void ResetAllSavedData()
	{
		for (int i = 1; i <= FinalLevel; i++)
		{
			if (i == 1)
			{
				LevelData["L" + i]["L"] = 1;
			}
			else
			{
				LevelData["L" + i]["L"] = 0;
			}
			LevelData["L" + i]["C"] = 0;
			LevelData["L" + i]["A"] = 0;
		}
		HelpScreen.IsFirstPlay = true;
		PlayerPrefs.SetInt("HAT1", 0);
		PlayerPrefs.SetInt("HAT2", 0);
		PlayerPrefs.SetInt("HAT3", 0);
		PlayerPrefs.SetInt("HAT4", 0);
		PlayerPrefs.SetInt("HAT5", 0);
		PlayerPrefs.SetInt("HAT6", 0);
		PlayerPrefs.SetInt("HAT7", 0);
		PlayerPrefs.SetInt("HAT8", 0);
		PlayerPrefs.SetInt("HAT9", 0);
		PlayerPrefs.SetInt("HAT10", 0);
		PlayerPrefs.SetInt("HAT11", 0);
		PlayerPrefs.SetInt("HAT12", 0);
		PlayerPrefs.SetInt("LHAT", 0);
		PlayerPrefs.SetInt("CHP2", 0);
		PlayerPrefs.SetInt("CHP3", 0);
		PlayerPrefs.SetInt("MC1", 0);
		PlayerPrefs.SetInt("MC2", 0);
		PlayerPrefs.SetInt("MC3", 0);
		PlayerPrefs.SetInt("MC4", 0);
		PlayerPrefs.SetInt("MC5", 0);
		PlayerPrefs.SetInt("MC6", 0);
		PlayerPrefs.SetInt("MC7", 0);
		PlayerPrefs.SetInt("MC8", 0);
		PlayerPrefs.SetInt("MC9", 0);
		PlayerPrefs.SetInt("MC10", 0);
		PlayerPrefs.SetInt("MC11", 0);
		PlayerPrefs.SetInt("MC12", 0);
		GHP1 = false;
		GHP2 = false;
		GHP3 = false;
	}
	
	/// <summary>
	/// Clamps to a floor of 0.01 so time slows but never stops through this path: 0 or -1 becomes
	/// 0.01, 0.5 stays 0.5, and there is no upper limit.
	/// </summary>
	public static void SetGameTimeScale(float v)
	{
		if (v <= 0.01f)
		{
			v = 0.01f;
		}
		GameTimeScale = v;
		Time.timeScale = v;
	}
	
	/// <summary>
	/// Restarts the loaded scene. The level script hears OnLevelUnload first, and Player must be
	/// non-null for the MightyMuck check. Time scale goes back to 1 before stats are reset and data
	/// saved, because Time.timeScale is global and a paused or slowed value would otherwise carry
	/// into the reloaded scene.
	/// </summary>
	public static void ReloadLevel()
	{
		Debug.Log("Reloading Level");
		LevelsRestartedThisSession += 1f;
		DisableAlarm();
		if (ActiveLevelScript != null)
		{
			ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
		}
		if (Player.MightyMuckActive)
		{
			LastTheme = string.Empty;
		}
		else
		{
			LastTheme = "RESUME";
		}
		Time.timeScale = 1f;
		ResetLevelStats();
		SaveGameData();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Same teardown as ReloadLevel, but clears LastTheme, also saves xmGameData and loads the
	/// "Menu" scene.
	/// </summary>
	public static void ReturnToStartMenu()
	{
		DisableAlarm();
		if (ActiveLevelScript != null)
		{
			ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
		}
		LastTheme = null;
		Time.timeScale = 1f;
		ResetLevelStats();
		SaveGameData();
		xmGameData.SaveLevelData();
		Application.LoadLevel("Menu");
	}
	
	/// <summary>
	/// Unlike ReturnToStartMenu, loads "MainMenu" with DefaultMenu set to LevelSelect and does not
	/// call xmGameData.SaveLevelData.
	/// </summary>
	public static void ReturnToLevelSelect()
	{
		DisableAlarm();
		if (ActiveLevelScript != null)
		{
			ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
		}
	
		LastTheme = null;
		Time.timeScale = 1f;
		ResetLevelStats();
		SaveGameData();
		DefaultMenu = "LevelSelect";
		Application.LoadLevel("MainMenu");
	}
	
	/// <summary>
	/// As ReturnToLevelSelect with DefaultMenu set to ChapterSelect; NextLevel calls it when a
	/// chapter's levels run out.
	/// </summary>
	public static void ReturnToChapterSelect()
	{
		DisableAlarm();
		if (ActiveLevelScript != null)
		{
			ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
		}

		LastTheme = null;
		Time.timeScale = 1f;
		ResetLevelStats();
		SaveGameData();
		DefaultMenu = "ChapterSelect";
		Application.LoadLevel("MainMenu");
	}
	
	
	/// <summary>
	/// Ignores numbers outside 1 to FinalLevel. Otherwise it resets stats, stores the number as
	/// CurrentLevel and LPL, and picks a scene by chapter. Chapter 5 maps level to scene number:
	/// below 144 subtract 24, so 133 loads Level109; 144 and up add 19, so 145 loads Level164.
	/// Chapter 6 loads nothing.
	/// </summary>
	public static void LoadLevel(int LevelNumber)
	{
		if (LevelNumber > 0 && LevelNumber <= FinalLevel)
		{
			ResetLevelStats();
			CurrentLevel = LevelNumber;
			PlayerPrefs.SetInt("LPL", CurrentLevel);
			IsPreLevel = false;
			if (CurrentChapter == 5)
			{
				int num = 0;
				
	
				if (CurrentLevel < 144)
				{
					num = CurrentLevel - 24;
				}
				else
				{
					num = CurrentLevel + 19;
				}
			 
				Debug.Log("Loading Level:  CurrentLevel[" + CurrentLevel + "]   Scene[Level" + num + "]");
				Application.LoadLevel("Level" + num);
			}
			else
			{
				// Other chapters look up the level entry to set IsPreLevel on a first visit (an
				// entry with FirstTimeDisplay and C still 0) and clear LevelNeedsTransition from
				// level 109 on, then set xmGameData's chapter and level selection to 1 and load
				// Level1.
				if (CurrentChapter != 6)
				{
					Debug.Log("CurrentLevel:"+CurrentLevel);
					int adjustedIndex = GetAdjustedIndex();
					LevelData levelData = Zones[CurrentZone].Chapters[CurrentChapter].Levels[adjustedIndex];
					if (levelData.FirstTimeDisplay != null && LevelData["L" + CurrentLevel]["C"] == 0)
					{
						IsPreLevel = true;
					}
					if (CurrentLevel >= 109)
					{
						LevelNeedsTransition = false;
					}
					xmGameData.selectChapterNum = 1;
					xmGameData.selectLevelNum = 1;
					Application.LoadLevel("Level" + xmGameData.selectLevelNum);

				}
			}

		}

	}
	
	/// <summary>
	/// Levels up to 108 use their own number and later ones are shifted by 31, so 109 gives 140 and
	/// 131 gives 162.
	/// </summary>
	public static int GetSceneIndexForLevel(int lvl)
	{
		int result = lvl;
		if (lvl > 108)
		{
			result = lvl + 31;
		}
		return result;
	}
	
	/// <summary>
	/// Advances CurrentLevel and decides where to go. num is the level's position relative to
	/// CurrentChapter * 36, and a value of 1 means the chapter's levels are done. With
	/// CurrentChapter 1 after level 36: CurrentLevel 37, num 1, so the chapter becomes 2,
	/// CurrentLevel becomes 73 and chapter select opens. After level 5: CurrentLevel 6, num -30, so
	/// L6 is unlocked and loaded. Past 133 a level loads only if already unlocked; otherwise
	/// CurrentLevel resets to 1 and level select opens.
	/// </summary>
	public static void NextLevel()
	{
		CurrentLevel++;
		int num = CurrentLevel - CurrentChapter * 36;
		if (CurrentLevel <= 133)
		{
			if (num == 1 || CurrentLevel == 133)
			{
				CurrentChapter++;
				CurrentLevel = 1 + CurrentChapter * 36;
				ReturnToChapterSelect();
			}
			else
			{
				if (LevelData.ContainsKey("L" + CurrentLevel))
				{
					LevelData["L" + CurrentLevel]["L"] = 1;
				}
				LoadLevel(CurrentLevel);
			}
		}
		else if (LevelData.ContainsKey("L" + CurrentLevel) && LevelData["L" + CurrentLevel]["L"] == 1)
		{
			LoadLevel(CurrentLevel);
		}
		else
		{
			CurrentLevel = 1;
			ReturnToLevelSelect();
		}
	}
	
	/// <summary>
	/// Stats are reset before the level script hears OnLevelComplete, so the script sees zeroed
	/// tallies. Stages 0 to 2 fade to NextPrologueLevel; finishing stage 3 or later sets
	/// TrainingNum to 1 and sends the player to chapter 1, level 1 through the Loading scene, with
	/// xmtransLoading.loadTo naming the target.
	/// </summary>
	public static void PrologueLevelCompleted()
	{
		Debug.Log("Prologue Level Completed!");
		DisableAlarm();
		ResetLevelStats();
		if (ActiveLevelScript != null)
		{
			ActiveLevelScript.SendMessage("OnLevelComplete", SendMessageOptions.DontRequireReceiver);
		}

		if (CurrentPrologueLevel < 3)
		{
			FadeToFunction("NextPrologueLevel");
			return;
		}
		PlayerPrefs.SetInt("TrainingNum", 1);

		xmGameData.selectChapterNum = 1;
		xmGameData.selectLevelNum = 1;
		xmtransLoading.loadTo = "Level" + xmGameData.selectLevelNum;
		Application.LoadLevelAsync("Loading");

	}
	
	/// <summary>
	/// Moves to the next prologue stage by raising CurrentPrologueLevel and reloading the same
	/// prologue scene, with LastTheme "RESUME" and time scale 1 set before the load.
	/// </summary>
	public static void NextPrologueLevel()
	{
		DisableAlarm();
		if (ActiveLevelScript != null)
		{
			ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
		}

		CurrentPrologueLevel++;
		PrologueTacos = 0;
		LastTheme = "RESUME";
		Time.timeScale = 1f;
		ResetLevelStats();
		PlayerPrefs.SetInt("LPL", CurrentLevel);
		Application.LoadLevel("Level" + PrologueLevelId);
	}
	
	/// <summary>
	/// Restarts the current prologue stage: the same steps as NextPrologueLevel without advancing
	/// CurrentPrologueLevel.
	/// </summary>
	public static void ReloadPrologueLevel()
	{
		DisableAlarm();
		if (ActiveLevelScript != null)
		{
			ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
		}

		TrackEvent("Levels Reset", true);
		PrologueTacos = 0;
		LastTheme = "RESUME";
		Time.timeScale = 1f;
		ResetLevelStats();
		PlayerPrefs.SetInt("LPL", CurrentLevel);
		Application.LoadLevel("Level" + PrologueLevelId);
	}
	
	/// <summary>
	/// Does its work once per run, guarded by GameplayEnded. It tells MazeController and Player
	/// that the level is over, then leaves by one of three exits: chapter 0 with an in-game menu
	/// returns to the main menu, a scene with xmGameUI shows its end screen, and anything else
	/// fades to the tally screen. xmGameData.selectChapterNum, not CurrentChapter, decides the
	/// first branch.
	/// </summary>
	public static void LevelCompleted()
	{
		Debug.Log("LevelCompleted Current Level is"+xmGameData.selectChapterLevelNum);
		if (!GameplayEnded)
		{
			MazeController.m_Instance.GameCompleted();


			Debug.Log("Level Completed called");
			Player.IsIdle = true;
			Player.StopAtEndPoint();
			LevelsCompletedThisSession += 1f;
			Debug.Log("Gameplay was active");
			GameplayEnded = true;
			GameplayActive = false;
			if (ActiveLevelScript != null)
			{
				ActiveLevelScript.SendMessage("OnLevelComplete", SendMessageOptions.DontRequireReceiver);
			}
			if (xmGameData.selectChapterNum == 0 && xmMenuInGame.instance != null)
			{
				xmMenuInGame.instance.LoadToMainMenu();	// a maze level goes back to the VR menu
			}
			else if (xmGameUI.instance != null)
			{
				xmGameUI.instance.StartCoroutine(xmGameUI.instance.ShowEnd());
			}
			else
			{
				FadeToFunction("TallyScreen");
			}
		
		 }
	}
	
	/// <summary>
	/// MazeController.GameFailed runs on every call; the rest runs only for the first failure of a
	/// run, which counts it, sends OnLevelFailed to the level script and fades to ReloadLevel so
	/// the same level restarts.
	/// </summary>
	public static void LevelFailed()
	{        
        MazeController.m_Instance.GameFailed();
		if (!GameplayEnded)
		{
			LevelsFailedThisSession += 1f;
			GameplayEnded = true;
			GameplayActive = false;
			DisableAlarm();
			if (ActiveLevelScript != null)
			{
				ActiveLevelScript.SendMessage("OnLevelFailed", SendMessageOptions.DontRequireReceiver);
			}
			FadeToFunction("ReloadLevel");

		}
	}
	
	/// <summary>
	/// Scores the finished level: 1 star for finishing, 1 more for meeting its challenge and 1 for
	/// FoundHiddenItem, giving 1 to 3. It then uses the total from GetAchievementCount to unlock
	/// bonus levels and levels 36 and 72. Zones must be built and the current level must have a
	/// LevelData entry.
	/// </summary>
	public static void CheckForAchievement()
	{
		UnlockedBonusLevel = false;
		UnlockedNewChapter = false;
		int stars = 1;
		int adjustedIndex = GetAdjustedIndex();
		LevelData levelData = Zones[CurrentZone].Chapters[CurrentChapter].Levels[adjustedIndex];
		switch (levelData.Challenge)
		{
		case csGameManager.ChallengeTypes.Greedy:
			// Greedy passes when collected reaches the total, so a level with no pickups passes.
			if (PickupsCollected >= TotalPickups)
			{
				stars++;
			}
			break;
		case csGameManager.ChallengeTypes.Sneaky:
			if (TimesSeenByEnemies == 0)
			{
				stars++;
			}
			break;
		case csGameManager.ChallengeTypes.Speedy:
			// Elapsed play time leaves out pauses: started at 100, paused 5 seconds, completed at
			// 120 gives 15, which beats a limit of 16.
			if (Time.time - (TimeLevelStarted + TimeLevelPaused) < levelData.SpeedyTime)
			{
				stars++;
			}
			break;
		case csGameManager.ChallengeTypes.Bully:
			// Bully and Clever use the same test; with no enemies 0 equals 0 and the star is
			// given.
			if (EnemiesDefeated == TotalEnemies)
			{
				stars++;
			}
			break;
		case csGameManager.ChallengeTypes.Risky:
			if (PickupsCollected == 0)
			{
				stars++;
			}
			break;
		case csGameManager.ChallengeTypes.Heroic:
		{
			// Net rescues are rescued minus lost: 5 rescued, 1 lost, 4 trapped gives 4, equal to
			// the trapped count, so the star is earned and 4 is added to the lifetime
			// CrittersRescued before the achievement check. A net of 0 or less changes nothing.
			int rescuedNet = RescuedCritters - LostCritters;
			if (rescuedNet > 0)
			{
				if (rescuedNet == TrappedCritters)
				{
					stars++;
				}
				CrittersRescued += rescuedNet;
				AchievementsManager.CheckForAchievement("CrittersRescued", CrittersRescued);
			}
			break;
		}
		case csGameManager.ChallengeTypes.Showoff:
			// Showoff wants at least one sighting per enemy: 3 enemies need 3 or more sightings.
			if (TimesSeenByEnemies >= TotalEnemies)
			{
				stars++;
			}
			break;
		case csGameManager.ChallengeTypes.Clever:
			if (EnemiesDefeated == TotalEnemies)
			{
				stars++;
			}
			break;
		}
		ChapterData chapterData = Zones[CurrentZone].Chapters[CurrentChapter];
		if (stars > 1)
		{
			GotAchievement = true;
			// Analytics events are skipped for chapter indices 0, 5 and 6, compared as strings.
			if (chapterData.Index.ToString() != "5" && chapterData.Index.ToString() != "0" && chapterData.Index.ToString() != "6")
			{
				TrackEvent("Challenges Completed", false);
			}
		}
		if (FoundHiddenItem)
		{
			stars++;
			if (chapterData.Index.ToString() != "5" && chapterData.Index.ToString() != "0" && chapterData.Index.ToString() != "6")
			{
				TrackEvent("Crystals Found", false);
			}
		}
		// Only raises the stored value, so a replay with fewer stars keeps the earlier best.
		if (LevelData["L" + CurrentLevel]["A"] < stars)
		{
			LevelData["L" + CurrentLevel]["A"] = stars;
		}
		int bonusIndex = 0;
		
		// Finds the first locked bonus level among keys L133 to L146 and keeps its offset; keys
		// missing from LevelData are skipped, and if none qualifies bonusIndex stays 0.
		for (int i = 1; i < 15; i++)
		{
			if (LevelData.ContainsKey("L" + (i + 132)) && LevelData["L" + (i + 132)]["L"] == 0)
			{
				bonusIndex = i;
				break;
			}
		}
		int achievementCount = GetAchievementCount();
		// Each bonus level needs 25 more total stars than the one before: offset 3 (L135) unlocks
		// at 75. With offset 0 the key is L132, unlocked only if it is present.
		if (achievementCount >= 25 * bonusIndex && LevelData.ContainsKey("L" + (bonusIndex + 132)))
		{
			int bonusLevel = bonusIndex + 132;
			UnlockedBonusLevel = true;
			LevelData["L" + bonusLevel]["L"] = 1;
		}
		// Unlocking L36 at 36 total stars raises UnlockedNewChapter only the first time, tracked
		// by UC1; the 72-star case below does the same with UC2.
		if (achievementCount >= 36&& LevelData["L" + 36]["L"] == 0)
		{
			LevelData["L" + 36]["L"] = 1;

			if (PlayerPrefs.GetInt("UC1") == 0)
			{
			PlayerPrefs.SetInt("UC1", 1);
			UnlockedNewChapter = true;

			}
		}
		if (achievementCount >= 72 && LevelData["L" + 72]["L"] == 0)
		{
			LevelData["L" + 72]["L"] = 1;
			if (PlayerPrefs.GetInt("UC2")==0)
			{
				PlayerPrefs.SetInt("UC2", 1);
				UnlockedNewChapter = true;
			}
		}

	}
	
	/// <summary>
	/// Sums the A star values of every LevelData entry; the result drives each threshold in
	/// CheckForAchievement.
	/// </summary>
	public static int GetAchievementCount()
	{
		Debug.Log("GetAchieventCount debug");
		int total = 0;
		foreach (KeyValuePair<string, Dictionary<string, int>> levelDatum in LevelData)
		{
			total += levelDatum.Value["A"];
		}
		return total;
	}
	
	/// <summary>
	/// Sums the L values, so it counts unlocked entries rather than the C completion flags.
	/// </summary>
	public static int GetCompletedCount()
	{
		int total = 0;
		foreach (KeyValuePair<string, Dictionary<string, int>> levelDatum in LevelData)
		{
			total += levelDatum.Value["L"];
		}
		return total;
	}

	/// <summary>
	/// CheckForAchievement runs here, before the scene change, while the per-level tallies still
	/// describe the finished level.
	/// </summary>
	public static void LoadTallyScreen()
	{
		IsPreLevel = false;
		IsBonus = false;
		CheckForAchievement();
		Application.LoadLevel("InterLevel");
	}
	
	/// <summary>
	/// Bonus levels skip star scoring; the BonusTallyScreen fade case writes C and A itself before
	/// calling this.
	/// </summary>
	public static void LoadBonusTallyScreen()
	{
		IsPreLevel = false;
		IsBonus = true;
		Application.LoadLevel("InterLevel");
	}
	
	/// <summary>
	/// CutsceneToLoad is the hand-off value for the CutsceneLoader scene.
	/// </summary>
	public static void LoadCutScene(string cutscene)
	{
		CutsceneToLoad = cutscene;
		Application.LoadLevel("CutsceneLoader");
	}
	
	/// <summary>
	/// Runs FadeToFunctionRoutine on Game, so Game must be set; the action happens after the fade
	/// and may be delayed further inside the routine.
	/// </summary>
	public static void FadeToFunction(string functionToCall)
	{
		Game.StartCoroutine(Game.FadeToFunctionRoutine(functionToCall));
	}

	/// <summary>
	/// Starts the fade-out by clearing LevelFadeIn, waits until LevelFadeAlpha is 1, then runs the
	/// named action. Delays differ: Level1 and NextLevel wait 3 seconds, TallyScreen and
	/// BonusTallyScreen one frame, NextPrologueLevel 2 seconds only after a death, and
	/// PrologueCutscene only waits 2 seconds. Null or an unknown name does nothing after the fade.
	/// </summary>
	public IEnumerator FadeToFunctionRoutine(string functionToCall)
	{
		LevelFadeIn = false;
		while (LevelFadeAlpha < 1f)
		{
			yield return new WaitForEndOfFrame();
		}
		if (functionToCall != null)
		{
			switch (functionToCall)
			{
			case "Level1":

			{
			    yield return new WaitForSeconds(3);

				LoadLevel(1);
				break;
			}
			case "ReloadLevel":
				// After a death GameplayEnded is forced true before the reload.
				if (Player.HasDied)
				{
					GameplayEnded = true;
				}
				ReloadLevel();
				break;
			case "NextLevel":
				{
					yield return new WaitForSeconds(3);

					NextLevel();

					break;
				}
			case "TallyScreen":
				{
					Debug.Log("by syletor Fading to tally");
					yield return null;
					LoadTallyScreen();
					break;
				}
			case "BonusTallyScreen":
			{
					yield return null;
					if (ActiveLevelScript != null)
					{
						ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
						ActiveLevelScript.SendMessage("OnLevelComplete", SendMessageOptions.DontRequireReceiver);
					}
					// A bonus level is marked completed with one star and saved before its tally,
					// and the theme is silenced.
					LevelData["L" + CurrentLevel]["C"] = 1;
					LevelData["L" + CurrentLevel]["A"] = 1;
					SaveGameData();
                    if (Game.ActiveTheme != null)
					{
						Game.ActiveTheme.volume = 0f;
					}

					LoadBonusTallyScreen();  

					break;
			 }
			case "NextPrologueLevel":
				if (Player.HasDied)
				{
					yield return new WaitForSeconds(2);
				}
				NextPrologueLevel();
				break;
			case "PrologueCutscene":
					yield return new WaitForSeconds(2);
					break;
			}
		}
	}
	
	/// <summary>
	/// Records when the alarm started, sets Alarmed, notifies the level script and plays the alarm
	/// clip once; ActiveLevelScript must be non-null, since it is used without a check.
	/// </summary>
	public static void ActivateAlarm()
	{
		TimeAlarmActive = Time.time;
		Alarmed = true;
		ActiveLevelScript.SendMessage("OnAlarmActivated", SendMessageOptions.DontRequireReceiver);
		DisableAlarm();
		PlaySound(sAlarmLoop, Vector3.zero);
	}
	
	public static void DisableAlarm()
	{
	}
	
	/// <summary>
	/// Stops any running PermalarmSequence before starting a new one so only one repeats the sound;
	/// both calls use the string form, which Unity needs for StopCoroutine to find a coroutine
	/// started by name.
	/// </summary>
	public static void ActivatePermalarm()
	{
		Alarmed = true;
		ActiveLevelScript.SendMessage("OnAlarmActivated", SendMessageOptions.DontRequireReceiver);
		Game.StopCoroutine("PermalarmSequence");
		Game.StartCoroutine("PermalarmSequence");
		PlaySound(sAlarmLoop, Vector3.zero);
	}
	
	public static void ActivateStephenAlarm()
	{
	}
	
	/// <summary>
	/// Plays the alarm at 0.5, 2, 3.5 and 5 seconds with volume falling 0.7, 0.5, 0.3, 0.1; each
	/// play is skipped once gameplay is inactive or ended, but the waits continue.
	/// </summary>
	public IEnumerator StephenAlarmSequence()
	{
		yield return new WaitForSeconds(0.5f);
		if (GameplayActive && !GameplayEnded)
		{
			PlaySound(sAlarmLoop, Vector3.zero, 0.7f);
		}
		yield return new WaitForSeconds(1.5f);
		if (GameplayActive && !GameplayEnded)
		{
			PlaySound(sAlarmLoop, Vector3.zero, 0.5f);
		}
		yield return new WaitForSeconds(1.5f);
		if (GameplayActive && !GameplayEnded)
		{
			PlaySound(sAlarmLoop, Vector3.zero, 0.3f);
		}
		yield return new WaitForSeconds(1.5f);
		if (GameplayActive && !GameplayEnded)
		{
			PlaySound(sAlarmLoop, Vector3.zero, 0.1f);
		}
	}
	
	/// <summary>
	/// Counts whole seconds up to 10 while Alarmed stays set. tmr only holds whole values, so tmr %
	/// 1.5 is 0 at 3, 6 and 9, giving three alarm sounds. However the loop ends, Alarmed is then
	/// set false.
	/// </summary>
	public IEnumerator AlarmSequence()
	{
		float tmr = 0f;
		while (tmr < 10f && Alarmed)
		{
			yield return new WaitForSeconds(1f);
			tmr += 1f;

			if (tmr % 1.5f == 0f && GameplayActive && !GameplayEnded)
			{
				PlaySound(sAlarmLoop, Vector3.zero);
			}
		}
		Alarmed = false;
		DisableAlarm();
	}
	
	/// <summary>
	/// Repeats the alarm every third second for as long as Alarmed stays true; clearing Alarmed
	/// ends it within a second.
	/// </summary>
	public IEnumerator PermalarmSequence()
	{
		int tmr = 0;
		while (Alarmed)
		{
			yield return new WaitForSeconds(1f);
			tmr++;
			if (tmr % 3 == 0)
			{
				PlaySound(sAlarmLoop, Vector3.zero);
			}
		}
	}
	
	/// <summary>
	/// Saves on quit; SaveGameData itself does nothing before data has loaded.
	/// </summary>
	private void OnApplicationQuit()
	{
		SaveGameData();
	}
	
	/// <summary>
	/// Saves when the app goes to the background and, on return, stamps the resume time into
	/// TimeSinceLoad.
	/// </summary>
	private void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			SaveGameData();
		}
		else
		{
			TimeSinceLoad = Time.time;
		}
	}
	
	private void OnApplicationFocus(bool focused)
	{
	}
	
	/// <summary>
	/// Rebuilds Zones from scratch as one zone with seven chapters: 0 Training with one level, 1 to
	/// 3 with 36 levels each, 4 with 24, 5 Bonus with 15 and 6 Grassy Hill with one. The order of
	/// Add calls is the list position that GetAdjustedIndex must match: level n sits at (n - 1) %
	/// 36, so level 37 is the first entry of chapter 2. Time scale is reset to 1 and TimeSinceLoad
	/// stamped.
	/// </summary>
	public static void BuildZoneLibrary()
	{
		Time.timeScale = 1f;
		TimeSinceLoad = Time.time;
		Zones = new List<ZoneData>();
		List<ChapterData> chapters = new List<ChapterData>();
		List<LevelData> levels = new List<LevelData>();
		levels.Clear();
		levels.Add(new LevelData(0, "Level 0", ChallengeTypes.Training));
		chapters.Add(new ChapterData(0, "Training", levels, GUIAtlas.ChapterAtlas_GRAPHIC_CritterTraining, GUIAtlas.TitleAtlas_TEXT_CritterTrainingChapterTitle));
		levels.Clear();
		levels.Add(new LevelData(0, "Level 1", ChallengeTypes.Sneaky,"Challenge_Sneaky"));
		levels.Add(new LevelData(1, "Level 2", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(2, "Level 3", ChallengeTypes.Sneaky, "Pickup_Ghost"));
		levels.Add(new LevelData(3, "Level 4", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(4, "Level 5", ChallengeTypes.Speedy, "Challenge_Speedy", 13f));
		levels.Add(new LevelData(5, "Level 6", ChallengeTypes.Speedy, "Pickup_Flash", 11f));
		levels.Add(new LevelData(6, "Level 7", ChallengeTypes.Speedy, 14f));
		levels.Add(new LevelData(7, "Level 8", ChallengeTypes.Speedy, "Pickup_Rampage", 16f));
		levels.Add(new LevelData(8, "Level 9", ChallengeTypes.Bully, "Challenge_Bully"));
		levels.Add(new LevelData(9, "Level 10", ChallengeTypes.Bully));
		levels.Add(new LevelData(10, "Level 11", ChallengeTypes.Bully));
		levels.Add(new LevelData(11, "Level 12", ChallengeTypes.Bully));
		levels.Add(new LevelData(12, "Level 13", ChallengeTypes.Heroic, "Challenge_Heroic"));
		levels.Add(new LevelData(13, "Level 14", ChallengeTypes.Heroic));
		levels.Add(new LevelData(14, "Level 15", ChallengeTypes.Heroic, "Trap_OozePit"));
		levels.Add(new LevelData(15, "Level 16", ChallengeTypes.Heroic));
		levels.Add(new LevelData(16, "Level 17", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(17, "Level 18", ChallengeTypes.Speedy, "Enemy_WelkScientist", 16f));
		levels.Add(new LevelData(18, "Level 19", ChallengeTypes.Bully));
		levels.Add(new LevelData(19, "Level 20", ChallengeTypes.Heroic));
		levels.Add(new LevelData(20, "Level 21", ChallengeTypes.Sneaky, "Obstacle_SwitchesAndDoors"));
		levels.Add(new LevelData(21, "Level 22", ChallengeTypes.Speedy, 25f));
		levels.Add(new LevelData(22, "Level 23", ChallengeTypes.Bully));
		levels.Add(new LevelData(23, "Level 24", ChallengeTypes.Heroic));
		levels.Add(new LevelData(24, "Level 25", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(25, "Level 26", ChallengeTypes.Speedy, 27f));
		levels.Add(new LevelData(26, "Level 27", ChallengeTypes.Heroic));
		levels.Add(new LevelData(27, "Level 28", ChallengeTypes.Bully));
		levels.Add(new LevelData(28, "Level 29", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(29, "Level 30", ChallengeTypes.Speedy, 41f));
		levels.Add(new LevelData(30, "Level 31", ChallengeTypes.Bully));
		levels.Add(new LevelData(31, "Level 32", ChallengeTypes.Heroic));
		levels.Add(new LevelData(32, "Level 33", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(33, "Level 34", ChallengeTypes.Speedy, 40f));
		levels.Add(new LevelData(34, "Level 35", ChallengeTypes.Heroic));
		levels.Add(new LevelData(35, "Level 36", ChallengeTypes.Bully));
		chapters.Add(new ChapterData(1, "Welk Labs", levels, GUIAtlas.ChapterAtlas_GRAPHIC_C1Illustration, GUIAtlas.TitleAtlas_TEXT_MuckLabsChapterTitle));
		levels.Clear();
		levels.Add(new LevelData(36, "Level 1", ChallengeTypes.Risky, "Challenge_Risky"));
		levels.Add(new LevelData(37, "Level 2", ChallengeTypes.Risky));
		levels.Add(new LevelData(38, "Level 3", ChallengeTypes.Risky));
		levels.Add(new LevelData(39, "Level 4", ChallengeTypes.Risky));
		levels.Add(new LevelData(40, "Level 5", ChallengeTypes.Bully));
		levels.Add(new LevelData(41, "Level 6", ChallengeTypes.Speedy, "Pickup_Gaseous", 12f));
		levels.Add(new LevelData(42, "Level 7", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(43, "Level 8", ChallengeTypes.Greedy, "Challenge_Greedy"));
		levels.Add(new LevelData(44, "Level 9", ChallengeTypes.Greedy));
		levels.Add(new LevelData(45, "Level 10", ChallengeTypes.Greedy));
		levels.Add(new LevelData(46, "Level 11", ChallengeTypes.Greedy));
		levels.Add(new LevelData(47, "Level 12", ChallengeTypes.Heroic));
		levels.Add(new LevelData(48, "Level 13", ChallengeTypes.Speedy, 29f));
		levels.Add(new LevelData(49, "Level 14", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(50, "Level 15", ChallengeTypes.Risky, "Trap_Firepit"));
		levels.Add(new LevelData(51, "Level 16", ChallengeTypes.Greedy));
		levels.Add(new LevelData(52, "Level 17", ChallengeTypes.Bully));
		levels.Add(new LevelData(53, "Level 18", ChallengeTypes.Heroic, "Enemy_TCB3"));
		levels.Add(new LevelData(54, "Level 19", ChallengeTypes.Speedy, 24f));
		levels.Add(new LevelData(55, "Level 20", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(56, "Level 21", ChallengeTypes.Risky));
		levels.Add(new LevelData(57, "Level 22", ChallengeTypes.Greedy));
		levels.Add(new LevelData(58, "Level 23", ChallengeTypes.Bully));
		levels.Add(new LevelData(59, "Level 24", ChallengeTypes.Heroic));
		levels.Add(new LevelData(60, "Level 25", ChallengeTypes.Speedy, 35f));
		levels.Add(new LevelData(61, "Level 26", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(62, "Level 27", ChallengeTypes.Risky));
		levels.Add(new LevelData(63, "Level 28", ChallengeTypes.Greedy));
		levels.Add(new LevelData(64, "Level 29", ChallengeTypes.Bully));
		levels.Add(new LevelData(65, "Level 30", ChallengeTypes.Heroic));
		levels.Add(new LevelData(66, "Level 31", ChallengeTypes.Speedy, 34f));
		levels.Add(new LevelData(67, "Level 32", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(68, "Level 33", ChallengeTypes.Risky));
		levels.Add(new LevelData(69, "Level 34", ChallengeTypes.Greedy));
		levels.Add(new LevelData(70, "Level 35", ChallengeTypes.Bully));
		levels.Add(new LevelData(71, "Level 36", ChallengeTypes.Heroic));
		chapters.Add(new ChapterData(2, "Testing Facility", levels, GUIAtlas.LiteAtlas_GRAPHIC_CritterFirePit, GUIAtlas.TitleAtlas_TEXT_TestingFacilityChapterTitle));
		levels.Clear();
		levels.Add(new LevelData(72, "Level 1", ChallengeTypes.Showoff, "Challenge_Showoff"));
		levels.Add(new LevelData(73, "Level 2", ChallengeTypes.Showoff));
		levels.Add(new LevelData(74, "Level 3", ChallengeTypes.Showoff));
		levels.Add(new LevelData(75, "Level 4", ChallengeTypes.Showoff));
		levels.Add(new LevelData(76, "Level 5", ChallengeTypes.Sneaky, "Pickup_WelkUniform"));
		levels.Add(new LevelData(77, "Level 6", ChallengeTypes.Bully));
		levels.Add(new LevelData(78, "Level 7", ChallengeTypes.Greedy));
		levels.Add(new LevelData(79, "Level 8", ChallengeTypes.Clever, "Challenge_Clever"));
		levels.Add(new LevelData(80, "Level 9", ChallengeTypes.Clever));
		levels.Add(new LevelData(81, "Level 10", ChallengeTypes.Clever));
		levels.Add(new LevelData(82, "Level 11", ChallengeTypes.Clever));
		levels.Add(new LevelData(83, "Level 12", ChallengeTypes.Heroic, "Enemy_Guardamaton"));
		levels.Add(new LevelData(84, "Level 13", ChallengeTypes.Risky));
		levels.Add(new LevelData(85, "Level 14", ChallengeTypes.Speedy, "Trap_LaserGrid", 24f));
		levels.Add(new LevelData(86, "Level 15", ChallengeTypes.Showoff));
		levels.Add(new LevelData(87, "Level 16", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(88, "Level 17", ChallengeTypes.Bully));
		levels.Add(new LevelData(89, "Level 18", ChallengeTypes.Greedy));
		levels.Add(new LevelData(90, "Level 19", ChallengeTypes.Clever));
		levels.Add(new LevelData(91, "Level 20", ChallengeTypes.Heroic));
		levels.Add(new LevelData(92, "Level 21", ChallengeTypes.Risky));
		levels.Add(new LevelData(93, "Level 22", ChallengeTypes.Speedy, 33f));
		levels.Add(new LevelData(94, "Level 23", ChallengeTypes.Showoff));
		levels.Add(new LevelData(95, "Level 24", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(96, "Level 25", ChallengeTypes.Bully));
		levels.Add(new LevelData(97, "Level 26", ChallengeTypes.Greedy));
		levels.Add(new LevelData(98, "Level 27", ChallengeTypes.Clever));
		levels.Add(new LevelData(99, "Level 28", ChallengeTypes.Heroic));
		levels.Add(new LevelData(100, "Level 29", ChallengeTypes.Risky));
		levels.Add(new LevelData(101, "Level 30", ChallengeTypes.Speedy, 30f));
		levels.Add(new LevelData(102, "Level 31", ChallengeTypes.Showoff));
		levels.Add(new LevelData(103, "Level 32", ChallengeTypes.Sneaky));
		levels.Add(new LevelData(104, "Level 33", ChallengeTypes.Greedy));
		levels.Add(new LevelData(105, "Level 34", ChallengeTypes.Clever));
		levels.Add(new LevelData(106, "Level 35", ChallengeTypes.Heroic));
		levels.Add(new LevelData(107, "Level 36", ChallengeTypes.Bully));
		chapters.Add(new ChapterData(3, "Command Center", levels, GUIAtlas.LiteAtlas_GRAPHIC_CritterLaserGrid, GUIAtlas.TitleAtlas_TEXT_CommandCenterChapterTitle));
		levels.Clear();
		levels.Add(new LevelData(108, "Level 1", ChallengeTypes.Speedy, 20f));
		levels.Add(new LevelData(109, "Level 2", ChallengeTypes.Heroic));
		levels.Add(new LevelData(110, "Level 3", ChallengeTypes.Heroic));
		levels.Add(new LevelData(111, "Level 4", ChallengeTypes.Speedy, 28f));
		levels.Add(new LevelData(112, "Level 5", ChallengeTypes.Heroic));
		levels.Add(new LevelData(113, "Level 6", ChallengeTypes.Heroic));
		levels.Add(new LevelData(114, "Level 7", ChallengeTypes.Speedy, 24f));
		levels.Add(new LevelData(115, "Level 8", ChallengeTypes.Heroic));
		levels.Add(new LevelData(116, "Level 9", ChallengeTypes.Heroic));
		levels.Add(new LevelData(117, "Level 10", ChallengeTypes.Speedy, 24f));
		levels.Add(new LevelData(118, "Level 11", ChallengeTypes.Heroic));
		levels.Add(new LevelData(119, "Level 12", ChallengeTypes.Heroic));
		levels.Add(new LevelData(120, "Level 13", ChallengeTypes.Speedy, 26f));
		levels.Add(new LevelData(121, "Level 14", ChallengeTypes.Heroic));
		levels.Add(new LevelData(122, "Level 15", ChallengeTypes.Heroic));
		levels.Add(new LevelData(123, "Level 16", ChallengeTypes.Speedy, 20f));
		levels.Add(new LevelData(124, "Level 17", ChallengeTypes.Heroic));
		levels.Add(new LevelData(125, "Level 18", ChallengeTypes.Heroic));
		levels.Add(new LevelData(126, "Level 19", ChallengeTypes.Speedy, 28f));
		levels.Add(new LevelData(127, "Level 20", ChallengeTypes.Heroic));
		levels.Add(new LevelData(128, "Level 21", ChallengeTypes.Heroic));
		levels.Add(new LevelData(129, "Level 22", ChallengeTypes.Speedy, 36f));
		levels.Add(new LevelData(130, "Level 23", ChallengeTypes.Heroic));
		levels.Add(new LevelData(131, "Level 24", ChallengeTypes.Heroic));
		chapters.Add(new ChapterData(4, "TCB Levels", levels, GUIAtlas.ChapterAtlas_GRAPHIC_TCBChapterLogo, GUIAtlas.LiteAtlas_TEXT_TCBChapterTitle));
		levels.Clear();
		levels.Add(new LevelData(132, "Level 1", ChallengeTypes.Bonus, 18f));
		levels.Add(new LevelData(133, "Level 2", ChallengeTypes.Bonus, 21f));
		levels.Add(new LevelData(134, "Level 3", ChallengeTypes.Bonus, 17f));
		levels.Add(new LevelData(135, "Level 4", ChallengeTypes.Bonus, 15f));
		levels.Add(new LevelData(136, "Level 5", ChallengeTypes.Bonus, 43f));
		levels.Add(new LevelData(137, "Level 6", ChallengeTypes.Bonus, 20f));
		levels.Add(new LevelData(138, "Level 7", ChallengeTypes.Bonus, 23f));
		levels.Add(new LevelData(139, "Level 8", ChallengeTypes.Bonus, 23f));
		levels.Add(new LevelData(140, "Level 9", ChallengeTypes.Bonus, 17f));
		levels.Add(new LevelData(141, "Level 10", ChallengeTypes.Bonus, 21f));
		levels.Add(new LevelData(142, "Level 11", ChallengeTypes.Bonus, 17f));
		levels.Add(new LevelData(143, "Level 12", ChallengeTypes.Bonus, 27f));
		levels.Add(new LevelData(144, "Level 13", ChallengeTypes.Bonus, 21f));
		levels.Add(new LevelData(145, "Level 14", ChallengeTypes.Bonus, 17f));
		levels.Add(new LevelData(146, "Level 15", ChallengeTypes.Bonus, 27f));
		chapters.Add(new ChapterData(5, "Bonus Levels", levels, GUIAtlas.ChapterAtlas_GRAPHIC_C3Illustration, GUIAtlas.TitleAtlas_TEXT_BonusLevelsChapterTitle));
		levels.Clear();
		levels.Add(new LevelData(0, "Level -1", ChallengeTypes.Butterflies));
		chapters.Add(new ChapterData(6, "Grassy Hill", levels, GUIAtlas.ChapterAtlas_GRAPHIC_C3Illustration, GUIAtlas.TitleAtlas_TEXT_GrassyHillChapterTitle));
		Zones.Add(new ZoneData(0, "Welk Tower", chapters, new Rect(0f, 0f, 1024f, 1024f)));
	}
	
	/// <summary>
	/// Wraps the single button label into the list form.
	/// </summary>
	public static void ShowAlert(string title, string msg, string button)
	{
		ShowAlert(title, msg, new List<string> { button });
	}
	
	/// <summary>
	/// Android only: calls ShowDialog on the current Unity activity through JNI, passing Game's
	/// object name as the receiver, so Game must be set.
	/// </summary>
	public static void ShowAlert(string title, string msg, List<string> buttons)
	{
		// The native alert answers with AlertButtonClicked(button text) or AlertButtonCanceled on this object, where the menus listen.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			jc.GetStatic<AndroidJavaObject>("currentActivity").Call("ShowDialog", title, msg, Game.gameObject.name, buttons.ToArray());
		if (buttons.Count == 1)
		{
		}
		if (buttons.Count == 2)
		{
		}
	}
	
	/// <summary>
	/// Maps a challenge, pickup, enemy or trap key, in any letter case, to its label; "bully" shows
	/// as "clobber" and unknown keys give an empty string. A null type throws from ToLower.
	/// </summary>
	public static string GetDisplayTitle(string type)
	{
		switch (type.ToLower())
		{
		case "sneaky":
			return "sneaky";
		case "ghost":
			return "ghost";
		case "speedy":
			return "speedy";
		case "flash":
			return "flash";
		case "rampage":
			return "rampage";
		case "bully":
			return "clobber";
		case "greedy":
			return "greedy";
		case "training":
			return "training";
		case "bonus":
			return "bonus";
		case "butterflies":
			return "butterflies";
		case "oozepit":
			return "ooze pits";
		case "welkscientist":
			return "welk scientist";
		case "switchesanddoors":
			return "switches and doors";
		case "risky":
			return "risky";
		case "gaseous":
			return "gaseous";
		case "heroic":
			return "heroic";
		case "firepit":
			return "fire pits";
		case "tcb3":
			return "tcb3";
		case "showoff":
			return "showoff";
		case "welkuniform":
			return "welk uniform";
		case "clever":
			return "clever";
		case "guardamaton":
			return "guardamaton";
		case "lasergrid":
			return "laser grid";
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Same keys as GetDisplayTitle, returning the one-line description; unknown keys give an empty
	/// string.
	/// </summary>
	public static string GetDisplayDescription(string type)
	{
		switch (type.ToLower())
		{
		case "sneaky":
			return "escape without being detected";
		case "ghost":
			return "become invisible to enemies";
		case "speedy":
			return "escape before the timer expires";
		case "flash":
			return "increase your speed";
		case "rampage":
			return "dominate your enemies";
		case "bully":
			return "knock out all enemies and escape";
		case "greedy":
			return "collect all items and escape";
		case "training":
			return "collect the crystals";
		case "bonus":
			return "collect all the crystals";
		case "butterflies":
			return "collect the butterflies";
		case "oozepit":
			return "beware of toxic green ooze";
		case "welkscientist":
			return "alerts all guards if alarmed";
		case "switchesanddoors":
			return "step on switches to open doors";
		case "risky":
			return "escape without using items";
		case "gaseous":
			return "noxious fumes daze your enemies";
		case "heroic":
			return "rescue all critters and escape";
		case "firepit":
			return "flames torch muck and enemies";
		case "tcb3":
			return "test control bots eliminate muck";
		case "showoff":
			return "alert all captors and escape";
		case "welkuniform":
			return "blend in with your enemies";
		case "clever":
			return "knockout all captors and escape";
		case "guardamaton":
			return "programmed to seek and destroy";
		case "lasergrid":
			return "approach with extreme caution";
		default:
			return string.Empty;
		}
	}
	
	private IEnumerator GetAdLists()
	{
		yield return null;
	}
	
	/// <summary>
	/// Maps a level number to its position in its chapter's list: up to 132, (i - 1) % 36, so 75
	/// gives 2; above 132, (i - 133) % 36, so 140 gives 7. C# % keeps the sign, so 0 or less gives
	/// a negative index.
	/// </summary>
	public static int GetAdjustedIndex(int i)
	{
		int index = 0;
		if (i <= 132)
		{
			index = (i - 1) % 36;
		}
		else
		{
			index = (i - 133) % 36;
		}
		Debug.Log("adjustedindex" + index);
		return index;
	}
	
	/// <summary>
	/// Same mapping for CurrentLevel, but returns 0 whenever CurrentChapter is above 5, which
	/// covers the single-level chapter 6.
	/// </summary>
	public static int GetAdjustedIndex()
	{
		int result = 0;
		if (CurrentChapter <= 5)
		{
			if (CurrentLevel <= 132)
			{
				result = (CurrentLevel - 1) % 36;
				return result;
			}
			result = (CurrentLevel - 133) % 36;
		}
		return result;
	}

	/// <summary>
	/// Each character purchase writes 5 into one slot of xmGameData.rolesPlayerHave (characters 1
	/// to 4 use slots 2 to 5) and reports analytics ids 5 to 8.
	/// </summary>
	public void PurchaseCharacter1Success()
	{
		xmGameData.rolesPlayerHave[2] = 5;
		xmAnalysis.tw_OnEventGetProps(5,1);


	}
	
	public void PurchaseCharacter2Success()
	{
		xmGameData.rolesPlayerHave[3] = 5;
		xmAnalysis.tw_OnEventGetProps(6,1);


	}
	
	public void PurchaseCharacter3Success()
	{
		xmGameData.rolesPlayerHave[4] = 5;
		xmAnalysis.tw_OnEventGetProps(7,1);


	}
	
	public void PurchaseCharacter4Success()
	{
		xmGameData.rolesPlayerHave[5] = 5;
		xmAnalysis.tw_OnEventGetProps(8,1);


	}
	
	/// <summary>
	/// Coin totals are kept as strings, so each purchase parses, adds and writes back: 200 here,
	/// 1200 and 3000 in the next two. A non-numeric value makes int.Parse throw before anything is
	/// saved.
	/// </summary>
	public void PurchaseCoin1Success()
	{
		xmGameData.currentCoins = (int.Parse(xmGameData.currentCoins) + 200).ToString();
		
		xmGameData.SaveLevelData();


	}
	
	public void PurchaseCoin2Success()
	{
		xmGameData.currentCoins = (int.Parse(xmGameData.currentCoins) + 1200).ToString();
		
		xmGameData.SaveLevelData();


	}
	
	public void PurchaseCoin3Success()
	{
		xmGameData.currentCoins = (int.Parse(xmGameData.currentCoins) + 3000).ToString();
		
		xmGameData.SaveLevelData();


	}
	
	/// <summary>
	/// When xmGameUI.instance.is13Gift is set, grants 100 crystals and 200 coins, clears the flag,
	/// stores 5 under LuckyBox{selectLevelNum}, hides UI panel 10 and shows a confirmation whose
	/// button runs CloseLuckyBox. Otherwise it grants 100 crystals. xmGameUI.instance must exist.
	/// </summary>
	public void PurchaseCrystal1Success()
	{
		if (xmGameUI.instance.is13Gift)
		{
			xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 100).ToString();
			xmGameData.currentCoins = (int.Parse(xmGameData.currentCoins) + 200).ToString();
			xmGameUI.instance.is13Gift = false;
			PlayerPrefs.SetInt("LuckyBox" + xmGameData.selectLevelNum, 5);
			Debug.Log("GetCrystal");
			xmGameUI.instance.gameUIPanel[10].IsVisible = false;
			if (MessageItem.instance != null)
			{
				MessageItem.instance.Init(string.Empty, "购买成功！\n你获得了100宝石+200金币", "知道了", string.Empty, CloseLuckyBox, MessageItem.instance.Close);
			}
		}
		else
		{
			xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 100).ToString();
		}
		
		xmGameData.SaveLevelData();


	}
	
	/// <summary>
	/// Closes the message and returns the game UI to its HUD page.
	/// </summary>
	private void CloseLuckyBox()
	{
		MessageItem.instance.Close();
		xmGameUI.instance.ToPage(xmGameUI.GameUIType.HUD);
	}
	
	/// <summary>
	/// Adds 600 crystals (1500 for the third pack) with the same parse, add and store steps as the
	/// coin packs.
	/// </summary>
	public void PurchaseCrystal2Success()
	{
		xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 600).ToString();
		
		xmGameData.SaveLevelData();


	}
	
	public void PurchaseCrystal3Success()
	{
		xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 1500).ToString();
		
		xmGameData.SaveLevelData();


	}
	
	/// <summary>
	/// Chapter purchases write 5 into xmGameData.chapterLocks at the chapter number and refresh the
	/// menu item at chapter minus 2 (chapter 2 uses item 0), so Menu.instance must exist when the
	/// callback fires.
	/// </summary>
	public void PurchaseChapter2()
	{
		xmGameData.chapterLocks[2] = 5;
		Menu.instance.chapterItems[0].Init();

		xmGameData.SaveLevelData();


	}
	
	public void PurchaseChapter3()
	{
		xmGameData.chapterLocks[3] = 5;
		Menu.instance.chapterItems[1].Init();

		xmGameData.SaveLevelData();


	}
	
	public void PurchaseChapter4()
	{
		xmGameData.chapterLocks[4] = 5;
		Menu.instance.chapterItems[2].Init();

		xmGameData.SaveLevelData();


	}
}
