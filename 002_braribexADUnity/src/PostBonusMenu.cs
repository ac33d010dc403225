/*
 * Builds and runs the tally screen shown after a bonus level. The static Setup creates every
 * sprite on a new sprite layer from two atlas materials. It picks a heading and an intro prefab by
 * comparing collected against total bonus items, then lays everything out through Redraw. The
 * component instance runs an end-of-frame coroutine loop that either hands off to the game manager
 * once a loading flag is set, or handles clicks and a timed intro that reveals the sprites and
 * unlocks input after three seconds. The intro steps use the static sprites that Setup assigns, so
 * Setup has to run before the loop's first tick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PostBonusMenu : MonoBehaviour
{
	/// <summary>
	/// Static sprites are shared by the static Setup and Redraw and by the instance coroutines;
	/// they stay null until Setup assigns them.
	/// </summary>
	public static Sprite BGTop = null;
	public static Sprite BGBottom = null;
	public static Sprite BGTopStretch = null;
	public static Sprite BGBottomStretch = null;
	public static Sprite ReloadLevel = null;
	public static Sprite Continue = null;
	public static Sprite MainMenu = null;
	public static Sprite Phrase = null;
	public static Sprite CrystalImage = null;
	public static Sprite Loading = null;
	public static Sprite LoadingBG = null;
	public static Sprite PanelCoverBL = null;
	public static Sprite PanelCoverBC = null;
	public static Sprite PanelCoverBR = null;
	public static Sprite PanelCoverBD = null;
	public static Sprite PanelCoverLD = null;
	public static Sprite Illustration = null;
	
	public static GUIPanel MainPanel = null;
	public static GameObject Intro = null;
	public static PostLevel_BaseScript IntroScript = null;
	public static TextLabel LevelText = null;
	public static TextLabel CrystalText = null;
	/// <summary>
	/// Layer index returned by AddLayer in Setup; SetupLoadingScreen adds the loading overlay to
	/// this same layer.
	/// </summary>
	public static int mLoadingLayer = 0;
	private static Material mLoadingTextAtlas = null;
	private static Material mLoadingGraphicsAtlas = null;
	/// <summary>
	/// Set to Time.time at the end of Setup; Close subtracts it from the current time to get
	/// seconds spent on this screen.
	/// </summary>
	public static float TimeTallyStarted = 0.0f;
	
	/// <summary>
	/// One-shot latches for HandleIntroAnimations, which runs every frame; each timed step sets its
	/// flag so its animation starts once. The numbering does not follow firing order: step 6 fires
	/// at 0.5 s, before step 3 at 0.6 s.
	/// </summary>
	protected bool introStep1Done = false, introStep2Done = false, introStep3Done = false, introStep4Done = false, introStep5Done = false, introStep6Done = false, introStep7Done = false, introStep8Done = false, introStep9Done = false, introStep10Done = false, introStep11Done = false, introStep12Done = false;
	
	/// <summary>
	/// Press and release points in screen space with y measured from the top, matching the sprite
	/// ScreenPosition rects they are tested against.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	/// <summary>
	/// Set by a button coroutine; once true, DoUpdate stops reading input, so only one button
	/// action can start.
	/// </summary>
	protected bool ClickReceived = false;
	protected bool isReadyToReceiveClicks = false;
	
	/// <summary>
	/// Set only at the end of the button coroutines; CoroutineUpdate checks them in the order main,
	/// next, same.
	/// </summary>
	protected bool isLoadingMain = false;
	protected bool isLoadingNextLevel = false;
	protected bool isLoadingSameLevel = false;
	
	protected bool NeedsInterstitialAd = false;
	
	public static PostBonusMenu PostBonusMenuInstance = null;
	
	//Process
	protected int CrystalCount = 0;
	/// <summary>
	/// Zero means the intro timeline has not started; HandleIntroAnimations replaces it with real
	/// time on its first call.
	/// </summary>
	protected float startTime;
	
	/// <summary>
	/// Creates every tally sprite with zero alpha or scale, so nothing shows until the intro
	/// animates it, and returns the new layer index.
	/// </summary>
	public static int Setup()
	{
		int tLayer = SpriteCollection.AddLayer();
		mLoadingLayer = tLayer;
		// The text atlas path includes the current language, so its headings and digits can differ
		// by language; the graphics atlas comes from a shared Generic folder.
		mLoadingTextAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mLoadingTextAtlas_" + csGameManager.CurrentLanguage) as Material;
		mLoadingGraphicsAtlas = Resources.Load("GUI/Materials/Generic/mLoadingGraphicsAtlas") as Material;

		//BG
		BGBottomStretch = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(tLayer, BGBottomStretch);
		BGBottomStretch.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameCenter);
		
		BGTopStretch = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(tLayer, BGTopStretch);
		BGTopStretch.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameCenter);
		
		BGBottom = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(tLayer, BGBottom);
		BGBottom.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom);
		
		BGTop = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(tLayer, BGTop);
		BGTop.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop);
		
		// LevelText shows this index plus one, so index 0 is displayed as "B - 1".
		int LevelID = csGameManager.GetAdjustedIndex();
		
		MainPanel = new GUIPanel(tLayer, mLoadingGraphicsAtlas, GUIAtlas.LoadingGraphicsAtlas_9SLICE_Standard);
		MainPanel.SetSize(new Vector2(330 * GUIAtlas.AspectMod.x, 360 * GUIAtlas.AspectMod.y));
		MainPanel.SetAlpha(0.0f);
		
		//Covers
		PanelCoverBL = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(tLayer, PanelCoverBL);
		PanelCoverBL.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BL"];
		PanelCoverBL.Alpha = 0.0f;
		PanelCoverBC = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(tLayer, PanelCoverBC);
		PanelCoverBC.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BC"];
		PanelCoverBC.Alpha = 0.0f;
		PanelCoverBR = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(tLayer, PanelCoverBR);
		PanelCoverBR.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BR"];
		PanelCoverBR.Alpha = 0.0f;
		PanelCoverBD = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(tLayer, PanelCoverBD);
		PanelCoverBD.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["CC"];
		PanelCoverBD.Alpha = 0.0f;
		PanelCoverLD = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(tLayer, PanelCoverLD);
		PanelCoverLD.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["CC"];
		PanelCoverLD.Alpha = 0.0f;
		
		Phrase = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(tLayer, Phrase);
		// The Good heading is the default, kept only when neither branch below replaces it.
		Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingGood);
		Phrase.Scale = 0.0f;
		
		// The Excellent branch needs every bonus item collected; the Great branch needs more than
		// total minus 10. With a total of 50, 50 gives Excellent, 41 to 49 give Great, and 40 or
		// fewer give Good.
		if(csGameManager.BonusTacosCollected == csGameManager.BonusTacosTotal)
		{
			Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingExcellent);
			Intro = (GameObject)Instantiate(Resources.Load("Intros/PostLevel_Excellent"));
		}
		else if(csGameManager.BonusTacosCollected > csGameManager.BonusTacosTotal - 10)
		{
			Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingGreat);
			Intro = (GameObject)Instantiate(Resources.Load("Intros/PostLevel_Great"));
		}
		else
		{
			Intro = (GameObject)Instantiate(Resources.Load("Intros/PostLevel_Good"));
		}
		// The chosen prefab must carry a PostLevel_BaseScript; the button handlers and the swipe
		// code call its Play and Spin methods later.
		IntroScript = Intro.GetComponent<PostLevel_BaseScript>();
		IntroScript.PlayIntro();
		
		LevelText = new TextLabel(tLayer, mLoadingTextAtlas, GUIAtlas.LoadingTextAtlas_NUMBERS_YellowLevelNumber);
		LevelText.SetText("B - " + (LevelID + 1).ToString());
		LevelText.SetAlpha(0.0f);
		
		CrystalImage = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(tLayer, CrystalImage);
		CrystalImage.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_TallyCrystal);
		CrystalImage.Scale = 0.0f;
		// No text is set here; UpdateCrystalText fills it in from step 3 of the intro.
		CrystalText = new TextLabel(tLayer, mLoadingTextAtlas, GUIAtlas.LoadingTextAtlas_NUMBERS_WhiteStroked);
		
		Illustration = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(tLayer, Illustration);
		Illustration.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BonusTallyIllustration);
		
		// The illustration keeps a fixed 0.9 scale and is revealed only by the alpha fade in step
		// 2.
		Illustration.Scale = 0.9f;
		Illustration.Alpha = 0.0f;
		
		ReloadLevel = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(tLayer, ReloadLevel);
		ReloadLevel.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_StartOverButton);
		ReloadLevel.Scale = 0.0f;
		
		Continue = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(tLayer, Continue);
		Continue.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_ContinueButton);
		Continue.Scale = 0.0f;
		
		MainMenu = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(tLayer, MainMenu);
		MainMenu.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_MenuButton);
		MainMenu.Scale = 0.0f;
		
		TimeTallyStarted = Time.time;
		
		// Lays out all sprites for the current screen size; Redraw can be called again with a new
		// size.
		Redraw(Screen.width ,Screen.height);
		
		return tLayer;
	}
	
	/// <summary>
	/// Places each sprite relative to the screen centre (w2, h2), using offsets in reference units
	/// multiplied by GUIAtlas.AspectMod. The top and bottom frames and their stretch bars start
	/// just off screen, and intro step 1 moves them by the frame height plus 40 at the top or plus
	/// 30 at the bottom, the same distances they start beyond the edges.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float w = screenWidth;
		float h = screenHeight;
		float w2 = w * 0.50f;
		float h2 = h * 0.50f;
		
		float ws = GUIAtlas.AspectMod.x;
		float hs = GUIAtlas.AspectMod.y;
		
		// The panel, its covers and the illustration are centred 165 reference units right of the
		// screen centre; LevelText and Phrase use the same 165 offset.
		float XOffset = 165 * GUIAtlas.AspectMod.x;
		float YOffset = 10 * GUIAtlas.AspectMod.y;
		
		BGTopStretch.ScreenPosition = new Rect(0,(40 + GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height) * -GUIAtlas.AspectMod.y,w,40 * GUIAtlas.AspectMod.y);
		BGBottomStretch.ScreenPosition = new Rect(0,h + (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height) * GUIAtlas.AspectMod.y,w,30 * GUIAtlas.AspectMod.y);
		
		BGTop.ScreenPosition = new Rect(0,GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height * -GUIAtlas.AspectMod.y,w,GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height * GUIAtlas.AspectMod.y);
		BGBottom.ScreenPosition = new Rect(0,h,w,GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height * GUIAtlas.AspectMod.y);
		
		MainPanel.SetPosition(new Vector2(w2 + XOffset,h2 - YOffset));
		
		// Cover rects are placed around the panel point: the bottom row sits 116 units below it,
		// with BC spanning 212 units between BL (to the left of -106) and BR (to the right of
		// +106). BD and LD share a width of 208 units plus two BL widths; BD is 154 tall starting
		// 38 above, and LD is a 5-unit strip 50 above.
		PanelCoverBR.ScreenPosition = new Rect(w2 + XOffset + 106 * ws, h2 - YOffset + 116 * hs, PanelCoverBR.TexturePosition.width * ws, PanelCoverBR.TexturePosition.height * hs);
		PanelCoverBL.ScreenPosition = new Rect(w2 + XOffset - (106 + PanelCoverBL.TexturePosition.width) * ws, h2 - YOffset + 116 * hs, PanelCoverBL.TexturePosition.width * ws, PanelCoverBL.TexturePosition.height * hs);
		PanelCoverBC.ScreenPosition = new Rect(w2 + XOffset - 106 * ws, h2 - YOffset + 116 * hs, 212 * ws, PanelCoverBL.TexturePosition.height * hs);
		PanelCoverBD.ScreenPosition = new Rect(w2 + XOffset - (102 + PanelCoverBL.TexturePosition.width) * ws, h2 - YOffset - 38 * hs, (208 + PanelCoverBL.TexturePosition.width * 2) * ws, 154 * hs);
		PanelCoverLD.ScreenPosition = new Rect(w2 + XOffset - (102 + PanelCoverBL.TexturePosition.width) * ws, h2 - YOffset - 50 * hs, (208 + PanelCoverBL.TexturePosition.width * 2) * ws, 5 * hs);
		
		// The x value centres the label on w2 + 165 units: with a TotalWidth of 80 and AspectMod
		// 1, x = w2 - (40 - 165) = w2 + 125. Its y is measured from the screen top, not from h2.
		LevelText.SetPosition(new Rect(w2 - (LevelText.TotalWidth * 0.50f - 165) * GUIAtlas.AspectMod.x,(LevelText.TotalHeight * -0.50f + 50) * GUIAtlas.AspectMod.y,0,0));
		// Centres the crystal count on w2 + 210 units; UpdateCrystalText repeats this formula
		// because the text width changes as digits are added.
		CrystalText.SetPosition(new Rect(w2 - (CrystalText.TotalWidth * 0.50f - 210) * GUIAtlas.AspectMod.x,h2 - 130 * GUIAtlas.AspectMod.y,0,0));
		
		CrystalImage.ScreenPosition = new Rect(w2 + 35 * ws, h2 - 140 * hs, CrystalImage.TexturePosition.width * ws, CrystalImage.TexturePosition.height * hs);
		
		Illustration.ScreenPosition = new Rect(w2+ XOffset - 140 * ws, h2 - YOffset - 45 * hs, Illustration.TexturePosition.width * ws, Illustration.TexturePosition.height * hs);
		
		// The three buttons are centred at 30, 170 and 310 units right of centre and 170 units
		// below it. These rects are also the hit areas DoClick tests.
		MainMenu.ScreenPosition = new Rect(w2 + (MainMenu.TexturePosition.width * -0.50f + 30) * GUIAtlas.AspectMod.x,h2 + (MainMenu.TexturePosition.height * -0.50f + 170) * GUIAtlas.AspectMod.y, MainMenu.TexturePosition.width * GUIAtlas.AspectMod.x, MainMenu.TexturePosition.height * GUIAtlas.AspectMod.y);
		ReloadLevel.ScreenPosition = new Rect(w2 + (ReloadLevel.TexturePosition.width * -0.50f + 170) * GUIAtlas.AspectMod.x,h2 + (ReloadLevel.TexturePosition.height * -0.50f + 170) * GUIAtlas.AspectMod.y, ReloadLevel.TexturePosition.width * GUIAtlas.AspectMod.x, ReloadLevel.TexturePosition.height * GUIAtlas.AspectMod.y);
		Continue.ScreenPosition = new Rect(w2 + (Continue.TexturePosition.width * -0.50f + 310) * GUIAtlas.AspectMod.x,h2 + (Continue.TexturePosition.height * -0.50f + 170) * GUIAtlas.AspectMod.y, Continue.TexturePosition.width * GUIAtlas.AspectMod.x, Continue.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		// The heading is centred on the panel's 165-unit x offset and sits 195 units above the
		// screen centre.
		Phrase.ScreenPosition = new Rect(w2 - (Phrase.TexturePosition.width * 0.50f - 165) * GUIAtlas.AspectMod.x,h2 + (Phrase.TexturePosition.height * -0.50f - 195) * GUIAtlas.AspectMod.y,Phrase.TexturePosition.width * GUIAtlas.AspectMod.x, Phrase.TexturePosition.height * GUIAtlas.AspectMod.y);
	}
	
	/// <summary>
	/// Reports seconds since Setup: Setup at 10.0 and Close at 25.5 log 15.5.
	/// </summary>
	public static void Close()
	{
		csGameManager.TrackEvent("Time Logged In Tally Screen", (Time.time - TimeTallyStarted), true);
	}
	
	/// <summary>
	/// Resets the input and count state and starts the loop that runs for the life of this object.
	/// </summary>
	void Awake()
	{
		startTime = 0;
		
		isReadyToReceiveClicks = false;
		ClickReceived = false;
		CrystalCount = 0;
		
		StartCoroutine(CoroutineUpdate());
	}
	
	void Start()
	{
		PostBonusMenuInstance = this;
	}
	
	/// <summary>
	/// Wakes once per frame after rendering. When a loading flag is set, it calls the matching game
	/// manager transition instead of running input and intro logic.
	/// </summary>
	IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();

			if(isLoadingMain)
			{
				// Chapter 0 returns to chapter select; any other chapter returns to level select.
				if(csGameManager.CurrentChapter == 0)
				{
					csGameManager.ReturnToChapterSelect();	
				}
				else
				{
					csGameManager.ReturnToLevelSelect();	
				}
			}
			else if(isLoadingNextLevel)
			{
				csGameManager.NextLevel();
			}
			else if(isLoadingSameLevel)
			{
				// Logs the replay before reloading the level currently stored in the game manager.
				csGameManager.TrackEvent("Levels Replayed", true);
				csGameManager.LoadLevel(csGameManager.CurrentLevel);
			}
			else
			{
				// Input runs before the intro timeline each frame; DoUpdate does nothing until
				// step 12 sets isReadyToReceiveClicks.
				DoUpdate();
				HandleIntroAnimations();
			}
		}
	}
	
	/// <summary>
	/// Samples the left mouse button, lets DoClick compare it with the previous frame to find press
	/// and release edges, then stores this frame's state for the next comparison.
	/// </summary>
	void DoUpdate()
	{	
		if(isReadyToReceiveClicks && !ClickReceived)
		{
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			mouseDownLastFrame = mouseDownThisFrame;
		}
	}
	
	/// <summary>
	/// Flips Unity's bottom-up mouse y into top-down screen space: with a screen height of 800, a
	/// mouse y of 100 becomes 700.
	/// </summary>
	public void DoClick()
	{
		float MouseX = Input.mousePosition.x;
		float MouseY = Screen.height - Input.mousePosition.y;
		
		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(MouseX,MouseY);
		}
		
		// A button fires only when both the press and the release fall inside its rect, and the
		// checks run in the order Reload, MainMenu, Continue. The swipe test below runs on every
		// release, whether or not a button fired.
		if(mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(MouseX,MouseY);
			
			if(ReloadLevel.ScreenPosition.Contains(mouseDown) && ReloadLevel.ScreenPosition.Contains(mouseUp)) 
			{
				StartCoroutine("ReloadLevelClicked"); 
			}
			else if(MainMenu.ScreenPosition.Contains(mouseDown) && MainMenu.ScreenPosition.Contains(mouseUp)) 
			{
				StartCoroutine("MainMenuClicked"); 
			}
			else if(Continue.ScreenPosition.Contains(mouseDown) && Continue.ScreenPosition.Contains(mouseUp)) 
			{
				StartCoroutine("ContinueClicked"); 
			}
			
			// The swipe threshold is 100 reference units, so at AspectMod.x 1.5 the drag must
			// exceed 150 pixels; rightward drags call SpinRight and leftward drags call SpinLeft.
			if(mouseUp.x - mouseDown.x > 100 * GUIAtlas.AspectMod.x)
			{
				IntroScript.SpinRight();
			}
			else if(mouseDown.x - mouseUp.x > 100 * GUIAtlas.AspectMod.x)
			{
				IntroScript.SpinLeft();
			}
		}
	}
	
	void ActivateUpdateCrystalText()
	{
		StartCoroutine("UpdateCrystalText");
	}
	
	/// <summary>
	/// Shows the current count, waits 0.02 s, then increments and restarts itself until the count
	/// equals BonusTacosCollected. With 30 collected it shows 0/total through 30/total across 31
	/// ticks; with 0 collected it shows 0/total once.
	/// </summary>
	IEnumerator UpdateCrystalText()
	{
		float w = Screen.width;
		float h = Screen.height;
		float w2 = w * 0.50f;
		float h2 = h * 0.50f;
		
		CrystalText.SetText(CrystalCount + "/" + csGameManager.BonusTacosTotal);
		CrystalText.SetPosition(new Rect(w2 - (CrystalText.TotalWidth * 0.50f - 210) * GUIAtlas.AspectMod.x,h2 - 130 * GUIAtlas.AspectMod.y,0,0));
		
		yield return new WaitForSeconds(0.02f);
		
		if(CrystalCount < csGameManager.BonusTacosCollected)
		{
			CrystalCount++;
			ActivateUpdateCrystalText();
		}
	}
	
	/// <summary>
	/// ClickReceived is set first so input stops at once. The handler allows 2 s for the intro
	/// animation, button pulse and sound, then shows the loading overlay, and sets the flag 1 s
	/// later for CoroutineUpdate to act on.
	/// </summary>
	IEnumerator ReloadLevelClicked()
	{
		ClickReceived = true;
		
		IntroScript.PlayReload();
		SelrolinGUIInterpolation.InterpolateGUI(ReloadLevel, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1,0,0), new Vector3(1,0,0), 2.0f);
		csGameManager.PlaySound(csGameManager.InterLevelControl.sRetry, Vector3.zero);
		
		yield return new WaitForSeconds(2);
		
		SetupLoadingScreen();
		
		yield return new WaitForSeconds(1);
		
		isLoadingSameLevel = true;
	}
	
	/// <summary>
	/// Follows the same 2 s then 1 s sequence as ReloadLevelClicked, ending in the next-level flag.
	/// </summary>
	IEnumerator ContinueClicked()
	{
		ClickReceived = true;
		
		IntroScript.PlayNext();
		SelrolinGUIInterpolation.InterpolateGUI(Continue, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1,0,0), new Vector3(1,0,0), 2.0f);
		csGameManager.PlaySound(csGameManager.InterLevelControl.sNext, Vector3.zero);
		
		yield return new WaitForSeconds(2);
		
		SetupLoadingScreen();
		
		yield return new WaitForSeconds(1);
		
		isLoadingNextLevel = true;
	}
	
	/// <summary>
	/// Follows the same sequence and ends in the main flag, which goes to chapter or level select
	/// depending on the current chapter.
	/// </summary>
	IEnumerator MainMenuClicked()
	{
		ClickReceived = true;
		
		IntroScript.PlayMain();
		SelrolinGUIInterpolation.InterpolateGUI(MainMenu, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1,0,0), new Vector3(1,0,0), 2.0f);
		csGameManager.PlaySound(csGameManager.InterLevelControl.sMain, Vector3.zero);
		
		yield return new WaitForSeconds(2);
		
		SetupLoadingScreen();
		
		yield return new WaitForSeconds(1);
		
		isLoadingMain = true;

	}
	
	/// <summary>
	/// Each call creates two new sprites on the loading layer: a full-screen dark sprite at 0.85
	/// alpha, and the loading text centred on screen at its aspect-scaled size.
	/// </summary>
	public void SetupLoadingScreen()
	{
		float w = Screen.width;
		float h = Screen.height;
		float w2 = w * 0.50f;
		float h2 = h * 0.50f;
		
		float ws = GUIAtlas.AspectMod.x;
		float hs = GUIAtlas.AspectMod.y;
		
		LoadingBG = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(mLoadingLayer,LoadingBG);
		LoadingBG.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlackSpace);
		LoadingBG.Alpha = 0.0f;
		Loading = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(mLoadingLayer,Loading);
		Loading.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_WhiteStrokedLoading);
		Loading.Alpha = 0.0f;
		
		LoadingBG.ScreenPosition = new Rect(0,0,w,h);
		Loading.ScreenPosition = new Rect(w2 - Loading.TexturePosition.width * ws * 0.50f,h2 - Loading.TexturePosition.height * hs * 0.50f,Loading.TexturePosition.width * ws, Loading.TexturePosition.height * hs);
		
		LoadingBG.Alpha = 0.85f;
		Loading.Alpha = 1.0f;
	}
	
	/// <summary>
	/// Runs the intro as a timeline in real seconds since the first call. Each step checks its own
	/// threshold and latch, so a long frame can start several steps at once.
	/// </summary>
	public void HandleIntroAnimations()
	{
		if(startTime == 0.0f)
		{
			startTime = Time.realtimeSinceStartup;
		}

		float delta = Time.realtimeSinceStartup - startTime;		
		
		if(delta > 0.1f && !introStep1Done) 
		{ 
			introStep1Done = true;
			
			// Step 1 at 0.1 s slides both frames and stretch bars on screen over 0.2 s.
			SelrolinGUIInterpolation.InterpolateGUI(BGTopStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0,0,0), new Vector3(0,(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height + 40) * GUIAtlas.AspectMod.y, 0), 0.2f);
			SelrolinGUIInterpolation.InterpolateGUI(BGBottomStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0,0,0), new Vector3(0,-(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height + 30) * GUIAtlas.AspectMod.y, 0), 0.2f);
			
			SelrolinGUIInterpolation.InterpolateGUI(BGTop, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0,0,0), new Vector3(0,(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height + 40) * GUIAtlas.AspectMod.y, 0), 0.2f);
			SelrolinGUIInterpolation.InterpolateGUI(BGBottom, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0,0,0), new Vector3(0,(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height + 30) * -GUIAtlas.AspectMod.y, 0), 0.2f);
		}
			
		if(delta > 0.3f && !introStep2Done) 
		{ 
			introStep2Done = true;
			
			// Step 2 at 0.3 s fades the panel and illustration to full alpha and the dark covers
			// to 0.3 alpha.
			MainPanel.AnimateAlpha(1.0f, 0.3f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
			
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBL, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0,0,0), new Vector3(0.3f,0,0), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBC, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0,0,0), new Vector3(0.3f,0,0), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBR, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0,0,0), new Vector3(0.3f,0,0), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0,0,0), new Vector3(0.3f,0,0), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverLD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0,0,0), new Vector3(0.3f,0,0), 0.3f);	
			
			SelrolinGUIInterpolation.InterpolateGUI(Illustration, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0,0,0), new Vector3(1,0,0), 0.3f);
		}
			
		if(delta > 0.5f && !introStep6Done)
		{ 
			introStep6Done = true;

			
			LevelText.AnimateAlpha(1.0f,0.3f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
		}
			
		// Step 3 at 0.6 s pops in the crystal icon and starts the count-up.
		if(delta > 0.6f && !introStep3Done) 
		{ 
			introStep3Done = true;
			
			SelrolinGUIInterpolation.InterpolateGUI(CrystalImage, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0,0,0), new Vector3(1,0,0), 1.5f);
			ActivateUpdateCrystalText();
		}
		
		// The buttons scale in at 1.0, 1.1 and 1.2 s, each over 1.5 s.
		if(delta > 1.0f && !introStep9Done) 
		{ 
			introStep9Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(ReloadLevel, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0,0,0), new Vector3(1,0,0), 1.5f);
		}
		
		if(delta > 1.1f && !introStep10Done) 
		{ 
			introStep10Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(MainMenu, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0,0,0), new Vector3(1,0,0), 1.5f);
		}
			
		if(delta > 1.2f && !introStep11Done) 
		{ 
			introStep11Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Continue, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0,0,0), new Vector3(1,0,0), 1.5f);
		}
			
		if(delta > 1.8f && !introStep4Done) 
		{ 
			introStep4Done = true;
			// Step 4 at 1.8 s scales the heading down from 10 to 1 over 0.2 s.
			SelrolinGUIInterpolation.InterpolateGUI(Phrase, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(10,0,0), new Vector3(1,0,0), 0.2f);
		}
		
		// Clicks unlock at 3.0 s. The last button scale-in ends at 1.2 + 1.5 = 2.7 s, so every
		// button is at full size before input is read.
		if(delta > 3.0f && !introStep12Done) 
		{ 
			
			introStep12Done = true;
			isReadyToReceiveClicks = true;
		}
	}
}
