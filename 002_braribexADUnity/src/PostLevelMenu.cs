/*
 * Builds and runs the post-level tally screen. It sets up the frame, panel, stars, category
 * checkmarks, level number and buttons as sprites on one layer, then animates them in on a fixed
 * timetable and turns taps and swipes into scene changes. The static Setup must run first: it
 * creates every static sprite and then calls Redraw, which lays them out from the screen size and
 * GUIAtlas.AspectMod. On each component, Awake starts CoroutineUpdate, which drives DoUpdate and
 * HandleIntroAnimations every frame until one of the three loading flags is raised. The button
 * coroutines, alert callbacks and Facebook callbacks coordinate through the shared ClickReceived,
 * AskingForRating and CurrentMenuState statics.
 */
using UnityEngine;
using System.Collections;
using PlayerPrefs = PreviewLabs.PlayerPrefs;
/// <summary>
/// The sprites and labels are static, so the static Setup, Redraw and Close can reach them and
/// every instance shares them. That is why Setup must have run before any instance method touches a
/// sprite.
/// </summary>
public class PostLevelMenu : MonoBehaviour
{
	public static Sprite Star1;
	public static Sprite Star2;
	public static Sprite Star3;
	public static Sprite BGTop;
	public static Sprite BGBottom;
	public static Sprite BGTopStretch;
	public static Sprite BGBottomStretch;
	public static Sprite ReloadLevel;
	public static Sprite Continue;
	public static Sprite MainMenu;
	public static Sprite LevelUnlockedImage1;
	public static Sprite LevelUnlockedImage2;
	public static Sprite Phrase;
	public static Sprite EscapeText;
	public static Sprite CrystalText;
	public static Sprite ChallengeText;
	public static Sprite EscapeCheckbox;
	public static Sprite CrystalCheckbox;
	public static Sprite ChallengeCheckbox;
	public static Sprite EscapeCheckboxVal;
	public static Sprite CrystalCheckboxVal;
	public static Sprite ChallengeCheckboxVal;
	public static Sprite Loading;
	public static Sprite LoadingBG;
	public static Sprite PanelCoverBL;
	public static Sprite PanelCoverBC;
	public static Sprite PanelCoverBR;
	public static Sprite PanelCoverBD;
	public static Sprite PanelCoverLD;
	public static Sprite ChallengeCountImg;
	public static TextLabel ChallengeCountText;
	public static GUIPanel MainPanel;
	public static GameObject Intro;
	public static PostLevel_BaseScript IntroScript;
	public static TextLabel LevelText;
	/// <summary>
	/// Index of the sprite layer Setup creates. SetupLoadingScreen adds its sprites to this same
	/// layer later, so the loading overlay shares it with the tally screen.
	/// </summary>
	public static int mLoadingLayer;
	/// <summary>
	/// Time.time when Setup finished building the screen. Close subtracts it from the current time
	/// to report how long the screen was shown.
	/// </summary>
	public static float TimeTallyStarted;
	/// <summary>
	/// One-shot flags for HandleIntroAnimations. Each flag stops its animation from starting again
	/// on later frames once its time threshold has passed.
	/// </summary>
	protected bool introStep1Done = false;
	protected bool introStep2Done = false;
	protected bool introStep3Done = false;
	protected bool introStep4Done = false;
	protected bool introStep5Done = false;
	protected bool introStep6Done = false;
	protected bool introStep7Done = false;
	protected bool introStep8Done = false;
	protected bool introStep9Done = false;
	protected bool introStep10Done = false;
	protected bool introStep11Done = false;
	protected bool introStep12Done = false;
	protected bool introStep13Done = false;
	protected bool introStep14Done = false;
	protected bool introStep15Done = false;
	/// <summary>
	/// Screen-space points, with y measured from the top, where the current press began and ended.
	/// A button fires only if both points fall inside its rectangle.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	/// <summary>
	/// The previous frame's button state. DoClick compares it with mouseDownThisFrame to find the
	/// frame a press starts and the frame it is released.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	/// <summary>
	/// Static and shared by the button coroutines, alert handlers and Facebook callbacks. While it
	/// is true, DoUpdate ignores input, so only one button action can run at a time.
	/// </summary>
	public static bool ClickReceived = false;
	/// <summary>
	/// Stays false until HandleIntroAnimations reaches 3.0 seconds, so taps during the intro
	/// animation are ignored.
	/// </summary>
	protected bool isReadyToReceiveClicks = false;
	/// <summary>
	/// The three loading flags are read by CoroutineUpdate, which starts the matching scene change
	/// and ends its loop. If several are set, main menu wins over next level, and next level wins
	/// over replay.
	/// </summary>
	protected bool isLoadingMain = false;
	protected bool isLoadingNextLevel = false;
	protected bool isLoadingSameLevel = false;
	protected bool NeedsInterstitialAd = false;
	protected bool AdLoadComplete = false;
	/// <summary>
	/// Zero means the intro timer has not started. HandleIntroAnimations replaces it with the real
	/// time of its first call.
	/// </summary>
	protected float startTime = 0;
	/// <summary>
	/// True while the rate prompt is on screen. ContinueClicked waits on it, and AlertButtonClicked
	/// clears it when Awesome or Later is pressed.
	/// </summary>
	public static bool AskingForRating = false;
	public static bool HasPostedToFacebook = false;
	private static Material mLoadingTextAtlas;
	private static Material mLoadingGraphicsAtlas;
	/// <summary>
	/// States of the social-share flow. AlertButtonClicked reads CurrentMenuState to decide what an
	/// Okay press means.
	/// </summary>
	public enum MenuState
	{
		DEFAULT,
		FB_LOGIN,
		FB_POST,
		FB_DONE,
		TWI_LOGIN,
		TWI_POST,
		TWI_DONE
	}
	public static PostLevelMenu PostLevelMenuInstance;
	public static PostLevelMenu.MenuState CurrentMenuState;
	public static Sprite FacebookShare = null;
	public static int adCounter = 0;
	protected bool isShowingInterstitial;
	/// <summary>
	/// Set once a scene load has been requested. It ends the CoroutineUpdate loop, so no further
	/// input or animation is processed.
	/// </summary>
	protected bool newSceneLoading = false;
	/// <summary>
	/// Builds every sprite and label for the tally screen, starts the intro prefab, lays everything
	/// out with Redraw, and returns the new layer index. It must run before Redraw, Close or any
	/// instance update, because they all read the static sprites created here.
	/// </summary>
	public static int Setup()
	{
		ClickReceived = false;
		HasPostedToFacebook = false;
		// ClickReceived and HasPostedToFacebook are static, so they are reset above before
		// building; otherwise they would carry over from a previous tally screen. A fresh layer
		// holds everything created below.
		int preLevelLayer = SpriteCollection.AddLayer();
		mLoadingLayer = preLevelLayer;
		// The text atlas is loaded per language from a folder named after
		// csGameManager.CurrentLanguage. The graphics atlas is loaded from a shared Generic
		// folder.
		mLoadingTextAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mLoadingTextAtlas_" + csGameManager.CurrentLanguage) as Material;
		mLoadingGraphicsAtlas = Resources.Load("GUI/Materials/Generic/" + "mLoadingGraphicsAtlas") as Material;
		//Materials
		
		BGBottomStretch = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(preLevelLayer, BGBottomStretch);
		BGBottomStretch.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameCenter);
		
