/*
 * Runs a paged help overlay drawn with sprites on a sprite layer of its own, using a material
 * chosen by the current language. Setup builds every sprite, picks the page 1 and 2 textures by
 * control scheme, records pause start time, lowers volume, lays everything out through Redraw and
 * returns the layer index. Redraw positions all sprites from the screen centre scaled by
 * GUIAtlas.AspectMod, then UpdateScreens shows only the text and image pair for CurrentHelpPage. A
 * component instance polls input in a coroutine, where each mouse release advances the page and
 * passing page 8 switches menus. Close settles paused time, logs time spent and restores volume.
 * All sprite fields are static, so Setup must run before any other method touches them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HelpScreen : MonoBehaviour
{
	/// <summary>
	/// Page shown, kept between 1 and 8 by DoClick. Because it is static it survives between
	/// openings; any value outside 1 to 8 leaves every text and image hidden.
	/// </summary>
	public static int CurrentHelpPage = 1;

	/// <summary>
	/// Full-screen dimming layer, set to 80% opacity in Setup.
	/// </summary>
	public static Sprite Background;
	/// <summary>
	/// Page N shows HelpTextN together with HelpImageN; UpdateScreens pairs them by number.
	/// </summary>
	public static Sprite HelpText1;
	public static Sprite HelpText2;
	public static Sprite HelpText3;
	public static Sprite HelpText4;
	public static Sprite HelpText5;
	public static Sprite HelpText6;
	public static Sprite HelpText7;
	public static Sprite HelpText8;

	public static Sprite HelpImage1;
	public static Sprite HelpImage2;
	public static Sprite HelpImage3;
	public static Sprite HelpImage4;
	public static Sprite HelpImage5;
	public static Sprite HelpImage6;
	public static Sprite HelpImage7;
	public static Sprite HelpImage8;
	
	public static Sprite HowToPlay;

	/// <summary>
	/// Frame pieces are placed just off the top and bottom edges by Redraw and slid in by
	/// HandleIntroAnimations.
	/// </summary>
	public static Sprite BGTop;
	public static Sprite BGBottom;
	public static Sprite BGTopStretch;
	public static Sprite BGBottomStretch;

	public static GUIPanel MainPanel;

	/// <summary>
	/// Decides where finishing the last page leads: HUD the first time, PauseMenu after that.
	/// DoClick clears it once used.
	/// </summary>
	public static bool IsFirstPlay;

	/// <summary>
	/// Ensures the four frame tweens start only once per component instance.
	/// </summary>
	protected bool introAnimationStarted;
	/// <summary>
	/// Zero means the intro timer has not been captured yet; HandleIntroAnimations fills it from
	/// real time on first call.
	/// </summary>
	protected float startTime;
	
	/// <summary>
	/// Press and release positions in top-left-origin coordinates, with y flipped in DoClick.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	
	/// <summary>
	/// Button state from the previous and current frame, compared in DoClick to find press and
	/// release edges.
	/// </summary>
	protected bool mouseDownLastFrame = false;	
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// Time.time when Setup ran; Close reports the difference as time spent on this screen.
	/// </summary>
	public static float TimeStarted;

	public static int Setup()
	{
		// A fresh layer is added on every call, and its index is handed back to the caller.
		int lAtlasIndex = SpriteCollection.AddLayer();
		// Both the folder and the asset name carry the language, so each language needs its own
		// help atlas material.
		Material lGUIMaterial = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mHelpAtlas_" + csGameManager.CurrentLanguage) as Material;
		
		// Background
		Background = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, Background);
		// Background covers the whole screen at 0.8 alpha, darkening the scene behind it.
		Background.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_BlackSpace;
		Background.Alpha = 0.8f;

 		// Both stretch pieces reuse the frame centre texture and are stretched to full screen
 		// width in Redraw.
 		BGBottomStretch = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, BGBottomStretch);
		BGBottomStretch.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_FrameCenter;
		
 		BGTopStretch = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, BGTopStretch);
		BGTopStretch.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_FrameCenter;
		
 		BGBottom = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, BGBottom);
		BGBottom.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom;
		
 		BGTop = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, BGTop);
		BGTop.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_FrameTop;
		
		// Nine-slice panel behind the page body, built on the same layer and material as the
		// sprites.
		MainPanel = new GUIPanel(lAtlasIndex, lGUIMaterial, GUIAtlas.HelpAtlas_9SLICE_Standard);
		
		
		HelpText1 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpText1);
		
		// Pages 1 and 2 explain the controls, so their text and image depend on whether path
		// drawing is the active scheme; any other scheme gets the thumb and swipe versions.
		if (csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing)
		{
			HelpText1.TexturePosition = GUIAtlas.HelpAtlas_TEXT_TouchAndDragToDrawLine;
		}
		else
		{
			HelpText1.TexturePosition = GUIAtlas.HelpAtlas_TEXT_RollYourThumbToNavigate;
		}
		

		HelpText2 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpText2);
		
		if (csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing)
		{
			HelpText2.TexturePosition = GUIAtlas.HelpAtlas_TEXT_TouchAndHoldToPauseAndRedraw;
		}
		else
		{
			HelpText2.TexturePosition = GUIAtlas.HelpAtlas_TEXT_SwipeToMoveContinuously;
		}


		HelpText3 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpText3);
		HelpText3.TexturePosition = GUIAtlas.HelpAtlas_TEXT_TapToStopMoving;
		
		
		HelpText4 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpText4);
		HelpText4.TexturePosition = GUIAtlas.HelpAtlas_TEXT_PinchToZoom;
		
		
		HelpText5 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpText5);
		HelpText5.TexturePosition = GUIAtlas.HelpAtlas_TEXT_DontGetCaught;
		
		
		HelpText6 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpText6);
		HelpText6.TexturePosition = GUIAtlas.HelpAtlas_TEXT_FindTheExitToEscape;
		
		
		HelpText7 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpText7);
		HelpText7.TexturePosition = GUIAtlas.HelpAtlas_TEXT_CompleteChallengesFindCrystalsEarnStars;
		
		
		HelpText8 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpText8);
		HelpText8.TexturePosition = GUIAtlas.HelpAtlas_TEXT_SpecialPickupsLastEntireLevel;
		
		
		HelpImage1 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpImage1);
		
		if (csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing)
		{
			HelpImage1.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_DrawALineHandMotion;
		}
		else
		{
			HelpImage1.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_DPadHandMotion;
		}
		

		HelpImage2 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpImage2);
		
		if (csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing)
		{
			HelpImage2.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_DrawALineHandMotion;
		}
		else
		{
			HelpImage2.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_SwipeHandMotion;
		}


		HelpImage3 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpImage3);
		HelpImage3.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_TapToStopHandMotion;
		
		
		HelpImage4 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpImage4);
		HelpImage4.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_ZoomInHandMotion;
		
		
		HelpImage5 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpImage5);
		HelpImage5.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_GuardChaseIllustration;
		
		
		HelpImage6 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpImage6);
		HelpImage6.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_FindTheExitIllustration;
		
		
		HelpImage7 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpImage7);
		HelpImage7.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_CollectCrystalsIllustration;
		
		
		HelpImage8 = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HelpImage8);
		HelpImage8.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_HavingTroubleIllustration;
		
		
		HowToPlay = new Sprite(lGUIMaterial);
		SpriteCollection.PushBack(lAtlasIndex, HowToPlay);
		HowToPlay.TexturePosition = GUIAtlas.HelpAtlas_TEXT_HowToPlay;
		
		
		// Close adds the time elapsed since this stamp to TimeLevelPaused, so time on the help
		// screen is counted as paused.
		csGameManager.TimePauseStarted = Time.time;

		// Volume drops to 0.4 while the help is open, unless muted; Close puts it back to 1.
		if (!csGameManager.IsMuted)
		{
			AudioListener.volume = 0.4f;
		}

		TimeStarted = Time.time;
		
		// Layout and page visibility are set right away, before the first frame shows.
		HelpScreen.Redraw(Screen.width, Screen.height);

		return lAtlasIndex;
	}
				
	
	
	
	/// <summary>
	/// Every size is texture pixels times AspectMod, and most positions are centred on the screen.
	/// Example: a 1024x768 screen with both mods at 1 gives centre (512, 384) and body offset 15. A
	/// text 40 high then gets top y = 384 + 15 - 20 + 150 = 529.
	/// </summary>
	public static void Redraw(int lScreenWidth, int lScreenHeight)
	{
		float lScreenWidthF = (float)lScreenWidth;
		float lScreenHeightF = (float)lScreenHeight;
		float lCenterX = lScreenWidthF * 0.5f;
		float lCenterY = lScreenHeightF * 0.5f;
		
		float lXMod = GUIAtlas.AspectMod.x;
		float lYMod = GUIAtlas.AspectMod.y;
		
		Background.ScreenPosition = new Rect(0f, 0f, lScreenWidthF, lScreenHeightF);		
		// All four frame pieces start off screen: the top pieces at negative y, with the stretch
		// strip 96 high sitting right above BGTop, and the bottom pieces at or beyond the screen
		// height. The tween targets in HandleIntroAnimations use the same frame heights and the 96
		// and 24 constants, so change them together.
		BGTopStretch.ScreenPosition = new Rect(0, (96f + GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height) * -lYMod , lScreenWidthF, 96f * lYMod);
		BGBottomStretch.ScreenPosition = new Rect(0, lScreenHeightF + (GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height * lYMod) , lScreenWidthF, 24f * lYMod);
		BGTop.ScreenPosition = new Rect(0, (GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height) * -lYMod , lScreenWidthF, GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height * lYMod);
		BGBottom.ScreenPosition = new Rect(0, lScreenHeightF , lScreenWidthF, GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height * lYMod);
		
		float lBodyOffset = 15 * lYMod;
		// Panel is 631 by 385 scaled, centred horizontally and 45 scaled units below the screen
		// centre (15 body offset plus 30).
		MainPanel.SetSize(new Vector2(631f * lXMod, 385f * lYMod));
		MainPanel.SetPosition(new Vector2(lCenterX, lCenterY + lBodyOffset + 30 * lYMod));

		// Texts are centred horizontally, with their vertical centre 150 scaled units below the
		// body centre.
		HelpText1.ScreenPosition = new Rect(lCenterX - HelpText1.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpText1.TexturePosition.height * lYMod * 0.5f + 150 * lYMod, HelpText1.TexturePosition.width * lXMod, HelpText1.TexturePosition.height * lYMod);
		HelpText2.ScreenPosition = new Rect(lCenterX - HelpText2.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpText2.TexturePosition.height * lYMod * 0.5f + 150 * lYMod, HelpText2.TexturePosition.width * lXMod, HelpText2.TexturePosition.height * lYMod);
		HelpText3.ScreenPosition = new Rect(lCenterX - HelpText3.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpText3.TexturePosition.height * lYMod * 0.5f + 150 * lYMod, HelpText3.TexturePosition.width * lXMod, HelpText3.TexturePosition.height * lYMod);
		HelpText4.ScreenPosition = new Rect(lCenterX - HelpText4.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpText4.TexturePosition.height * lYMod * 0.5f + 150 * lYMod, HelpText4.TexturePosition.width * lXMod, HelpText4.TexturePosition.height * lYMod);
		HelpText5.ScreenPosition = new Rect(lCenterX - HelpText5.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpText5.TexturePosition.height * lYMod * 0.5f + 150 * lYMod, HelpText5.TexturePosition.width * lXMod, HelpText5.TexturePosition.height * lYMod);
		HelpText6.ScreenPosition = new Rect(lCenterX - HelpText6.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpText6.TexturePosition.height * lYMod * 0.5f + 150 * lYMod, HelpText6.TexturePosition.width * lXMod, HelpText6.TexturePosition.height * lYMod);
		// HelpText7 uses a different form: it subtracts (height/2 - 160) scaled, which places its
		// centre 160 units down, 10 lower than the other texts.
		HelpText7.ScreenPosition = new Rect(lCenterX - HelpText7.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - (HelpText7.TexturePosition.height * 0.5f - 160) * lYMod, HelpText7.TexturePosition.width * lXMod, HelpText7.TexturePosition.height * lYMod);
		HelpText8.ScreenPosition = new Rect(lCenterX - HelpText8.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpText8.TexturePosition.height * lYMod * 0.5f + 150 * lYMod, HelpText8.TexturePosition.width * lXMod, HelpText8.TexturePosition.height * lYMod);


		// Images are centred on the body centre, above the text that goes with them.
		HelpImage1.ScreenPosition = new Rect(lCenterX - HelpImage1.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpImage1.TexturePosition.height * lYMod * 0.5f, HelpImage1.TexturePosition.width * lXMod, HelpImage1.TexturePosition.height * lYMod);
		HelpImage2.ScreenPosition = new Rect(lCenterX - HelpImage2.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpImage2.TexturePosition.height * lYMod * 0.5f, HelpImage2.TexturePosition.width * lXMod, HelpImage2.TexturePosition.height * lYMod);
		HelpImage3.ScreenPosition = new Rect(lCenterX - HelpImage3.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpImage3.TexturePosition.height * lYMod * 0.5f, HelpImage3.TexturePosition.width * lXMod, HelpImage3.TexturePosition.height * lYMod);
		// HelpImage4 is shifted 6 scaled units left of centre.
		HelpImage4.ScreenPosition = new Rect(lCenterX - (HelpImage4.TexturePosition.width * 0.5f + 6) * lXMod, lCenterY + lBodyOffset - HelpImage4.TexturePosition.height * lYMod * 0.5f, HelpImage4.TexturePosition.width * lXMod, HelpImage4.TexturePosition.height * lYMod);
		HelpImage5.ScreenPosition = new Rect(lCenterX - HelpImage5.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpImage5.TexturePosition.height * lYMod * 0.5f, HelpImage5.TexturePosition.width * lXMod, HelpImage5.TexturePosition.height * lYMod);
		HelpImage6.ScreenPosition = new Rect(lCenterX - HelpImage6.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpImage6.TexturePosition.height * lYMod * 0.5f, HelpImage6.TexturePosition.width * lXMod, HelpImage6.TexturePosition.height * lYMod);
		// HelpImage7 is raised 5 scaled units above centre.
		HelpImage7.ScreenPosition = new Rect(lCenterX - HelpImage7.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - (HelpImage7.TexturePosition.height * 0.5f + 5) * lYMod, HelpImage7.TexturePosition.width * lXMod, HelpImage7.TexturePosition.height * lYMod);
		HelpImage8.ScreenPosition = new Rect(lCenterX - HelpImage8.TexturePosition.width * lXMod * 0.5f, lCenterY + lBodyOffset - HelpImage8.TexturePosition.height * 0.5f * lYMod, HelpImage8.TexturePosition.width * lXMod, HelpImage8.TexturePosition.height * lYMod);
	
		// Title is centred horizontally at a fixed 58 scaled units from the top, not from the
		// screen centre.
		HowToPlay.ScreenPosition = new Rect(lCenterX - HowToPlay.TexturePosition.width * lXMod * 0.5f, 58 * lYMod, HowToPlay.TexturePosition.width * lXMod, HowToPlay.TexturePosition.height * lYMod);
		
		// Runs after layout so a redraw does not leave hidden pages visible.
		UpdateScreens();
	}	
	
	/// <summary>
	/// Hides all sixteen page sprites, then sets alpha 1 only on the pair for CurrentHelpPage; an
	/// out-of-range page leaves nothing shown.
	/// </summary>
	public static void UpdateScreens()
	{
		DisableAll();
		
		switch (CurrentHelpPage)
		{
		case 1:
		  	HelpText1.Alpha = 1f;
			HelpImage1.Alpha = 1f;
			break;
			
		case 2:
		  	HelpText2.Alpha = 1f;
			HelpImage2.Alpha = 1f;
			break;
			
		case 3:
		  	HelpText3.Alpha = 1f;
			HelpImage3.Alpha = 1f;
			break;
			
		case 4:
		  	HelpText4.Alpha = 1f;
			HelpImage4.Alpha = 1f;
			break;
			
		case 5:
		  	HelpText5.Alpha = 1f;
			HelpImage5.Alpha = 1f;
			break;
			
		case 6:
		  	HelpText6.Alpha = 1f;
			HelpImage6.Alpha = 1f;
			break;
			
		case 7:
		  	HelpText7.Alpha = 1f;
			HelpImage7.Alpha = 1f;
			break;
			
		case 8:
		  	HelpText8.Alpha = 1f;
			HelpImage8.Alpha = 1f;
			break;
			
		default:
			break;
		}

	}
	
	

	/// <summary>
	/// Only page texts and images are hidden; background, frame, panel and title keep their alpha.
	/// </summary>
	public static void DisableAll()
	{
	  	HelpText1.Alpha = 0;
		HelpText2.Alpha = 0;
		HelpText3.Alpha = 0;
		HelpText4.Alpha = 0;
		HelpText5.Alpha = 0;
		HelpText6.Alpha = 0;
		HelpText7.Alpha = 0;
		HelpText8.Alpha = 0;
	  	
		HelpImage1.Alpha = 0;
		HelpImage2.Alpha = 0;
		HelpImage3.Alpha = 0;
		HelpImage4.Alpha = 0;
		HelpImage5.Alpha = 0;
		HelpImage6.Alpha = 0;
		HelpImage7.Alpha = 0;
		HelpImage8.Alpha = 0;
	}
	
	/// <summary>
	/// Both durations use Time.time, so they follow scaled game time. The pause total depends on
	/// TimePauseStarted from Setup still holding its value.
	/// </summary>
	public static void Close()
	{
		csGameManager.TimeLevelPaused += Time.time - csGameManager.TimePauseStarted;
		
		csGameManager.TrackEvent("Time Logged In About Screen", Time.time - TimeStarted, true);
		
		if (!csGameManager.IsMuted)
		{
		 	AudioListener.volume = 1f;
		}
	}
    /// <summary>
    /// Resets the intro timer and starts the per-frame loop that handles input and the intro.
    /// </summary>
    private void Awake()
    {
        startTime = 0;
        StartCoroutine(CoroutineUpdate());
    }

    /// <summary>
    /// Loops until the component's coroutines stop, running input and then the intro check after
    /// each frame is rendered.
    /// </summary>
    IEnumerator CoroutineUpdate()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();

            DoUpdate();
			HandleIntroAnimations();
        }
    }

    void DoUpdate()
	{
		// Escape leaves for the pause menu and skips click handling; the button state is not saved
		// that frame.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			csGameManager.DisplayMenu("PauseMenu");
			return;
		}
		
		// The menu key only consumes the frame: no click is processed and the button history is
		// left as it was.
		if (Input.GetKeyDown(KeyCode.Menu))
		{
			return;
		}
		
		// Current state is sampled before DoClick and copied into the last-frame field after it,
		// so DoClick sees both frames.
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		
		DoClick();
		
		mouseDownLastFrame = mouseDownThisFrame;
	}
	
	public void DoClick()
	{
		float lMouseX = Input.mousePosition.x;
		// Unity reports mouse y from the bottom, so it is flipped to match the top-left origin
		// used by ScreenPosition.
		float lMouseY = Screen.height - Input.mousePosition.y;		
		
		// A press edge is button up last frame and down this frame.
		if (!mouseDownLastFrame && mouseDownThisFrame)
			mouseDown = new Vector2(lMouseX, lMouseY);
		
		// A release edge advances the page no matter where the pointer is, since there is no hit
		// test against any sprite.
		if (mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(lMouseX, lMouseY);
			
			{
				CurrentHelpPage++;
				
				// Example: a release on page 8 makes it 9, so the page resets to 1 for the next
				// opening and the screen hands over to HUD or PauseMenu.
				if (CurrentHelpPage > 8)
				{
			  		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
					
					CurrentHelpPage = 1;
				  	
				  	if (HelpScreen.IsFirstPlay)
					{
						HelpScreen.IsFirstPlay = false;
						csGameManager.DisplayMenu("HUD");
					}
					else
					{
		  				csGameManager.DisplayMenu("PauseMenu");
					}
				}
				else
				{
					// Pages 2 to 8 simply switch visible pairs, with no sound.
					UpdateScreens();
				}
			}
		}
	}
	
	/// <summary>
	/// Waits 0.1 seconds of real time from the first call, then starts four 0.2-second ease-out
	/// position tweens that bring the frame pieces in from off screen. Real time is used, so the
	/// timing holds while game time is slowed.
	/// </summary>
	public void HandleIntroAnimations()
	{
		// Zero marks the timer as unset, so the first pass records the start here.
		if (startTime == 0)
			startTime = Time.realtimeSinceStartup;
		
		float lElapsedTime = Time.realtimeSinceStartup - startTime;		

		if (lElapsedTime > 0.1f)
		{
			if (!introAnimationStarted)
			{
				introAnimationStarted = true;
				
				SelrolinGUIInterpolation.InterpolateGUI(BGTopStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
				                                   new Vector3(0,0,0), new Vector3(0, 123 * GUIAtlas.AspectMod.y,0), 0.20f);
				
				SelrolinGUIInterpolation.InterpolateGUI(BGBottomStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
				                                   new Vector3(0,0,0), new Vector3(0, -54 * GUIAtlas.AspectMod.y,0), 0.20f);
				
				SelrolinGUIInterpolation.InterpolateGUI(BGTop, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
				                                   new Vector3(0,0,0), new Vector3(0, (GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height + 96) * GUIAtlas.AspectMod.y,0), 0.20f);
				
				SelrolinGUIInterpolation.InterpolateGUI(BGBottom, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
				                                   new Vector3(0,0,0), new Vector3(0, (GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height + 24) * -GUIAtlas.AspectMod.y ,0), 0.20f);
				
			}
		}
	}
}