		BGTopStretch = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(preLevelLayer, BGTopStretch);
		BGTopStretch.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameCenter);
		
		BGBottom = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(preLevelLayer, BGBottom);
		BGBottom.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom);
		
		BGTop = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(preLevelLayer, BGTop);
		BGTop.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop);
		
		// The adjusted level index feeds the level label below. Whether 1 is added depends on the
		// chapter.
		int index = csGameManager.GetAdjustedIndex();
		ChapterData currentChapter = csGameManager.Zones[csGameManager.CurrentZone].Chapters[csGameManager.CurrentChapter];
		
		// The nine-slice panel is sized at 330 by 360 units scaled by AspectMod. It starts fully
		// transparent and is faded in by HandleIntroAnimations at 0.3 seconds.
		MainPanel = new GUIPanel(preLevelLayer, mLoadingGraphicsAtlas, GUIAtlas.LoadingGraphicsAtlas_9SLICE_Standard);
		MainPanel.SetSize(new Vector2(330 * GUIAtlas.AspectMod.x, 360 * GUIAtlas.AspectMod.y));
		MainPanel.SetAlpha(0);
		
		// The five dark cover pieces are taken from the Dark nine-slice set. BD and LD both use
		// its centre piece and differ only in the rectangle Redraw gives them. All start at alpha
		// 0 and later fade only to 0.3.
		PanelCoverBL = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, PanelCoverBL);
		PanelCoverBL.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BL"];
		PanelCoverBL.Alpha = 0;
		
		PanelCoverBC = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, PanelCoverBC);
		PanelCoverBC.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BC"];
		PanelCoverBC.Alpha = 0;
		
		PanelCoverBR = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, PanelCoverBR);
		PanelCoverBR.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BR"];
		PanelCoverBR.Alpha = 0;
		
		PanelCoverBD = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, PanelCoverBD);
		PanelCoverBD.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["CC"];
		PanelCoverBD.Alpha = 0;
		
		PanelCoverLD = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, PanelCoverLD);
		PanelCoverLD.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["CC"];
		PanelCoverLD.Alpha = 0;
		
		
		// Star1 is always blue, while Star2 and Star3 start grey and may be switched to blue once
		// the star count is known below. All three start invisible.
		Star1 = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, Star1);
		Star1.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlueStar);
		Star1.Alpha = 0;
		
		Star2 = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, Star2);
		Star2.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_GreyStar);
		Star2.Alpha = 0;
		
		Star3 = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, Star3);
		Star3.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_GreyStar);
		Star3.Alpha = 0;
		
		EscapeText = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(preLevelLayer, EscapeText);
		EscapeText.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_TallyCategoryEscape);
		EscapeText.Alpha = 0;
		
		CrystalText = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(preLevelLayer, CrystalText);
		CrystalText.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_TallyCategoryCrystal);
		CrystalText.Alpha = 0;
		
		ChallengeText = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(preLevelLayer, ChallengeText);
		ChallengeText.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_TallyCategoryChallenge);
		ChallengeText.Alpha = 0;
		
		EscapeCheckbox = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, EscapeCheckbox);
		EscapeCheckbox.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMarkBox);
		EscapeCheckbox.Alpha = 0;
		
		CrystalCheckbox = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, CrystalCheckbox);
		CrystalCheckbox.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMarkBox);
		CrystalCheckbox.Alpha = 0;
		
		ChallengeCheckbox = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, ChallengeCheckbox);
		ChallengeCheckbox.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMarkBox);
		ChallengeCheckbox.Alpha = 0;
		
		// The checkmarks start at scale 0 instead of alpha 0, because HandleIntroAnimations pops
		// them in by scaling to 1. A checkmark that is never animated stays invisible.
		EscapeCheckboxVal = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, EscapeCheckboxVal);
		EscapeCheckboxVal.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMark);
		EscapeCheckboxVal.Scale = 0;
		
		CrystalCheckboxVal = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, CrystalCheckboxVal);
		CrystalCheckboxVal.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMark);
		CrystalCheckboxVal.Scale = 0;
		
		ChallengeCheckboxVal = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, ChallengeCheckboxVal);
		ChallengeCheckboxVal.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMark);
		ChallengeCheckboxVal.Scale = 0;
		
		
		
		Phrase = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(preLevelLayer, Phrase);
		Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingGood);
		Phrase.Scale = 0;
		// The star count is 1, plus 1 each for FoundHiddenItem and GotAchievement. With a hidden
		// item found but no achievement, stars is 2, so Star2 turns blue and the Great heading and
		// intro are used. Only the count matters here, so an achievement without the hidden item
		// also gives 2 stars.
		int stars = 1;
		if (csGameManager.FoundHiddenItem)
			stars++;
		if (csGameManager.GotAchievement)
			stars++;
		// At 3 stars both remaining stars turn blue and the Excellent heading and intro are used.
		// At 1 star the grey stars and the Good heading from above are kept.
		if (stars > 2) {
			Star3.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlueStar);
			Star2.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlueStar);
			Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingExcellent);
			Intro = (GameObject)Instantiate(Resources.Load("Intros/PostLevel_Excellent"));
		} else if (stars > 1) {
			Star2.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlueStar);
			Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingGreat);
			Intro = (GameObject)Instantiate(Resources.Load("Intros/PostLevel_Great"));
		} else	Intro = (GameObject)Instantiate(Resources.Load("Intros/PostLevel_Good"));
		
		// The loaded intro prefab must carry a PostLevel_BaseScript. The button coroutines and
		// swipe handling call it later through IntroScript.
		IntroScript = Intro.GetComponent<PostLevel_BaseScript>();
		IntroScript.PlayIntro();
		
		LevelText = new TextLabel(preLevelLayer, mLoadingTextAtlas, GUIAtlas.LoadingTextAtlas_NUMBERS_YellowLevelNumber);
		// The label is chosen by chapter index. For chapter 5 it shows "B - " with the adjusted
		// index as is. For chapter 0 it shows "0 - " with index + 1. Any other chapter shows its
		// own index with index + 1, so chapter 2 with index 3 reads "2 - 4".
		if (currentChapter.Index.ToString() == "5")
			LevelText.SetText("B - " + index.ToString());
		else if (currentChapter.Index.ToString() == "0")
			LevelText.SetText("0 - " + (index+1).ToString());
		else
			LevelText.SetText(currentChapter.Index + " - " + (index+1).ToString());
		
		LevelText.SetAlpha(0);
		
		ReloadLevel = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, ReloadLevel);
		ReloadLevel.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_StartOverButton);
		ReloadLevel.Scale = 0;
		
		Continue = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, Continue);
		Continue.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_ContinueButton);
		Continue.Scale = 0;
		
		MainMenu = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, MainMenu);
		MainMenu.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_MenuButton);
		MainMenu.Scale = 0;
		
		ChallengeCountImg = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, ChallengeCountImg);
		ChallengeCountImg.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_TallyStar);
		
		
		// The text is set before Redraw runs because Redraw uses its TotalWidth to centre the icon
		// and count together. The count is shown against the fixed total written after the slash.
		ChallengeCountText = new TextLabel(preLevelLayer, mLoadingTextAtlas, GUIAtlas.LoadingTextAtlas_NUMBERS_WhiteStroked);
		ChallengeCountText.Kerning = -2;
		ChallengeCountText.SetText(csGameManager.GetAchievementCount() + "/396");
		
		// The unlock headings are created only when a new chapter or bonus level was unlocked. A
		// new chapter takes precedence over a bonus level for the first heading. Redraw checks the
		// same condition before positioning them, since otherwise these sprites are not created
		// here.
		if (csGameManager.UnlockedNewChapter || csGameManager.UnlockedBonusLevel) {
			LevelUnlockedImage1 = new Sprite(mLoadingTextAtlas);
			SpriteCollection.PushBack(preLevelLayer, LevelUnlockedImage1);
			if (csGameManager.UnlockedNewChapter) {
				LevelUnlockedImage1.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingNewChapter);
			} else {
				LevelUnlockedImage1.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingBonusLevel);
			}
			LevelUnlockedImage2 = new Sprite(mLoadingTextAtlas);
			SpriteCollection.PushBack(preLevelLayer, LevelUnlockedImage2);
			LevelUnlockedImage2.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingUnlocked);
		}
		FacebookShare = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(preLevelLayer, FacebookShare);
		FacebookShare.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_FacebookShare);
		
		// The timer starts after all sprites are built. The first layout uses the current screen
		// size, and Redraw can be called again with new dimensions.
		TimeTallyStarted = Time.time;
		Redraw(Screen.width, Screen.height);
		return preLevelLayer;
	}
	
	/// <summary>
	/// Sets ScreenPosition for every sprite from the screen size. Positions are mostly offsets from
	/// the screen centre, written in reference units and multiplied by AspectMod. A sprite of width
	/// w placed at offset o gets x = xCenter + (-w/2 + o) * xMod, so o is where its centre lands.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float width = (float)screenWidth;
		float height = (float)screenHeight;
		float xCenter = width * 0.5f;
		float yCenter = height * 0.5f;
		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		
		// The four frame pieces start off screen: the top ones above y = 0 and the bottom ones
		// below the screen height. HandleIntroAnimations slides them in by FrameTop.height + 40
		// and FrameBottom.height + 30 scaled units, matching the offsets used here, so the two
		// places must be changed together.
		BGTopStretch.ScreenPosition = new Rect(0, (40+GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height)*-GUIAtlas.AspectMod.y, width, 40*GUIAtlas.AspectMod.y);
		BGBottomStretch.ScreenPosition = new Rect(0, height + GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height*GUIAtlas.AspectMod.y, width, 30*GUIAtlas.AspectMod.y);
		BGTop.ScreenPosition = new Rect(0, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height*-GUIAtlas.AspectMod.y, width, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height*GUIAtlas.AspectMod.y);
		BGBottom.ScreenPosition = new Rect(0, height, width, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height*GUIAtlas.AspectMod.y);
		
		// The panel is centred 165 units right of and 10 units above the screen centre. Every
		// cover piece below is positioned relative to this point.
		float panelXOffset = 165 * GUIAtlas.AspectMod.x;
		float panelYOffset = 10 * GUIAtlas.AspectMod.y;
		
		
		MainPanel.SetPosition(new Vector2(xCenter + panelXOffset, yCenter - panelYOffset));
		
		// The bottom cover row starts 116 units below the panel centre. The centre piece spans 212
		// units from -106 to +106, with the left corner ending at -106 and the right corner
		// starting at +106.
		PanelCoverBR.ScreenPosition = new Rect(xCenter + panelXOffset + (106*xMod), yCenter - panelYOffset + (116*yMod), PanelCoverBR.TexturePosition.width*xMod, PanelCoverBR.TexturePosition.height*yMod);
		
		PanelCoverBL.ScreenPosition = new Rect(xCenter + panelXOffset - ((106 + PanelCoverBL.TexturePosition.width)*xMod), yCenter - panelYOffset + (116*yMod), PanelCoverBL.TexturePosition.width*xMod, PanelCoverBL.TexturePosition.height*yMod);
		
		PanelCoverBC.ScreenPosition = new Rect(xCenter + panelXOffset - (106*xMod), yCenter - panelYOffset + (116*yMod), 212*xMod, PanelCoverBL.TexturePosition.height*yMod);
		
		PanelCoverBD.ScreenPosition = new Rect(xCenter + panelXOffset - ((102 + PanelCoverBL.TexturePosition.width)*xMod), yCenter - panelYOffset - (38*yMod), (208 + (PanelCoverBL.TexturePosition.width*2))*xMod, 154*yMod);
		
		PanelCoverLD.ScreenPosition = new Rect(xCenter + panelXOffset  - ((102 + PanelCoverBL.TexturePosition.width)*xMod), yCenter - panelYOffset - (50*yMod), (208 + (PanelCoverBL.TexturePosition.width*2))*xMod, 5*yMod);
		
		// The level number is centred horizontally 165 units right of centre, which is the panel's
		// x. Its y of 50 units minus half its height is measured from the top of the screen, not
		// from the centre.
		LevelText.SetPosition(new Rect(xCenter - ((LevelText.TotalWidth * 0.5f) - 165) * GUIAtlas.AspectMod.x, ((LevelText.TotalHeight * -0.5f) + 50) * GUIAtlas.AspectMod.y, 0, 0));
		
		
		// The three buttons sit on one row 170 units below centre, with their centres at 30, 170
		// and 310 units right of centre for menu, replay and continue.
		MainMenu.ScreenPosition = new Rect(
		xCenter + ((MainMenu.TexturePosition.width * -0.5f + 30f) * GUIAtlas.AspectMod.x),
		yCenter + ((MainMenu.TexturePosition.height * -0.5f + 170f) * GUIAtlas.AspectMod.y),
		MainMenu.TexturePosition.width * GUIAtlas.AspectMod.x,
		MainMenu.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		ReloadLevel.ScreenPosition = new Rect(
		xCenter + ((ReloadLevel.TexturePosition.width * -0.5f + 170f) * GUIAtlas.AspectMod.x),
		yCenter + ((ReloadLevel.TexturePosition.height * -0.5f + 170f) * GUIAtlas.AspectMod.y),
		ReloadLevel.TexturePosition.width * GUIAtlas.AspectMod.x,
		ReloadLevel.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		Continue.ScreenPosition = new Rect(
		xCenter + ((Continue.TexturePosition.width * -0.5f + 310f) * GUIAtlas.AspectMod.x),
		yCenter + ((Continue.TexturePosition.height * -0.5f + 170f) * GUIAtlas.AspectMod.y),
		Continue.TexturePosition.width * GUIAtlas.AspectMod.x,
		Continue.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		// The stars are centred at 88, 165 and 242 units right of centre, 105 units above it. The
		// middle star lines up with the panel's centre.
		Star1.ScreenPosition = new Rect(
		xCenter + ((Star1.TexturePosition.width * -0.5f + 88f) * GUIAtlas.AspectMod.x),
		yCenter + ((Star1.TexturePosition.height * -0.5f - 105f) * GUIAtlas.AspectMod.y),
		Star1.TexturePosition.width * GUIAtlas.AspectMod.x,
		Star1.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		Star2.ScreenPosition = new Rect(
		xCenter + ((Star2.TexturePosition.width * -0.5f + 165f) * GUIAtlas.AspectMod.x),
		yCenter + ((Star2.TexturePosition.height * -0.5f - 105f) * GUIAtlas.AspectMod.y),
		Star2.TexturePosition.width * GUIAtlas.AspectMod.x,
		Star2.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		Star3.ScreenPosition = new Rect(
		xCenter + ((Star3.TexturePosition.width * -0.5f + 242f) * GUIAtlas.AspectMod.x),
		yCenter + ((Star3.TexturePosition.height * -0.5f - 105f) * GUIAtlas.AspectMod.y),
		Star3.TexturePosition.width * GUIAtlas.AspectMod.x,
		Star3.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		EscapeText.ScreenPosition = new Rect(
		xCenter + (105f * GUIAtlas.AspectMod.x),
		yCenter + ((EscapeText.TexturePosition.height * -0.5f - 10f) * GUIAtlas.AspectMod.y),
		EscapeText.TexturePosition.width * GUIAtlas.AspectMod.x,
		EscapeText.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		CrystalText.ScreenPosition = new Rect(
		xCenter + (105f * GUIAtlas.AspectMod.x),
		yCenter + ((CrystalText.TexturePosition.height * -0.5f + 30f) * GUIAtlas.AspectMod.y),
		CrystalText.TexturePosition.width * GUIAtlas.AspectMod.x,
		CrystalText.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		ChallengeText.ScreenPosition = new Rect(
			xCenter + (105f * GUIAtlas.AspectMod.x),
			yCenter + ((ChallengeText.TexturePosition.height * -0.5f + 70f) * GUIAtlas.AspectMod.y),
			ChallengeText.TexturePosition.width * GUIAtlas.AspectMod.x,
			ChallengeText.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		
		
		// The checkboxes share the x of 55 units and the rows at -10, 30 and 70 units used by the
		// category texts. The category texts sit 50 units further right.
		EscapeCheckbox.ScreenPosition = new Rect(
		xCenter + (55f * GUIAtlas.AspectMod.x),
		yCenter + ((EscapeCheckbox.TexturePosition.height * -0.5f - 10f) * GUIAtlas.AspectMod.y),
		EscapeCheckbox.TexturePosition.width * GUIAtlas.AspectMod.x,
		EscapeCheckbox.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		CrystalCheckbox.ScreenPosition = new Rect(
		xCenter + (55f * GUIAtlas.AspectMod.x),
		yCenter + ((CrystalCheckbox.TexturePosition.height * -0.5f + 30f) * GUIAtlas.AspectMod.y),
		CrystalCheckbox.TexturePosition.width * GUIAtlas.AspectMod.x,
		CrystalCheckbox.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		ChallengeCheckbox.ScreenPosition = new Rect(
		xCenter + (55f * GUIAtlas.AspectMod.x),
		yCenter + ((ChallengeCheckbox.TexturePosition.height * -0.5f + 70f) * GUIAtlas.AspectMod.y),
		ChallengeCheckbox.TexturePosition.width * GUIAtlas.AspectMod.x,
		ChallengeCheckbox.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		// Each checkmark shares its checkbox's x but sits 5 units higher (-15, 25, 65), so it
		// overlaps the box slightly upward.
		EscapeCheckboxVal.ScreenPosition = new Rect(
		xCenter + (55f * GUIAtlas.AspectMod.x),
		yCenter + ((EscapeCheckboxVal.TexturePosition.height * -0.5f - 15f) * GUIAtlas.AspectMod.y),
		EscapeCheckboxVal.TexturePosition.width * GUIAtlas.AspectMod.x,
		EscapeCheckboxVal.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		CrystalCheckboxVal.ScreenPosition = new Rect(
		xCenter + (55f * GUIAtlas.AspectMod.x),
		yCenter + ((CrystalCheckboxVal.TexturePosition.height * -0.5f + 25f) * GUIAtlas.AspectMod.y),
		CrystalCheckboxVal.TexturePosition.width * GUIAtlas.AspectMod.x,
		CrystalCheckboxVal.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		ChallengeCheckboxVal.ScreenPosition = new Rect(
		xCenter + (55f * GUIAtlas.AspectMod.x),
		yCenter + ((ChallengeCheckboxVal.TexturePosition.height * -0.5f + 65f) * GUIAtlas.AspectMod.y),
		ChallengeCheckboxVal.TexturePosition.width * GUIAtlas.AspectMod.x,
		ChallengeCheckboxVal.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		Phrase.ScreenPosition = new Rect(
		xCenter - ((Phrase.TexturePosition.width * 0.5f - 165f) * GUIAtlas.AspectMod.x),
		yCenter + ((Phrase.TexturePosition.height * -0.5f - 185f) * GUIAtlas.AspectMod.y),
		Phrase.TexturePosition.width * GUIAtlas.AspectMod.x,
		Phrase.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		
		// The tally icon and count text are centred as a pair on the panel's x. The icon's left
		// edge is pulled back by half of the icon width plus the text width, and the text then
		// starts 10 units after the icon's right edge.
		ChallengeCountImg.ScreenPosition = new Rect(
		xCenter + panelXOffset - ((ChallengeCountImg.TexturePosition.width + ChallengeCountText.TotalWidth)*GUIAtlas.AspectMod.x*0.5f),
		height - (44*GUIAtlas.AspectMod.y) - (ChallengeCountImg.TexturePosition.height*GUIAtlas.AspectMod.y*0.5f),
		ChallengeCountImg.TexturePosition.width * GUIAtlas.AspectMod.x,
		ChallengeCountImg.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		ChallengeCountText.SetPosition(new Rect(
		ChallengeCountImg.ScreenPosition.x + (ChallengeCountImg.ScreenPosition.width + 10*GUIAtlas.AspectMod.x),
		height - (40*GUIAtlas.AspectMod.y) - (ChallengeCountText.TotalHeight*GUIAtlas.AspectMod.y*0.5f),
		0,
		0));
		
		// This repeats Setup's condition, so the unlock headings are positioned only when Setup
		// created them. Their x is measured from the left screen edge, not from the centre.
		if (csGameManager.UnlockedNewChapter || csGameManager.UnlockedBonusLevel) {
			LevelUnlockedImage1.ScreenPosition = new Rect(
			100f * xMod,
			yCenter + (100f * yMod),
			LevelUnlockedImage1.TexturePosition.width * xMod,
			LevelUnlockedImage1.TexturePosition.height * yMod
			);
			LevelUnlockedImage2.ScreenPosition = new Rect(
			130f * xMod,
			yCenter + (165f * yMod),
			LevelUnlockedImage2.TexturePosition.width * xMod,
			LevelUnlockedImage2.TexturePosition.height * yMod
			);
		}
		// The share button is anchored to the bottom-right corner, 30 units in from the right edge
		// and 20 units up from the bottom.
		FacebookShare.ScreenPosition = new Rect(
		width - ((FacebookShare.TexturePosition.width + 30)*GUIAtlas.AspectMod.x),
		height - ((FacebookShare.TexturePosition.height + 20)*GUIAtlas.AspectMod.y),
		FacebookShare.TexturePosition.width * GUIAtlas.AspectMod.x,
		FacebookShare.TexturePosition.height * GUIAtlas.AspectMod.y);
	}
	
	/// <summary>
	/// Reports the seconds since Setup set TimeTallyStarted.
	/// </summary>
	public static void Close()
	{
		//tracks the time spent on the tally screen
		csGameManager.TrackEvent("Time Logged In Tally Screen", Time.time - TimeTallyStarted, true);
	}
	/// <summary>
	/// Resets the per-instance gating state and starts the update coroutine, which runs until a
	/// scene load is requested.
	/// </summary>
	void Awake()
	{
		startTime = 0;
		isReadyToReceiveClicks = false;
		ClickReceived = false;
		
		StartCoroutine(CoroutineUpdate());
	}
	// Use this for initialization
	void Start()
	{
		// Registers this instance as PostLevelMenuInstance, which makes it reachable from code
		// that has no reference to it.
		Debug.Log("Ad Counter: " + adCounter);
		PostLevelMenuInstance = this;
	}
	
	
	/// <summary>
	/// Waits one frame, then raises the loading flag that matches the source string. An
	/// unrecognised source sets nothing, so no scene change starts.
	/// </summary>
	IEnumerator DisplayInterstitial(string source)
	{
		Debug.Log("************** Wants to display Interstitial Ad [" + csGameManager.ChartBoostCounter + "] **************");
		
		yield return null;
		switch(source) {
		case "mainmenu":
			isLoadingMain = true;
			break;
		case "continue":
			isLoadingNextLevel = true;
			break;
		case "reload":
			isLoadingSameLevel = true;
			break;
		}
	}

	/// <summary>
	/// The ad callbacks below all clear isShowingInterstitial. The completed and closed handlers do
	/// so whatever type string arrives, because every case falls through to default.
	/// </summary>
	public void OnInterstitialLoadFailed() {
		Debug.Log("*************************  Interstitial Ad Failed to Load  *************************");
		isShowingInterstitial = false;
	}
	
	public void OnMoreAppsLoadFailed() {
		isShowingInterstitial = false;
	}
	
		
	public void OnInsterstitialCompleted(string type) {
		Debug.Log("*************************  Interstitial Ad Shown [" + type + "]  *************************");
		switch(type)
		{
			case "dismiss":
			case "close":
			default:
			break;
		}
		isShowingInterstitial = false;
	}

	public void OnMoreAppsClosed(string type) {
		switch(type)
		{
			case "dismiss":
			case "close":
			default:
			break;
		}
		isShowingInterstitial = false;
	}
	
	/// <summary>
	/// Runs once per frame at end of frame. A raised loading flag triggers one scene change and
	/// sets newSceneLoading, which exits the loop. Otherwise the frame's input and intro animations
	/// are processed.
	/// </summary>
	IEnumerator CoroutineUpdate()
	{
		while (!newSceneLoading) //update loop for button code
		{
			yield return new WaitForEndOfFrame();
			if (isLoadingMain)
			{
				Debug.Log("Loading Main Menu");
				// Chapter 0 returns to chapter selection and every other chapter returns to level
				// selection.
				if(csGameManager.CurrentChapter==0) csGameManager.ReturnToChapterSelect();
				else csGameManager.ReturnToLevelSelect();
				newSceneLoading = true;
			}
			else if (isLoadingNextLevel)
			{
				csGameManager.NextLevel();
				newSceneLoading = true;
			}
			else if (isLoadingSameLevel)
			{
				// Replaying in chapter 0 goes through ReloadPrologueLevel. Other chapters record a
				// replay event and reload CurrentLevel.
				if(csGameManager.CurrentChapter==0) csGameManager.ReloadPrologueLevel();
				else {
                    csGameManager.TrackEvent("Levels Replayed", true);
					csGameManager.LoadLevel(csGameManager.CurrentLevel);
				}
				newSceneLoading = true;
			}
			else
			{
				// Input is handled before the animation step, so the frame that enables clicks at
				// 3.0 seconds does not also read a click.
				DoUpdate();
				
				HandleIntroAnimations();
			}
		}
	}
	
	private void DoUpdate()
	{
		// The previous-frame state is updated only while input is accepted. The edge detection
		// therefore resumes with whatever state was stored when input was last read.
		if (isReadyToReceiveClicks && !ClickReceived)
		{
			mouseDownThisFrame = ((Input.GetKey(KeyCode.Mouse0)));
			DoClick();
			mouseDownLastFrame = mouseDownThisFrame;
		}
	}
	
	/// <summary>
	/// Reads the pointer and decides what a completed press means. It runs only when called from
	/// DoUpdate, after mouseDownThisFrame has been refreshed and before mouseDownLastFrame is
	/// overwritten.
	/// </summary>
	public void DoClick()
	{
		float mX = Input.mousePosition.x;
		// Input.mousePosition has its origin at the bottom-left, so y is flipped to match the
		// top-left origin of the sprite ScreenPosition rectangles.
		float mY = Screen.height - Input.mousePosition.y;
		
		// A press is recorded only on the frame the button goes down. The release check below runs
		// only on the frame it comes up, using the mouseDown saved earlier.
		if((!mouseDownLastFrame) && (mouseDownThisFrame))
			mouseDown = new Vector2(mX, mY);
		if((mouseDownLastFrame) && (!mouseDownThisFrame))
		{
			mouseUp = new Vector2(mX, mY);
			// A button fires only if both the press and the release are inside its rectangle, so
			// dragging off a button cancels it. The checks are tested in order and at most one
			// coroutine starts per release.
			if (ReloadLevel.ScreenPosition.Contains(mouseDown) &&
			    ReloadLevel.ScreenPosition.Contains(mouseUp))
			StartCoroutine("ReloadLevelClicked");
			else if (MainMenu.ScreenPosition.Contains(mouseDown) &&
			         MainMenu.ScreenPosition.Contains(mouseUp))
				StartCoroutine("MainMenuClicked");
			else if (Continue.ScreenPosition.Contains(mouseDown) &&
			         Continue.ScreenPosition.Contains(mouseUp))
				StartCoroutine("ContinueClicked");
			else if (FacebookShare.ScreenPosition.Contains(mouseDown) &&
				FacebookShare.ScreenPosition.Contains(mouseUp))
				StartCoroutine("FacebookShareClicked");
			
			// A horizontal drag longer than 100 units scaled by AspectMod.x spins the intro model.
			// With AspectMod.x of 1, pressing at x 200 and releasing at x 350 gives 150, which is
			// more than 100, so SpinRight is called. The swipe is checked even when a button was
			// also hit.
			if((mouseUp.x - mouseDown.x) > 100*GUIAtlas.AspectMod.x)
				IntroScript.SpinRight();
			else if((mouseDown.x - mouseUp.x) > 100*GUIAtlas.AspectMod.x)
				IntroScript.SpinLeft();
		}
	}
	
	/// <summary>
	/// Blocks further input, plays the replay animation, thump and sound, then waits 2 seconds. It
	/// then counts the replay, shows the loading overlay, and after 1 more second raises
	/// isLoadingSameLevel, either directly or through DisplayInterstitial.
	/// </summary>
	IEnumerator ReloadLevelClicked()
	{
		ClickReceived = true;
		
		IntroScript.PlayReload();
		SelrolinGUIInterpolation.InterpolateGUI(ReloadLevel, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2.0f);
		
		csGameManager.PlaySound(csGameManager.InterLevelControl.sRetry, Vector3.zero);
		
			
		yield return new WaitForSeconds(2.0f);
		
		// The pre-increment stores the new replay total before passing it, so the achievement
		// check sees the count including this replay.
		AchievementsManager.CheckForAchievement("LevelsReplayed", ++csGameManager.LevelsReplayed);
		
		SetupLoadingScreen();
		
		yield return new WaitForSeconds(1.0f);
		if (NeedsInterstitialAd)
			StartCoroutine(DisplayInterstitial("reload"));
		else
			isLoadingSameLevel = true;
	}
	
	/// <summary>
	/// Follows the same sequence as replay. After the loading overlay appears, it may stop to ask
	/// for a rating and waits until the prompt is answered before raising isLoadingNextLevel.
	/// </summary>
	IEnumerator ContinueClicked()
	{
		ClickReceived = true;
		IntroScript.PlayNext();
		SelrolinGUIInterpolation.InterpolateGUI(Continue, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2.0f);
		
		csGameManager.PlaySound(csGameManager.InterLevelControl.sNext, Vector3.zero);
		
			
		yield return new WaitForSeconds(2.0f);
		
		SetupLoadingScreen();
		
		// The prompt appears only while RVWDON is not 1 and RVWCTR has reached 3. The counter is
		// reset right away, and a press of Awesome sets RVWDON to 1, which stops future prompts.
		if(UnityEngine.PlayerPrefs.GetInt("RVWDON")!=1 && UnityEngine.PlayerPrefs.GetInt("RVWCTR")>=3)
		{
			
			
			UnityEngine.PlayerPrefs.SetInt("RVWCTR", 0);
			AskingForRating = true;
			csGameManager.ShowAlert("Rate this game", "Enjoying the game? Please rate it!", new System.Collections.Generic.List<string> { "Awesome", "Later" });
			// Yields every frame until AlertButtonClicked clears AskingForRating. The next-level
			// load therefore waits for either Awesome or Later.
			while(AskingForRating)
				yield return null;
		}
		
		yield return new WaitForSeconds(1.0f);
		if (NeedsInterstitialAd)
			StartCoroutine(DisplayInterstitial("continue"));
		else
			isLoadingNextLevel = true;
	}
	
	/// <summary>
	/// Follows the same timing as replay: 2 seconds of feedback, the loading overlay, then 1 second
	/// before raising isLoadingMain.
	/// </summary>
	IEnumerator MainMenuClicked()
	{
		ClickReceived = true;
		IntroScript.PlayMain();
		SelrolinGUIInterpolation.InterpolateGUI(MainMenu, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2.0f);
		
		csGameManager.PlaySound(csGameManager.InterLevelControl.sMain, Vector3.zero);
		
			
		yield return new WaitForSeconds(2.0f);
		
		SetupLoadingScreen();
		
		yield return new WaitForSeconds(1.0f);
		if (NeedsInterstitialAd)
			StartCoroutine(DisplayInterstitial("mainmenu"));
		else
			isLoadingMain = true;
	}
	
	/// <summary>
	/// Blocks input for 0.3 seconds while the button thumps. It then re-enables input either way;
	/// when there is no connection it also resets the menu state and shows an Okay alert.
	/// </summary>
	IEnumerator FacebookShareClicked()
	{
		ClickReceived = true;
		SelrolinGUIInterpolation.InterpolateGUI(FacebookShare, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2.0f);
		
		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
		
			
		yield return new WaitForSeconds(0.3f);
		
			
		if(Application.internetReachability==NetworkReachability.NotReachable) {
			CurrentMenuState = MenuState.DEFAULT;
			Debug.Log("No Internet Connection available.");
			ClickReceived = false;
			csGameManager.ShowAlert("Error", "Internet not available", "Okay");
			yield return 0;
		}
		ClickReceived = false;
	}
	
	/// <summary>
	/// Moves the share flow to FB_DONE whatever the result. Only when error is null does it add 5
	/// crystals; otherwise it logs the error and shows an alert.
	/// </summary>
	private static void completionHandler(string error, object result)
	{
		
		Debug.Log("Successfully posted to Facebook.");
		if(error!=null) {
			Debug.LogError(error);
			CurrentMenuState = MenuState.FB_DONE;
			csGameManager.ShowAlert("Error", "Unable to connect to Facebook server.", "Okay");
		} else {
			CurrentMenuState = MenuState.FB_DONE;
			csGameManager.PlayerCrystalsEarned += 5;
		}
	}
	/// <summary>
	/// Handles alert buttons by their label text, so these strings must match the button labels
	/// passed to ShowAlert. Awesome and Later end the rating wait; Okay and Cancel handle the share
	/// flow.
	/// </summary>
	private void AlertButtonClicked(string text)
	{
		Debug.Log("AlertButtonClicked: " + text);
		
		switch (text)
		{
		// Awesome clears the counter and sets the done flag, so the prompt will not return. It
		// also grants 50 crystals and opens the rating page.
		case "Awesome":
			UnityEngine.PlayerPrefs.SetInt("RVWCTR", 0);
			UnityEngine.PlayerPrefs.SetInt("RVWDON", 1);
			csGameManager.PlayerCrystalsEarned+=50;
			csGameManager.TrackEvent("userRatedTheApp");
			Application.OpenURL(@"http://www.gamestudio.example/ratethisapp_android_googleplay.php");
			AskingForRating = false;
			break;
		case "Later":
			UnityEngine.PlayerPrefs.SetInt("RVWCTR", 0);
			AskingForRating = false;
			break;
		// The meaning of Okay depends on CurrentMenuState. FB_LOGIN and FB_DONE re-enable input,
		// and FB_DONE also returns to DEFAULT. FB_POST and DEFAULT leave ClickReceived as it is.
		case "Okay":
			Debug.Log("CurrentMenuState: " + CurrentMenuState);
			switch (CurrentMenuState)
			{
			case MenuState.FB_LOGIN:
				Debug.Log("Logging in to Facebook.");
				ClickReceived = false;
				break;
			case MenuState.FB_POST:
				break;
			case MenuState.FB_DONE:
				ClickReceived = false;
				CurrentMenuState = MenuState.DEFAULT;
				break;
			} 
			break;
		case "Cancel":
			CurrentMenuState = MenuState.DEFAULT;
			ClickReceived = false;
			break;
		}
		
	}
	
	public void PostToFacebook()
	{
		Debug.Log("Posting to Facebook.");
		ChapterData currentChapter = csGameManager.Zones[csGameManager.CurrentZone].Chapters[csGameManager.CurrentChapter];
		// Folds CurrentLevel into the range 1 to 36. For example, 40 becomes 4 and 36 stays 36.
		int level = (((csGameManager.CurrentLevel - 1) % 36) + 1);
	}
	
	/// <summary>
	/// Input stays blocked while posting after a successful login. A failed login below re-enables
	/// input, returns to DEFAULT and shows the error text.
	/// </summary>
	public void OnFacebookLogin()
	{
		ClickReceived = true;
		Debug.Log("Logged in to Facebook.");
		PostToFacebook();
	}
	
	public void OnFacebookLoginFail(string error)
	{
		ClickReceived = false;
		Debug.Log("Failed to log in to Facebook.");
		CurrentMenuState = MenuState.DEFAULT;
		csGameManager.ShowAlert("Login Failed", error, "Okay");
	}

	
	/// <summary>
	/// Adds a full-screen backdrop and a centred loading label to the tally layer and fades both
	/// from alpha 0 to 1. Each call creates new sprites, and the button coroutines call it once per
	/// action because ClickReceived blocks a second action.
	/// </summary>
	public void SetupLoadingScreen()
	{
		float width = (float)Screen.width;
		float height = (float)Screen.height;
		float xCenter = width * 0.5f;
		float yCenter = height * 0.5f;
		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		LoadingBG = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(mLoadingLayer, LoadingBG);
		LoadingBG.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlackSpace);
		LoadingBG.Alpha = 0;
		Loading = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(mLoadingLayer, Loading);
		Loading.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_WhiteStrokedLoading);
		Loading.Alpha = 0;
		LoadingBG.ScreenPosition = new Rect(
		0,
		0,
		width,
		height);
		Loading.ScreenPosition = new Rect(
		xCenter - (Loading.TexturePosition.width * xMod * 0.5f),
		yCenter - (Loading.TexturePosition.height * yMod * 0.5f),
		Loading.TexturePosition.width * xMod,
		Loading.TexturePosition.height * yMod);
		// The backdrop reaches full opacity in 0.4 seconds, before the label finishes its 1 second
		// fade.
		SelrolinGUIInterpolation.InterpolateGUI(LoadingBG, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.4f);
		SelrolinGUIInterpolation.InterpolateGUI(Loading, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.0f);
	}
	/// <summary>
	/// Starts each intro animation once its time since the first call passes a threshold. It uses
	/// realtimeSinceStartup, so the timetable ignores Time.timeScale. The blocks are independent
	/// rather than ordered by time, and a long frame can start several of them in one call.
	/// </summary>
	public void HandleIntroAnimations()
	{
		if (startTime == 0) startTime = Time.realtimeSinceStartup;
		
		float elapsedTime = Time.realtimeSinceStartup - startTime;
		
		//Background Frame
		if ((elapsedTime > 0.1f) && !introStep1Done)
		{
			// The four frame pieces slide in over 0.2 seconds by exactly the distances Redraw
			// placed them off screen.
			introStep1Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(BGTopStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height + 40)*GUIAtlas.AspectMod.y, 0), 0.2f);
			SelrolinGUIInterpolation.InterpolateGUI(BGBottomStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, -(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height + 30)*GUIAtlas.AspectMod.y, 0), 0.2f);
			SelrolinGUIInterpolation.InterpolateGUI(BGTop, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height + 40)*GUIAtlas.AspectMod.y, 0), 0.2f);
			SelrolinGUIInterpolation.InterpolateGUI(BGBottom, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height + 30)*-GUIAtlas.AspectMod.y, 0), 0.2f);
		}
		if ((elapsedTime > 0.3f) && !introStep2Done)
		{
			introStep2Done = true;
			//Background Panel
			MainPanel.AnimateAlpha(1, 0.3f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
			//PanelCovers
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBL, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(0.3f, 0, 0), 0.3f);
			// The covers fade only to 0.3 alpha, so the panel stays visible through them.
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBC, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(0.3f, 0, 0), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBR, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(0.3f, 0, 0), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(0.3f, 0, 0), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverLD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(0.3f, 0, 0), 0.3f);
		}
		// Level text fades in at 0.5 seconds. The three rows of star, category text and checkbox
		// then fade in at 0.6, 0.7 and 0.8 seconds, one row per 0.1 seconds.
		if ((elapsedTime > 0.5f) && !introStep6Done)
		{
			introStep6Done = true;//Level Text
			LevelText.AnimateAlpha(1, 0.3f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
		}
		//Escape Text and Escape Checkbox
		if ((elapsedTime > 0.6f) && !introStep3Done)
		{
			introStep3Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Star1, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
			SelrolinGUIInterpolation.InterpolateGUI(EscapeText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
			SelrolinGUIInterpolation.InterpolateGUI(EscapeCheckbox, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
		}
		//Crystal Text and Crystal Checkbox
		if ((elapsedTime > 0.7f) && !introStep7Done)
		{
			introStep7Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Star2, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
			SelrolinGUIInterpolation.InterpolateGUI(CrystalText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
			SelrolinGUIInterpolation.InterpolateGUI(CrystalCheckbox, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
		}
		//Challenge Text and Challenge Checkbox
		if ((elapsedTime > 0.8f) && !introStep8Done)
		{
			introStep8Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Star3, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
			SelrolinGUIInterpolation.InterpolateGUI(ChallengeText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
			SelrolinGUIInterpolation.InterpolateGUI(ChallengeCheckbox, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
		}
		//Replay
		if ((elapsedTime > 2.6f) && !introStep9Done)
		{
			// The replay, menu and continue buttons pop in with an elastic scale at 2.6, 2.75 and
			// 2.9 seconds. This is before clicks are enabled at 3.0 seconds.
			introStep9Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(ReloadLevel, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.5f);
		}
		//Menu
		if ((elapsedTime > 2.75f) && !introStep10Done)
		{
			introStep10Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(MainMenu, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.5f);
		}
		//Continue
		if ((elapsedTime > 2.9f) && !introStep11Done)
		{
			introStep11Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Continue, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.5f);
		}
		// The escape checkmark always appears at 1.3 seconds. The crystal and challenge checkmarks
		// appear at 1.5 and 1.7 seconds only if their condition holds; otherwise they stay at
		// scale 0.
		if ((elapsedTime > 1.3f) && !introStep13Done)
		{
			introStep13Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(EscapeCheckboxVal, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1f);
		}
		if ((elapsedTime > 1.5f) && !introStep14Done)
		{
			introStep14Done = true;
			if (csGameManager.FoundHiddenItem) {
				SelrolinGUIInterpolation.InterpolateGUI(CrystalCheckboxVal, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1f);
			}
		}
		if ((elapsedTime > 1.7f) && !introStep15Done)
		{
			introStep15Done = true;
			if (csGameManager.GotAchievement) {
				SelrolinGUIInterpolation.InterpolateGUI(ChallengeCheckboxVal, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1f);
			}
		}
		if ((elapsedTime > 1.8f)  && !introStep4Done)
		{
			// The heading shrinks from scale 10 to 1 over 0.2 seconds.
			introStep4Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Phrase, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(10, 0, 0), new Vector3(1, 0, 0), 0.2f);
			// For this level number, each of the two preference keys is set to 1 once, and the
			// event is tracked only the first time, when its key is still 0.
			if(csGameManager.CurrentLevel==108)
			{
				Debug.Log("Setting Achievement for completing chapter 3");
				if(PlayerPrefs.GetInt("FLE_completeCommand3")==0)
				{
					PlayerPrefs.SetInt("FLE_completeCommand3", 1);
					csGameManager.TrackEvent("FLE_completeCommand3");
				}
				if(PlayerPrefs.GetInt("AC4")==0)
				{
					PlayerPrefs.SetInt("AC4", 1);
				}
			}
		}
		// Enables input only after every intro step has started, so taps during the intro are
		// ignored.
		if ((elapsedTime > 3.0f)  && !introStep12Done)
		{
			introStep12Done = true;
			isReadyToReceiveClicks = true;
		}
	}

}
