/*
 * Builds and drives the on-screen HUD for the prologue levels: a level intro card, a pause button,
 * an on-screen joystick, and sliding tutorial tooltips, all drawn as sprites on one
 * SpriteCollection layer. Setup must run first, because it loads the language-specific atlases,
 * creates every shared static sprite and panel, and then calls Redraw, which lays out the intro
 * card once and positions the pause button and joystick. A component instance then polls mouse
 * button 0 once per frame through a coroutine and turns presses and releases into game-manager
 * state: intro dismissal, pause, swipe detection, joystick focus and deflection. Almost all state
 * is static and shared with csGameManager, which the input code reads and writes every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Most members are static and are used without an instance, but only an instance's Awake starts
/// the per-frame input loop, so input handling stops if no PrologueHUD component is active.
/// </summary>
public class PrologueHUD : MonoBehaviour {
	
	//GUI
	//--Sprites
	static public Sprite Fader;
	/// <summary>
	/// Pause button sprite; DoClick also uses its screen rectangle as a dead zone where presses
	/// neither move the joystick focus nor count as steering input.
	/// </summary>
	static public Sprite Pause;
	/// <summary>
	/// Joystick base ring, drawn centred on csGameManager.DFocus or hidden by collapsing its screen
	/// rectangle to zero size.
	/// </summary>
	static public Sprite Joystick;
	static public Sprite JoystickToggle;
	//----Intro
	static public Sprite PanelCoverBL;
	/// <summary>
	/// The bottom-centre cover piece, stretched to 424 scaled units in Redraw to join the left and
	/// right corner pieces.
	/// </summary>
	static public Sprite PanelCoverBC;
	static public Sprite PanelCoverBR;
	static public Sprite PanelCoverBD;
	static public Sprite PanelCoverLD;
	static public Sprite TapToContinue;
	static public Sprite IntroImage;
	//----Tooltip
	static public GUIPanel MainPanel, TooltipPanel;
	/// <summary>
	/// Reused by every tooltip; only its texture and screen rectangle change, it is never removed
	/// from the layer.
	/// </summary>
	static public Sprite TooltipMessage;
	static public Sprite IntroText, IntroTitle;
	/// <summary>
	/// Extra sprites created by the current tooltip's setup method; ActivateTooltip removes them
	/// from the layer and clears the list before the next tooltip is built.
	/// </summary>
	static public List<Sprite> TooltipImages;
	//--Settings
	static public bool HideHudElements = false, DFocused = false, LastActive = false, TooltipActive = false, TooltipExists = false;
	/// <summary>
	/// Horizontal distance in base units that tooltips slide in and out; multiplied by AspectMod.x
	/// before use.
	/// </summary>
	static public float TooltipOffset = 600f;
	//----Intro
	static public bool IsIntro = false;
	/// <summary>
	/// Starts true and Setup does not reset it; Redraw clears it the first time it lays out the
	/// intro, so later Redraw calls only reposition the pause button and joystick.
	/// </summary>
	static public bool NeedsIntro = true;
	/// <summary>
	/// Set by IntroReadyTimer; while false DoUpdate skips all input handling, so a press during the
	/// first 1.5 seconds is neither seen nor remembered.
	/// </summary>
	static public bool IntroReady = false;
	//----Layers
	static public int HUDLayer = 1;
	//--Variables
	//----Control
	protected Vector2 LastTouchPosition = new Vector2();
	/// <summary>
	/// Base radius for clamping the joystick knob, scaled per axis by AspectMod in
	/// UpdateJoystickToggle.
	/// </summary>
	static public float JoystickRadius = 80f;
	/// <summary>
	/// Hold time in seconds that separates a swipe from a held steering touch: movement before it
	/// can set ContinueMoving, holding past it clears ContinueMoving.
	/// </summary>
	protected float SwipeTime = 0.5f;
	//----Input
	protected Vector2 mouseDown, mouseUp;
	/// <summary>
	/// Edge detection pair: a press is this-frame true with last-frame false, a release is the
	/// reverse; DoUpdate shifts this into last after DoClick runs.
	/// </summary>
	protected bool mouseDownLastFrame = false, mouseDownThisFrame = false;
	/// <summary>
	/// Seconds the current press has been held outside the pause button with one touch; zeroed on
	/// each new press.
	/// </summary>
	protected float DTimer = 0f;
	//----Adjusted
	static public float AdjustedJoystickRadius;
	/// <summary>
	/// Threshold in squared pixels for joystick deflection; DoClick clamps the squared touch
	/// distance to it and divides by it to get DMagnitude in the range 0 to 1.
	/// </summary>
	static public float AdjAspectDiv;
	//--Materials/Atlases
	static private Material HUDAtlas;
	/// <summary>
	/// Holds the tap prompt, intro illustrations, intro title and intro text; the first prologue
	/// atlas is kept only in Setup's local tAtlas and used for TooltipMessage.
	/// </summary>
	static private Material Prologue2Atlas;
	//--Functions
	//----Setup
	static public int Setup()
	{
		// A fresh layer is created on every Setup call; the tooltip methods later push their
		// sprites onto this same layer through HUDLayer.
		int hLayer = SpriteCollection.AddLayer();
		HUDLayer = hLayer;
		// Atlas paths embed csGameManager.CurrentLanguage twice, as folder and as file suffix, so
		// each language needs its own set of materials.
		HUDAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage 
										+ "/mHUDAtlas_" + csGameManager.CurrentLanguage) as Material;
		Material tAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage 
										+ "/mPrologueAtlas_" + csGameManager.CurrentLanguage) as Material;
		Prologue2Atlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage 
										+ "/mPrologue2Atlas_" + csGameManager.CurrentLanguage) as Material;
		//----None-independent
		Pause = new Sprite(HUDAtlas); //Pause
		SpriteCollection.PushBack(hLayer, Pause);
		Pause.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_PauseButton);
		Joystick = new Sprite(HUDAtlas); //Joystick
		SpriteCollection.PushBack(hLayer, Joystick);
		Joystick.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LargeDPadCircle);
		JoystickToggle = new Sprite(HUDAtlas); //Joystick Toggle
		SpriteCollection.PushBack(hLayer, JoystickToggle);
		JoystickToggle.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SmallDPadCircle);
		
		//----Tooltip/Panels
		//--GUIPanels
		TooltipPanel = new GUIPanel(hLayer, HUDAtlas, GUIAtlas.HUDAtlas_9SLICE_DarkWhiteStroked);
		TooltipMessage = new Sprite(tAtlas); //Tooltip Message
		SpriteCollection.PushBack(hLayer, TooltipMessage);
		// Starts empty; ActivateTooltip relies on this list existing before it iterates it.
		TooltipImages = new List<Sprite>();
		//--Intro Logic
		Fader = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(hLayer, Fader);
		Fader.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_BlackSpace);
		MainPanel = new GUIPanel(hLayer, HUDAtlas, GUIAtlas.HUDAtlas_9SLICE_Standard);
		// 550 by 290 base units scaled per axis; for AspectMod (1.5, 1.2) the panel is 825 by 348.
		MainPanel.SetSize(new Vector2(550f * GUIAtlas.AspectMod.x, 290f * GUIAtlas.AspectMod.y));
		// All intro pieces start fully transparent and are faded in by Redraw's interpolations, so
		// nothing shows before the first Redraw.
		MainPanel.SetAlpha(0f);
		PanelCoverBL = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(hLayer, PanelCoverBL);
		PanelCoverBL.TexturePosition = (Rect) GUIAtlas.HUDAtlas_9SLICE_Dark["BL"];
		PanelCoverBL.Alpha = 0f;
		PanelCoverBC = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(hLayer, PanelCoverBC);
		PanelCoverBC.TexturePosition = (Rect) GUIAtlas.HUDAtlas_9SLICE_Dark["BC"];
		PanelCoverBC.Alpha = 0f;
		PanelCoverBR = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(hLayer, PanelCoverBR);
		PanelCoverBR.TexturePosition = (Rect) GUIAtlas.HUDAtlas_9SLICE_Dark["BR"];
		PanelCoverBR.Alpha = 0f;
		PanelCoverBD = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(hLayer, PanelCoverBD);
		// The two dark centre-slice pieces share one texture region and differ only in the screen
		// rectangles Redraw gives them.
		PanelCoverBD.TexturePosition = (Rect) GUIAtlas.HUDAtlas_9SLICE_Dark["CC"];
		PanelCoverBD.Alpha = 0f;
		PanelCoverLD = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(hLayer, PanelCoverLD);
		PanelCoverLD.TexturePosition = (Rect) GUIAtlas.HUDAtlas_9SLICE_Dark["CC"];
		PanelCoverLD.Alpha = 0f;
		TapToContinue = new Sprite(Prologue2Atlas);
		SpriteCollection.PushBack(hLayer, TapToContinue);
		TapToContinue.TexturePosition = GUIAtlas.Prologue2Atlas_TEXT_TapToContinue;
		TapToContinue.Alpha = 0f;
		//---Text and Images
		IntroImage = new Sprite(Prologue2Atlas);
		SpriteCollection.PushBack(hLayer, IntroImage); 
		// Levels 2 and 3 have their own illustration; any other level value, including 1, falls to
		// the default image.
		switch(csGameManager.CurrentPrologueLevel) {
			case 2: 
				IntroImage.TexturePosition = GUIAtlas.Prologue2Atlas_GRAPHIC_FlashIllustration;
				break;
			case 3:
				IntroImage.TexturePosition = GUIAtlas.Prologue2Atlas_GRAPHIC_RampageIllustration;
				break;
			default:
				IntroImage.TexturePosition = GUIAtlas.Prologue2Atlas_GRAPHIC_ThumbsUpRunningIllustration;
				break;
		}
		IntroImage.Alpha = 0f;
		// Intro text and title textures are chosen per level in Redraw, not here.
		IntroText = new Sprite(Prologue2Atlas);
		SpriteCollection.PushBack(hLayer, IntroText);
		
		IntroTitle = new Sprite(Prologue2Atlas);
		SpriteCollection.PushBack(hLayer, IntroTitle);
		
		//--Reset Variables
		DFocused = false;
		LastActive = false;
		HideHudElements = false;
		//--Adjusted
		AdjustedJoystickRadius = Mathf.Pow(JoystickRadius * ((GUIAtlas.AspectMod.x + GUIAtlas.AspectMod.y) * 0.5f), 2);
		// Scales the base deflection threshold 4500 by the ratio of the current screen width to
		// the base resolution width, so wider screens need a larger squared deflection for full
		// magnitude.
		AdjAspectDiv = 4500 * (Screen.width / csGameManager.BaseResolution.x);
		// Redraw needs every sprite above to exist, so this call must stay at the end of Setup.
		Redraw(Screen.width, Screen.height);
		return hLayer;
	}
	
	//----Redraw
	static public void Redraw(int screenWidth, int screenHeight)
	{
		// Hiding only zeroes the alpha of the three gameplay controls; their positions and the
		// intro sprites are left untouched.
		if(HideHudElements)
		{
			Pause.Alpha = 0f;
			Joystick.Alpha = 0f;
			JoystickToggle.Alpha = 0f;
		}
		else
		{
			// Per-axis scale from base layout units to screen pixels; every offset and size below
			// is multiplied by it.
			float h_adjDWidth = GUIAtlas.AspectMod.x;
			float h_adjDHeight = GUIAtlas.AspectMod.y;
			//--Intro Logic
			if(NeedsIntro)
			{
				//--Needs to be set, as it isn't instantiated yet
				float i_ScreenCenterX = screenWidth;
				// Despite their names these hold the full screen size; the halves computed next
				// are the real centre.
				float i_ScreenCenterY = screenHeight;
				float cCenterX = i_ScreenCenterX * 0.5f;
				float cCenterY = i_ScreenCenterY * 0.5f;
				
				// Cleared before any layout so the intro block runs only once, even if later code
				// in this branch calls back into Redraw.
				NeedsIntro = false;
				// Panel sits 10 scaled units above the screen centre; GUI rectangles here grow
				// downward, as DoClick's y flip shows.
				MainPanel.SetPosition(new Vector2(cCenterX, cCenterY - 10f * h_adjDHeight));
				// Right corner starts 212 units right of centre, 66 units below it, at its own
				// texture size.
				PanelCoverBR.ScreenPosition = new Rect(cCenterX + 212 * h_adjDWidth, cCenterY + 66 * h_adjDHeight,
					PanelCoverBR.TexturePosition.width * h_adjDWidth, PanelCoverBR.TexturePosition.height * h_adjDHeight);
				// Mirror of the right corner: its right edge lands exactly 212 units left of
				// centre, so BL, BC and BR form one strip 424 units plus two corner widths wide.
				PanelCoverBL.ScreenPosition = new Rect(cCenterX - (212 + PanelCoverBL.TexturePosition.width) * h_adjDWidth, cCenterY + 66 * h_adjDHeight,
					PanelCoverBL.TexturePosition.width * h_adjDWidth, PanelCoverBL.TexturePosition.height * h_adjDHeight);
				
				PanelCoverBC.ScreenPosition = new Rect(cCenterX - 212 * h_adjDWidth, cCenterY + 66 * h_adjDHeight,
					424 * h_adjDWidth, PanelCoverBL.TexturePosition.height * h_adjDHeight);
				// Dark block spanning the same total width as the corner strip, from 68 units
				// above centre with height 134, ending 66 units below centre where the corner row
				// begins.
				PanelCoverBD.ScreenPosition = new Rect(cCenterX - (212 + PanelCoverBL.TexturePosition.width) * h_adjDWidth, cCenterY - 68 * h_adjDHeight,
					(424 + PanelCoverBL.TexturePosition.width * 2) * h_adjDWidth, 134 * h_adjDHeight);
				// A 5-unit-tall strip 80 units above centre, with the same width as the dark
				// block.
				PanelCoverLD.ScreenPosition = new Rect(cCenterX - (212 + PanelCoverBL.TexturePosition.width) * h_adjDWidth, cCenterY - 80 * h_adjDHeight,
					(424 + PanelCoverBL.TexturePosition.width * 2) * h_adjDWidth, 5 * h_adjDHeight);
				
				// Anchored to the bottom of the screen, 60 scaled units up from the lower edge,
				// and centred horizontally.
				TapToContinue.ScreenPosition = new Rect(cCenterX - TapToContinue.TexturePosition.width * 0.5f * h_adjDWidth, i_ScreenCenterY - 60 * h_adjDHeight,
					TapToContinue.TexturePosition.width * h_adjDWidth, TapToContinue.TexturePosition.height * h_adjDHeight);
				// Image is centred horizontally and placed 20 scaled units lower than exact
				// vertical centring.
				IntroImage.ScreenPosition = new Rect(cCenterX - IntroImage.TexturePosition.width * 0.5f * h_adjDWidth, cCenterY - (IntroImage.TexturePosition.height * 0.5f - 20f) * h_adjDHeight,
					IntroImage.TexturePosition.width * h_adjDWidth, IntroImage.TexturePosition.height * h_adjDHeight);
				
				// Same level mapping as the illustration in Setup: 2 and 3 get their own title and
				// text, anything else gets the level-one pair.
				switch(csGameManager.CurrentPrologueLevel) {
					case 2: 
						IntroText.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_SpeedBoost);
						IntroTitle.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_Test2);
						break;
					case 3:
						IntroText.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_Combat);
						IntroTitle.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_Test3);
						break;
					default:
						IntroText.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_Navigation);
						IntroTitle.TexturePosition = new Rect(GUIAtlas.Prologue2Atlas_TEXT_Test1);
						break;
				}
				
				// Alpha must be zeroed before starting the fade so the interpolation begins from
				// an invisible sprite.
				IntroText.Alpha = 0f;
				// Text is centred horizontally, 140 scaled units below the screen centre; the
				// title below sits 124 units above it.
				IntroText.ScreenPosition = new Rect(cCenterX - IntroText.TexturePosition.width * 0.5f * h_adjDWidth, cCenterY + 140 * h_adjDHeight,
					IntroText.TexturePosition.width * h_adjDWidth, IntroText.TexturePosition.height * h_adjDHeight);
				
				SelrolinGUIInterpolation.InterpolateGUI(IntroText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,
						new Vector3(0, 0, 0), new Vector3(1, 0, 0),
						0.3f);
				
				IntroTitle.Alpha = 0f;
				IntroTitle.ScreenPosition = new Rect(cCenterX - IntroTitle.TexturePosition.width * 0.5f * h_adjDWidth, cCenterY - 124 * h_adjDHeight,
						IntroTitle.TexturePosition.width * h_adjDWidth, IntroTitle.TexturePosition.height * h_adjDHeight);
				
				SelrolinGUIInterpolation.InterpolateGUI(IntroTitle, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,
						new Vector3(0, 0, 0), new Vector3(1, 0, 0),
						0.3f);
				
				// Marks the intro phase; DoUpdate then holds the fader at 0.9 and DoClick treats
				// the next press as dismissal instead of input.
				IsIntro = true;
				
				//--Animate Panels sliding into View
				MainPanel.AnimateAlpha(0.6f, 0.3f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
				SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBL, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,
						new Vector3(0, 0, 0), new Vector3(1, 0, 0),
						0.3f);
				SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBC, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,
						new Vector3(0, 0, 0), new Vector3(1, 0, 0),
						0.3f);
				SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBR, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,
						new Vector3(0, 0, 0), new Vector3(1, 0, 0),
						0.3f);
				SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,
						new Vector3(0, 0, 0), new Vector3(1, 0, 0),
						0.3f);
				SelrolinGUIInterpolation.InterpolateGUI(PanelCoverLD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,
						new Vector3(0, 0, 0), new Vector3(1, 0, 0),
						0.3f);
				SelrolinGUIInterpolation.InterpolateGUI(IntroImage, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,
						new Vector3(0, 0, 0), new Vector3(1, 0, 0),
						0.3f);
				// The tap prompt fades in over 0.8, longer than the 0.3 used for the rest of the
				// card.
				SelrolinGUIInterpolation.InterpolateGUI(TapToContinue, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,
						new Vector3(0, 0, 0), new Vector3(1, 0, 0),
						0.8f);
				
				//--Stop Gameplay
				csGameManager.ModalScreenIsActive = true;
			}
			
			// The fader always covers the full screen passed in, so a resize needs another Redraw
			// call.
			Fader.ScreenPosition = new Rect(0f, 0f, screenWidth, screenHeight);
			// Pause button is pinned 10 pixels from the top-left corner at its scaled texture
			// size.
			Pause.ScreenPosition = new Rect(10f, 10f, Pause.TexturePosition.width * h_adjDWidth, Pause.TexturePosition.height * h_adjDHeight);
			Pause.Alpha = 1f;
			// Joystick and knob positions depend on DFocused and the control scheme, so they are
			// refreshed on every Redraw.
			UpdateJoystick();
			UpdateJoystickToggle();
		}
	}
	
	//----UpdateJoystick
	static public void UpdateJoystick()
	{
		// When the HUD is hidden the joystick keeps whatever rectangle it last had; only its alpha
		// was zeroed.
		if(!HideHudElements)
		{
			// In the two touch-anchored schemes the ring exists only while a press is in progress,
			// centred on the press point stored in DFocus.
			if(csGameManager.ControlScheme == csGameManager.ControlSchemes.JoystickFixed || csGameManager.ControlScheme == csGameManager.ControlSchemes.InitialTap) {
				if(DFocused == true)
				{
					Joystick.ScreenPosition = new Rect(csGameManager.DFocus.x - Joystick.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x,
														  csGameManager.DFocus.y - Joystick.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y,
														  Joystick.TexturePosition.width * GUIAtlas.AspectMod.x, Joystick.TexturePosition.height * GUIAtlas.AspectMod.y);
				}
				else
				{
					// A zero-size rectangle is how both joystick sprites are hidden without
					// changing their alpha.
					Joystick.ScreenPosition = new Rect(0f, 0f, 0f, 0f);
				}
			}
			else if(csGameManager.ControlScheme == csGameManager.ControlSchemes.DPadLeft || csGameManager.ControlScheme == csGameManager.ControlSchemes.DPadRight) {
				// D-pad schemes draw the ring at DFocus regardless of DFocused, because DoClick
				// never moves DFocus for these schemes.
				Joystick.ScreenPosition = new Rect(csGameManager.DFocus.x - Joystick.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x,
														  csGameManager.DFocus.y - Joystick.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y,
														  Joystick.TexturePosition.width * GUIAtlas.AspectMod.x, Joystick.TexturePosition.height * GUIAtlas.AspectMod.y);
			}
			else {
				Joystick.ScreenPosition = new Rect(0f, 0f, 0f, 0f);
			}
		}
	}
	
	//----UpdateJoystickToggle
	static public void UpdateJoystickToggle()
	{
		// Like UpdateJoystick, does nothing while the HUD is hidden.
		if(!HideHudElements)
		{
			if(csGameManager.ControlScheme == csGameManager.ControlSchemes.JoystickFixed) {
				if(DFocused == true)
				{
					// Squared distance, compared against the squared radius computed in Setup.
					float dist = (csGameManager.DFocus - csGameManager.DTouch).sqrMagnitude;
					// Outside the radius the knob is clamped onto the ring's edge along the line
					// toward the touch.
					if(dist > AdjustedJoystickRadius)
					{
						// Unit vector from the touch back to the focus; subtracting it from the
						// focus moves the knob toward the touch. Example: focus (100,100), touch
						// (300,100), radius 80 at scale 1 gives vDir (-1,0) and a knob centre of
						// (180,100).
						Vector2 vDir = new Vector2(csGameManager.DFocus.x - csGameManager.DTouch.x, csGameManager.DFocus.y - csGameManager.DTouch.y).normalized;
						float hPositionX = csGameManager.DFocus.x - vDir.x * JoystickRadius * GUIAtlas.AspectMod.x;
						float hPositionY = csGameManager.DFocus.y - vDir.y * JoystickRadius * GUIAtlas.AspectMod.y;
						JoystickToggle.ScreenPosition = new Rect(hPositionX - JoystickToggle.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x,
															  hPositionY - JoystickToggle.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y,
															  JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y);
					}
					else
					{
						// Inside the radius the knob is centred directly on the touch point.
						JoystickToggle.ScreenPosition = new Rect(csGameManager.DTouch.x - JoystickToggle.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x,
															  csGameManager.DTouch.y - JoystickToggle.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y,
															  JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y);
					}
				}
				else
				{
					JoystickToggle.ScreenPosition = new Rect(0f, 0f, 0f, 0f);
				}
			}
			else if(csGameManager.ControlScheme == csGameManager.ControlSchemes.InitialTap) {
				// InitialTap has no clamp: the knob follows the touch at any distance from the
				// ring.
				if(DFocused == true)
				{
					JoystickToggle.ScreenPosition = new Rect(csGameManager.DTouch.x - JoystickToggle.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x,
														  csGameManager.DTouch.y - JoystickToggle.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y,
														  JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y);
				}
				else
				{
					JoystickToggle.ScreenPosition = new Rect(0f, 0f, 0f, 0f);
				}
			}
			else {
				// D-pad and any other schemes never show the knob.
				JoystickToggle.ScreenPosition = new Rect(0f, 0f, 0f, 0f);
			}
		}
	}
	
	//--Tooltips
	//----Activate
	static public void ActivateTooltip(int id)
	{
		// Removing the previous tooltip's extra sprites from the layer before rebuilding avoids
		// stacking a second set on screen; the panel and message sprite are reused instead.
		if(TooltipExists)
		{
			foreach(Sprite it in TooltipImages)
			{
				SpriteCollection.Remove(HUDLayer, it);
			}
			TooltipImages.Clear();
			// Zero-size texture region so the old message does not show if the new id builds
			// nothing.
			TooltipMessage.TexturePosition = new Rect(0f, 0f, 0f, 0f);
			TooltipExists = false;
		}
		// Ids outside 1 to 9 build nothing, yet the code below still marks a tooltip active and
		// slides the panel.
		switch(id)
		{
			case 1: SetupTooltip1(); break;
			case 2: SetupTooltip2(); break;
			case 3: SetupTooltip3(); break;
			case 4: SetupTooltip4(); break;
			case 5: SetupTooltip5(); break;
			case 6: SetupTooltip6(); break;
			case 7: SetupTooltip7(); break;
			case 8: SetupTooltip8(); break;
			case 9: SetupTooltip9(); break;
		}
		TooltipActive = true;
		TooltipExists = true;
		// Records when the tooltip appeared so game-manager code can measure how long it has been
		// shown.
		csGameManager.PrologueTooltipActiveTime = Time.time;
		// Each setup method places its sprites TooltipOffset times AspectMod.x to the right of
		// their resting spot; this slide uses the negative of that same amount, so the two cancel
		// and the tooltip ends in view.
		float hOffset = -TooltipOffset * GUIAtlas.AspectMod.x;
		foreach(Sprite it in TooltipImages)
		{
			SelrolinGUIInterpolation.InterpolateGUI(it, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
						new Vector3(0, 0, 0), new Vector3(hOffset, 0, 0),
						0.5f);
		}
		SelrolinGUIInterpolation.InterpolateGUI(TooltipMessage, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
					new Vector3(0, 0, 0), new Vector3(hOffset, 0, 0),
					0.5f);
		// The panel slides with the same offset, duration and easing as the sprites so they move
		// as one block.
		TooltipPanel.AnimatePosition(new Vector3(hOffset, 0, 0), 0.5f,
					SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
	}
	
	//----Disable Active
	static public bool DisableActiveTooltip()
	{
		// Returns whether a tooltip was actually dismissed, so a caller can tell a dismissal apart
		// from a press with nothing open.
		if(TooltipActive == true)
		{
			// TooltipExists stays true: the slid-out sprites remain on the layer until the next
			// ActivateTooltip removes them.
			TooltipActive = false;
			// Positive offset moves the tooltip back to the right by the distance it slid in,
			// taking it off to the side again.
			float hOffset = TooltipOffset * GUIAtlas.AspectMod.x;
			foreach(Sprite it in TooltipImages)
			{
				SelrolinGUIInterpolation.InterpolateGUI(it, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,
							new Vector3(0, 0, 0), new Vector3(hOffset, 0, 0),
							0.5f);
			}
			SelrolinGUIInterpolation.InterpolateGUI(TooltipMessage, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,
						new Vector3(0, 0, 0), new Vector3(hOffset, 0, 0),
						0.5f);
			TooltipPanel.AnimatePosition(new Vector3(hOffset, 0, 0), 0.5f,
						SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Tooltip 1: message text depends on whether the path-drawing scheme is active, with six
	/// dashes and a hand graphic drawn along a line to the right.
	/// </summary>
	static public void SetupTooltip1()
	{
		// Added to the anchor so the tooltip is built off to the right and slides in. Example at
		// 1024 pixels wide and scale 1: anchor x is 1024 - 190 + 600 = 1434 when built and 834
		// after the slide.
		float tOffset = TooltipOffset * GUIAtlas.AspectMod.x;
		// Anchor sits 190 scaled units in from the right screen edge and 120 units down; every
		// tooltip element is placed relative to it.
		float cPositionX = Screen.width - 190 * GUIAtlas.AspectMod.x + tOffset;
		float cPositionY = 120 * GUIAtlas.AspectMod.y;
		float adjDWidth = GUIAtlas.AspectMod.x;
		float adjDHeight = GUIAtlas.AspectMod.y;
		if(csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing) {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_TouchDragToDrawLine);
		}
		else {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_SwipeScreenToMove);
		}
		TooltipMessage.ScreenPosition = new Rect(cPositionX - 190 * adjDWidth, cPositionY - 25 * adjDHeight,
				TooltipMessage.TexturePosition.width * adjDWidth, TooltipMessage.TexturePosition.height * adjDHeight);
		
		//GUIPanel
		TooltipPanel.SetPosition(new Vector2(cPositionX, cPositionY));
		TooltipPanel.SetSize(new Vector2(440 * adjDWidth, 100 * adjDHeight));
		
		//Dashes
		Sprite dash1 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash1);
		dash1.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash1);
		dash1.ScreenPosition = new Rect(cPositionX - 200 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash1.TexturePosition.width * adjDWidth, dash1.TexturePosition.height * adjDHeight);
		Sprite dash2 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash2);
		dash2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash2);
		dash2.ScreenPosition = new Rect(cPositionX - 150 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash2.TexturePosition.width * adjDWidth, dash2.TexturePosition.height * adjDHeight);
		Sprite dash3 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash3);
		dash3.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash3);
		dash3.ScreenPosition = new Rect(cPositionX - 100 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash3.TexturePosition.width * adjDWidth, dash3.TexturePosition.height * adjDHeight);
		Sprite dash4 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash4);
		dash4.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash4);
		dash4.ScreenPosition = new Rect(cPositionX - 50 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash4.TexturePosition.width * adjDWidth, dash4.TexturePosition.height * adjDHeight);
		Sprite dash5 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash5);
		dash5.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash5);
		dash5.ScreenPosition = new Rect(cPositionX + 0 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash5.TexturePosition.width * adjDWidth, dash5.TexturePosition.height * adjDHeight);
		Sprite dash6 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash6);
		dash6.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash6);
		dash6.ScreenPosition = new Rect(cPositionX + 50 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash6.TexturePosition.width * adjDWidth, dash6.TexturePosition.height * adjDHeight);
		
		//Bumper Images
		Sprite topLeft = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft);
		topLeft.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
		TooltipImages.Add(topLeft);
		topLeft.ScreenPosition = new Rect(cPositionX + 95 * adjDWidth, cPositionY - (75 + 12) * adjDHeight,
				topLeft.TexturePosition.width * adjDWidth, topLeft.TexturePosition.height * adjDHeight);
		
		Sprite fist = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, fist);
		fist.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
		TooltipImages.Add(fist);
		fist.ScreenPosition = new Rect(cPositionX + 85 * adjDWidth, cPositionY - 75 * adjDHeight,
				fist.TexturePosition.width * adjDWidth, fist.TexturePosition.height * adjDHeight);
	}
	
	/// <summary>
	/// Tooltip 2: same dashes, marker and hand as tooltip 1 but with the marker and hand moved to
	/// the left end, and different messages per scheme.
	/// </summary>
	static public void SetupTooltip2()
	{
		float tOffset = TooltipOffset * GUIAtlas.AspectMod.x;
		float cPositionX = Screen.width - 190 * GUIAtlas.AspectMod.x + tOffset;
		float cPositionY = 120 * GUIAtlas.AspectMod.y;
		float adjDWidth = GUIAtlas.AspectMod.x;
		float adjDHeight = GUIAtlas.AspectMod.y;
		if(csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing) {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_LiftFingerBeginMoving);
		}
		else {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_SwipeAgainChangeDirection);
		}
		// Message starts 120 units left of the anchor here, 70 units further right than in tooltip
		// 1.
		TooltipMessage.ScreenPosition = new Rect(cPositionX - 120 * adjDWidth, cPositionY - 25 * adjDHeight,
				TooltipMessage.TexturePosition.width * adjDWidth, TooltipMessage.TexturePosition.height * adjDHeight);
		
		//GUIPanel
		TooltipPanel.SetPosition(new Vector2(cPositionX, cPositionY));
		TooltipPanel.SetSize(new Vector2(440 * adjDWidth, 100 * adjDHeight));
		
		//Dashes
		Sprite dash1 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash1);
		dash1.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash1);
		// The first dash sits at +100 rather than -200, so the row runs from -150 to +100 and
		// leaves room at the left for the hand.
		dash1.ScreenPosition = new Rect(cPositionX + 100 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash1.TexturePosition.width * adjDWidth, dash1.TexturePosition.height * adjDHeight);
		Sprite dash2 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash2);
		dash2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash2);
		dash2.ScreenPosition = new Rect(cPositionX - 150 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash2.TexturePosition.width * adjDWidth, dash2.TexturePosition.height * adjDHeight);
		Sprite dash3 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash3);
		dash3.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash3);
		dash3.ScreenPosition = new Rect(cPositionX - 100 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash3.TexturePosition.width * adjDWidth, dash3.TexturePosition.height * adjDHeight);
		Sprite dash4 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash4);
		dash4.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash4);
		dash4.ScreenPosition = new Rect(cPositionX - 50 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash4.TexturePosition.width * adjDWidth, dash4.TexturePosition.height * adjDHeight);
		Sprite dash5 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash5);
		dash5.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash5);
		dash5.ScreenPosition = new Rect(cPositionX + 0 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash5.TexturePosition.width * adjDWidth, dash5.TexturePosition.height * adjDHeight);
		Sprite dash6 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, dash6);
		dash6.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SingleDash);
		TooltipImages.Add(dash6);
		dash6.ScreenPosition = new Rect(cPositionX + 50 * adjDWidth, cPositionY - 75 * adjDHeight,
				dash6.TexturePosition.width * adjDWidth, dash6.TexturePosition.height * adjDHeight);
		
		//Bumper Images
		Sprite topLeft = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft);
		topLeft.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
		TooltipImages.Add(topLeft);
		// Marker 195 units left of the anchor and hand 10 units further left, mirroring tooltip 1.
		topLeft.ScreenPosition = new Rect(cPositionX - 195 * adjDWidth, cPositionY - (75 + 12) * adjDHeight,
				topLeft.TexturePosition.width * adjDWidth, topLeft.TexturePosition.height * adjDHeight);
		
		Sprite fist = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, fist);
		fist.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
		TooltipImages.Add(fist);
		fist.ScreenPosition = new Rect(cPositionX - (195 + 10) * adjDWidth, cPositionY - 75 * adjDHeight,
				fist.TexturePosition.width * adjDWidth, fist.TexturePosition.height * adjDHeight);
	}
	
	/// <summary>
	/// Tooltip 3: a zigzag of five angled bars with a grey stroked box, a semi-transparent marker
	/// and a hand at the left end.
	/// </summary>
	static public void SetupTooltip3()
	{
		float tOffset = TooltipOffset * GUIAtlas.AspectMod.x;
		float cPositionX = Screen.width - 190 * GUIAtlas.AspectMod.x + tOffset;
		float cPositionY = 120 * GUIAtlas.AspectMod.y;
		float adjDWidth = GUIAtlas.AspectMod.x;
		float adjDHeight = GUIAtlas.AspectMod.y;
		if(csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing) {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_DrawYourChosenPath);
		}
		else {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_TouchScreenHoldToSteer);
		}
		TooltipMessage.ScreenPosition = new Rect(cPositionX - 120 * adjDWidth, cPositionY - 25 * adjDHeight,
				TooltipMessage.TexturePosition.width * adjDWidth, TooltipMessage.TexturePosition.height * adjDHeight);
		
		//GUIPanel
		TooltipPanel.SetPosition(new Vector2(cPositionX, cPositionY));
		TooltipPanel.SetSize(new Vector2(440 * adjDWidth, 100 * adjDHeight));
		
		//Bars
		Sprite topLeft = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft);
		topLeft.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
		TooltipImages.Add(topLeft);
		topLeft.ScreenPosition = new Rect(cPositionX - 100 * adjDWidth, cPositionY - (75 + 10) * adjDHeight,
				topLeft.TexturePosition.width * adjDWidth, topLeft.TexturePosition.height * adjDHeight);
		Sprite bottomLeft = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, bottomLeft);
		bottomLeft.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledDownwardBar);
		TooltipImages.Add(bottomLeft);
		bottomLeft.ScreenPosition = new Rect(cPositionX - 50 * adjDWidth, cPositionY - (75 + 10) * adjDHeight,
				bottomLeft.TexturePosition.width * adjDWidth, bottomLeft.TexturePosition.height * adjDHeight);
		
		Sprite topRight = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topRight);
		topRight.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
		TooltipImages.Add(topRight);
		topRight.ScreenPosition = new Rect(cPositionX + 0 * adjDWidth, cPositionY - (75 + 10) * adjDHeight,
				topRight.TexturePosition.width * adjDWidth, topRight.TexturePosition.height * adjDHeight);
		Sprite bottomRight = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, bottomRight);
		bottomRight.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledDownwardBar);
		TooltipImages.Add(bottomRight);
		bottomRight.ScreenPosition = new Rect(cPositionX + 50 * adjDWidth, cPositionY - (75 + 10) * adjDHeight,
				bottomRight.TexturePosition.width * adjDWidth, bottomRight.TexturePosition.height * adjDHeight);
		Sprite topRight2 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topRight2);
		topRight2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
		TooltipImages.Add(topRight2);
		topRight2.ScreenPosition = new Rect(cPositionX + 100 * adjDWidth, cPositionY - (75 + 10) * adjDHeight,
				topRight2.TexturePosition.width * adjDWidth, topRight2.TexturePosition.height * adjDHeight);
		
		//Bumper Images
		Sprite topLeft2 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft2);
		topLeft2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GreyOpaqueStroked9Slice);
		TooltipImages.Add(topLeft2);
		topLeft2.ScreenPosition = new Rect(cPositionX - (75 + 110) * adjDWidth, cPositionY - (75 + 30) * adjDHeight,
				topLeft2.TexturePosition.width * adjDWidth, topLeft2.TexturePosition.height * adjDHeight);
	
		Sprite topLeft3 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft3);
		topLeft3.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
		TooltipImages.Add(topLeft3);
		topLeft3.ScreenPosition = new Rect(cPositionX - 195 * adjDWidth, cPositionY - (75 + 12) * adjDHeight,
				topLeft3.TexturePosition.width * adjDWidth, topLeft3.TexturePosition.height * adjDHeight);
		
		Sprite fist = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, fist);
		fist.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
		TooltipImages.Add(fist);
		fist.ScreenPosition = new Rect(cPositionX - (195 + 10) * adjDWidth, cPositionY - 75 * adjDHeight,
				fist.TexturePosition.width * adjDWidth, fist.TexturePosition.height * adjDHeight);
	}
	
	/// <summary>
	/// Tooltip 4: no line or bars, just the grey box, marker and hand at the right side, with
	/// per-scheme messages.
	/// </summary>
	static public void SetupTooltip4()
	{
		float tOffset = TooltipOffset * GUIAtlas.AspectMod.x;
		float cPositionX = Screen.width - 190 * GUIAtlas.AspectMod.x + tOffset;
		float cPositionY = 120 * GUIAtlas.AspectMod.y;
		float adjDWidth = GUIAtlas.AspectMod.x;
		float adjDHeight = GUIAtlas.AspectMod.y;
		if(csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing) {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_TapToStop);
		}
		else {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_RollTouchForPrecision);
		}
		TooltipMessage.ScreenPosition = new Rect(cPositionX - 190 * adjDWidth, cPositionY - 25 * adjDHeight,
				TooltipMessage.TexturePosition.width * adjDWidth, TooltipMessage.TexturePosition.height * adjDHeight);
		
		//GUIPanel
		TooltipPanel.SetPosition(new Vector2(cPositionX, cPositionY));
		TooltipPanel.SetSize(new Vector2(440 * adjDWidth, 100 * adjDHeight));
		
		//Bumper Images
		Sprite topLeft2 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft2);
		topLeft2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GreyOpaqueStroked9Slice);
		TooltipImages.Add(topLeft2);
		topLeft2.ScreenPosition = new Rect(cPositionX + 90 * adjDWidth, cPositionY - (75 + 30) * adjDHeight,
				topLeft2.TexturePosition.width * adjDWidth, topLeft2.TexturePosition.height * adjDHeight);
	
		Sprite topLeft = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft);
		topLeft.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
		TooltipImages.Add(topLeft);
		topLeft.ScreenPosition = new Rect(cPositionX + 95 * adjDWidth, cPositionY - (75 + 12) * adjDHeight,
				topLeft.TexturePosition.width * adjDWidth, topLeft.TexturePosition.height * adjDHeight);
		
		Sprite fist = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, fist);
		fist.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
		TooltipImages.Add(fist);
		fist.ScreenPosition = new Rect(cPositionX + 85 * adjDWidth, cPositionY - 75 * adjDHeight,
				fist.TexturePosition.width * adjDWidth, fist.TexturePosition.height * adjDHeight);
	}
	
	/// <summary>
	/// Tooltip 5: a fixed message for every control scheme and a single lightning-bolt graphic.
	/// </summary>
	static public void SetupTooltip5()
	{
		float tOffset = TooltipOffset * GUIAtlas.AspectMod.x;
		float cPositionX = Screen.width - 190 * GUIAtlas.AspectMod.x + tOffset;
		float cPositionY = 120 * GUIAtlas.AspectMod.y;
		float adjDWidth = GUIAtlas.AspectMod.x;
		float adjDHeight = GUIAtlas.AspectMod.y;
		TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_FlashPickupRunFast);
		TooltipMessage.ScreenPosition = new Rect(cPositionX - 190 * adjDWidth, cPositionY - 25 * adjDHeight,
				TooltipMessage.TexturePosition.width * adjDWidth, TooltipMessage.TexturePosition.height * adjDHeight);
		
		//GUIPanel
		TooltipPanel.SetPosition(new Vector2(cPositionX, cPositionY));
		TooltipPanel.SetSize(new Vector2(440 * adjDWidth, 100 * adjDHeight));
		
		Sprite flash = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, flash);
		flash.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LightningBolt);
		TooltipImages.Add(flash);
		// Bolt 100 units right of and 40 units above the anchor, closer to the message than the
		// bars and dashes of other tooltips.
		flash.ScreenPosition = new Rect(cPositionX + 100 * adjDWidth, cPositionY - 40 * adjDHeight,
				flash.TexturePosition.width * adjDWidth, flash.TexturePosition.height * adjDHeight);
	}
	
	/// <summary>
	/// Tooltip 6: identical layout to tooltip 4 with different per-scheme messages.
	/// </summary>
	static public void SetupTooltip6()
	{
		float tOffset = TooltipOffset * GUIAtlas.AspectMod.x;
		float cPositionX = Screen.width - 190 * GUIAtlas.AspectMod.x + tOffset;
		float cPositionY = 120 * GUIAtlas.AspectMod.y;
		float adjDWidth = GUIAtlas.AspectMod.x;
		float adjDHeight = GUIAtlas.AspectMod.y;
		if(csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing) {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_TouchHoldPauseRedraw);
		}
		else {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_RollTouchToControlSpeed);
		}
		TooltipMessage.ScreenPosition = new Rect(cPositionX - 190 * adjDWidth, cPositionY - 25 * adjDHeight,
				TooltipMessage.TexturePosition.width * adjDWidth, TooltipMessage.TexturePosition.height * adjDHeight);
		
		//GUIPanel
		TooltipPanel.SetPosition(new Vector2(cPositionX, cPositionY));
		TooltipPanel.SetSize(new Vector2(440 * adjDWidth, 100 * adjDHeight));
		
		//Bumper Images
		Sprite topLeft2 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft2);
		topLeft2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GreyOpaqueStroked9Slice);
		TooltipImages.Add(topLeft2);
		topLeft2.ScreenPosition = new Rect(cPositionX + 90 * adjDWidth, cPositionY - (75 + 30) * adjDHeight,
				topLeft2.TexturePosition.width * adjDWidth, topLeft2.TexturePosition.height * adjDHeight);
	
		Sprite topLeft = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft);
		topLeft.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
		TooltipImages.Add(topLeft);
		topLeft.ScreenPosition = new Rect(cPositionX + 95 * adjDWidth, cPositionY - (75 + 12) * adjDHeight,
				topLeft.TexturePosition.width * adjDWidth, topLeft.TexturePosition.height * adjDHeight);
		
		Sprite fist = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, fist);
		fist.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
		TooltipImages.Add(fist);
		fist.ScreenPosition = new Rect(cPositionX + 85 * adjDWidth, cPositionY - 75 * adjDHeight,
				fist.TexturePosition.width * adjDWidth, fist.TexturePosition.height * adjDHeight);
	}
	
	/// <summary>
	/// Tooltip 7: identical layout to tooltip 3, except that the message starts 100 rather than 120
	/// units left of the anchor.
	/// </summary>
	static public void SetupTooltip7()
	{
		float tOffset = TooltipOffset * GUIAtlas.AspectMod.x;
		float cPositionX = Screen.width - 190 * GUIAtlas.AspectMod.x + tOffset;
		float cPositionY = 120 * GUIAtlas.AspectMod.y;
		float adjDWidth = GUIAtlas.AspectMod.x;
		float adjDHeight = GUIAtlas.AspectMod.y;
		if(csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing) {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_DrawSlowlyForPreciseControl);
		}
		else {
			TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_SteerToAvoidObstacles);
		}
		TooltipMessage.ScreenPosition = new Rect(cPositionX - 100 * adjDWidth, cPositionY - 25 * adjDHeight,
				TooltipMessage.TexturePosition.width * adjDWidth, TooltipMessage.TexturePosition.height * adjDHeight);
		
		//GUIPanel
		TooltipPanel.SetPosition(new Vector2(cPositionX, cPositionY));
		TooltipPanel.SetSize(new Vector2(440 * adjDWidth, 100 * adjDHeight));
		
		//Bars
		Sprite topLeft = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft);
		topLeft.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
		TooltipImages.Add(topLeft);
		topLeft.ScreenPosition = new Rect(cPositionX - 100 * adjDWidth, cPositionY - (75 + 10) * adjDHeight,
				topLeft.TexturePosition.width * adjDWidth, topLeft.TexturePosition.height * adjDHeight);
		Sprite bottomLeft = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, bottomLeft);
		bottomLeft.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledDownwardBar);
		TooltipImages.Add(bottomLeft);
		bottomLeft.ScreenPosition = new Rect(cPositionX - 50 * adjDWidth, cPositionY - (75 + 10) * adjDHeight,
				bottomLeft.TexturePosition.width * adjDWidth, bottomLeft.TexturePosition.height * adjDHeight);
		
		Sprite topRight = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topRight);
		topRight.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
		TooltipImages.Add(topRight);
		topRight.ScreenPosition = new Rect(cPositionX + 0 * adjDWidth, cPositionY - (75 + 10) * adjDHeight,
				topRight.TexturePosition.width * adjDWidth, topRight.TexturePosition.height * adjDHeight);
		Sprite bottomRight = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, bottomRight);
		bottomRight.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledDownwardBar);
		TooltipImages.Add(bottomRight);
		bottomRight.ScreenPosition = new Rect(cPositionX + 50 * adjDWidth, cPositionY - (75 + 10) * adjDHeight,
				bottomRight.TexturePosition.width * adjDWidth, bottomRight.TexturePosition.height * adjDHeight);
		Sprite topRight2 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topRight2);
		topRight2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AngledUpwardBar);
		TooltipImages.Add(topRight2);
		topRight2.ScreenPosition = new Rect(cPositionX + 100 * adjDWidth, cPositionY - (75 + 10) * adjDHeight,
				topRight2.TexturePosition.width * adjDWidth, topRight2.TexturePosition.height * adjDHeight);
		
		//Bumper Images
		Sprite topLeft2 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft2);
		topLeft2.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GreyOpaqueStroked9Slice);
		TooltipImages.Add(topLeft2);
		topLeft2.ScreenPosition = new Rect(cPositionX - (75 + 110) * adjDWidth, cPositionY - (75 + 30) * adjDHeight,
				topLeft2.TexturePosition.width * adjDWidth, topLeft2.TexturePosition.height * adjDHeight);
	
		Sprite topLeft3 = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, topLeft3);
		topLeft3.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SemiTransparent9Slice);
		TooltipImages.Add(topLeft3);
		topLeft3.ScreenPosition = new Rect(cPositionX - 195 * adjDWidth, cPositionY - (75 + 12) * adjDHeight,
				topLeft3.TexturePosition.width * adjDWidth, topLeft3.TexturePosition.height * adjDHeight);
		
		Sprite fist = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, fist);
		fist.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_TutorialHand);
		TooltipImages.Add(fist);
		fist.ScreenPosition = new Rect(cPositionX - (195 + 10) * adjDWidth, cPositionY - 75 * adjDHeight,
				fist.TexturePosition.width * adjDWidth, fist.TexturePosition.height * adjDHeight);
	}
	
	/// <summary>
	/// Tooltip 8: a fixed message and a single rampage graphic, laid out like tooltip 5 but with
	/// the graphic 115 units right of the anchor.
	/// </summary>
	static public void SetupTooltip8()
	{
		float tOffset = TooltipOffset * GUIAtlas.AspectMod.x;
		float cPositionX = Screen.width - 190 * GUIAtlas.AspectMod.x + tOffset;
		float cPositionY = 120 * GUIAtlas.AspectMod.y;
		float adjDWidth = GUIAtlas.AspectMod.x;
		float adjDHeight = GUIAtlas.AspectMod.y;
		TooltipMessage.TexturePosition = new Rect(GUIAtlas.PrologueAtlas_TEXT_RampagePowerupToAttack);
		TooltipMessage.ScreenPosition = new Rect(cPositionX - 190 * adjDWidth, cPositionY - 25 * adjDHeight,
				TooltipMessage.TexturePosition.width * adjDWidth, TooltipMessage.TexturePosition.height * adjDHeight);
		
		//GUIPanel
		TooltipPanel.SetPosition(new Vector2(cPositionX, cPositionY));
		TooltipPanel.SetSize(new Vector2(440 * adjDWidth, 100 * adjDHeight));
		
		Sprite flash = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(HUDLayer, flash);
		flash.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Rampage);
		TooltipImages.Add(flash);
		flash.ScreenPosition = new Rect(cPositionX + 115 * adjDWidth, cPositionY - 40 * adjDHeight,
				flash.TexturePosition.width * adjDWidth, flash.TexturePosition.height * adjDHeight);
	}
	
	static public void SetupTooltip9()
	{
	
	}
	
	//----Close
	static public void Close()
	{
	
	}
	
	/// <summary>
	/// Resets per-instance input state and starts the per-frame input loop and the intro delay
	/// together, so input is ignored for the first 1.5 seconds after the component wakes.
	/// </summary>
	void Awake()
	{
		LastTouchPosition = new Vector2();
		DTimer = 0f;
		StartCoroutine(CoroutineUpdate());
		StartCoroutine(IntroReadyTimer());
	}
	
	/// <summary>
	/// Runs once per frame after rendering has finished and never exits on its own; Unity stops it
	/// when this component or its object is disabled or destroyed.
	/// </summary>
	IEnumerator CoroutineUpdate()
	{
	    while (true) {
	        yield return new WaitForEndOfFrame();
	        DoUpdate();
	    }
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so this delay also stretches if Time.timeScale is lowered
	/// before it ends.
	/// </summary>
	IEnumerator IntroReadyTimer()
	{
		IntroReady = false;
		yield return new WaitForSeconds(1.5f);
		IntroReady = true;
	}
	
	/// <summary>
	/// Samples mouse button 0, which on touch devices also reflects the first touch, then runs the
	/// click logic before shifting this frame's state into last frame's for the next edge test.
	/// </summary>
	void DoUpdate()
	{
		if (IntroReady) {
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			mouseDownLastFrame = mouseDownThisFrame;
		}
		
		// The fader is rewritten every frame, so setting LevelFadeAlpha elsewhere shows up only
		// outside the intro.
		if(IsIntro) {
			Fader.Alpha = 0.9f;
		}
		else {
			Fader.Alpha = csGameManager.LevelFadeAlpha;
		}
	}
	
	//--ToggleHudDisplay
	static public void ToggleHudDisplay()
	{
		// Flips visibility and redraws immediately; after NeedsIntro has been cleared this only
		// affects the pause button and joystick.
		Debug.Log("Toggling Hud Visibility");
		HideHudElements = !HideHudElements;
		Redraw(Screen.width, Screen.height);
	}
	
	//--DoClick
	public void DoClick()
	{
		// Input.mousePosition counts y from the bottom; flipping it matches the top-down GUI
		// rectangles so Rect.Contains tests against HUD sprites work.
		Vector2 vDest = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		//--When the Down Key is Pressed and wasn't, capture the position
		if(mouseDownLastFrame == false && mouseDownThisFrame == true) {
			// The press point is kept so the release can check that both ends of a click fell on
			// the pause button.
			mouseDown = new Vector2(vDest.x, vDest.y);
			// The first press after the intro is shown only dismisses it and is not treated as
			// steering input.
			if(IsIntro) { //If the Prologue is in its Introduction Phase
				//--Clear Intros
				csGameManager.ModalScreenIsActive = false;
				// IsIntro is now false, so the standard release and drag handling below also runs
				// in this same call; it finds no release edge and DFocused still false, so it does
				// nothing more.
				IsIntro = false;
				csGameManager.LevelFadeAlpha = 0f;
				//--Clear Panels
				MainPanel.SetAlpha(0f);
				PanelCoverBR.Alpha = 0f;
				PanelCoverBL.Alpha = 0f;
				PanelCoverBC.Alpha = 0f;
				PanelCoverBD.Alpha = 0f;
				PanelCoverLD.Alpha = 0f;
				TapToContinue.Alpha = 0f;
				IntroImage.Alpha = 0f;
				IntroTitle.Alpha = 0f;
				IntroText.Alpha = 0f;
				//--First one activates this tooltip
				if(csGameManager.CurrentPrologueLevel == 1) {
					// Only the first prologue level opens a tooltip on dismissal; other levels
					// start with none.
					ActivateTooltip(1);
				}
			}
			else { //Standard Input
				// A new press cancels any ongoing swipe movement and restarts the hold timer.
				csGameManager.ContinueMoving = false;
				DTimer = 0f; //start timer for new input
				// Set even when the press lands on the pause button, so the release branch can
				// still run its joystick reset.
				DFocused = true;
				// Only touch-anchored schemes move the joystick centre to the press point; d-pad
				// schemes keep their fixed DFocus.
				if(!Pause.ScreenPosition.Contains(vDest)) {
					if(csGameManager.ControlScheme == csGameManager.ControlSchemes.JoystickFixed || csGameManager.ControlScheme == csGameManager.ControlSchemes.InitialTap) {
						csGameManager.DFocus = new Vector2(vDest.x, vDest.y);
						UpdateJoystick();
					}
				}
			}
		}
		// Everything below is skipped while the intro is showing, so no steering, pause or swipe
		// input reaches the game.
		if(!IsIntro) {
			//--When the Down Key was pressed and isn't, capture the position and determine the correct input
			if(mouseDownLastFrame == true && mouseDownThisFrame == false) {
				// The release point is paired with mouseDown for the pause-button test.
				mouseUp = new Vector2(vDest.x, vDest.y);
				// A press held at least SwipeTime counts as steering rather than a swipe, so
				// releasing it stops the movement.
				if(DTimer >= SwipeTime) {
					csGameManager.ContinueMoving = false;
				}
				// Pause opens only when press and release are both inside the button, so sliding a
				// finger off it cancels the click.
				if(Pause.ScreenPosition.Contains(mouseDown) && Pause.ScreenPosition.Contains(mouseUp))
				{
					// Pause is refused after death, after the level has ended, or while gameplay
					// is already inactive.
					if(!csGameManager.Player.HasDied && csGameManager.GameplayActive && !csGameManager.GameplayEnded)
					{
						csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
						// Almost freezes game time; coroutine waits driven by scaled time will
						// also barely advance until it is raised again.
						Time.timeScale = 1e-17f;
						csGameManager.GameplayActive = false;
						// The menu is first set to "NONE" and then to "PauseMenu", clearing the
						// current menu before opening the pause screen.
						csGameManager.DisplayMenu("NONE");
						csGameManager.DisplayMenu("PauseMenu");
					}
				}
				else
				{
					// Any release outside the pause-button case ends the press and hides or
					// recentres the joystick according to the scheme.
					DFocused = false;
					UpdateJoystick();
					UpdateJoystickToggle();
				}
			}
			// Once the hold passes SwipeTime, movement started by a swipe is cancelled on every
			// frame the press continues.
			if(DFocused && DTimer >= SwipeTime) {
				csGameManager.ContinueMoving = false;
			}
			// Exactly two touches count as multitouch; one touch or three and more take the normal
			// path.
			bool multitouch = false;
			if(Input.touchCount == 2) {
				multitouch = true;
			}
			//--Input was Found
			if(!Pause.ScreenPosition.Contains(vDest) && DFocused == true)
			{ 
				// The timer only runs while a single touch is held outside the pause button.
				if(multitouch == false) {
					DTimer += Time.deltaTime; //Increment timer
					// A swipe is recognised only early in the press: if the pointer moved more
					// than 5 squared pixels since last frame within SwipeTime, ContinueMoving is
					// set.
					if(csGameManager.Setting_SwipeEnabled == true && DTimer < SwipeTime) {
						if(Mathf.Abs((LastTouchPosition - vDest).sqrMagnitude) > 5) {
							csGameManager.ContinueMoving = true;
						}
					}
					// Current pointer position becomes the joystick touch point read by
					// UpdateJoystickToggle and the game manager.
					csGameManager.DTouch = new Vector2(vDest.x, vDest.y);
					// Squared distance, in the same units as AdjAspectDiv.
					float dist = (csGameManager.DTouch - csGameManager.DFocus).sqrMagnitude;
					if(!HideHudElements) {
						// Both joystick sprites become visible at 0.6 alpha only during an actual
						// drag, and only when the HUD is not hidden.
						Joystick.Alpha = 0.6f;
						JoystickToggle.Alpha = 0.6f;
					}
					// With a floating pad and a drag beyond the threshold, the focus follows the
					// touch by the frame time's fraction of the gap: a 200-pixel gap at 0.016
					// seconds per frame moves it 3.2 pixels.
					if(!csGameManager.Setting_FixedDPad && dist > AdjAspectDiv) {
						csGameManager.DFocus -= ((csGameManager.DFocus
														- csGameManager.DTouch) * Time.deltaTime);
						UpdateJoystick();
					}
					//--Fix for going outside the bounds
					if(dist > AdjAspectDiv) {
						// The squared distance is capped at the threshold so DMagnitude cannot
						// exceed 1.
						dist = AdjAspectDiv;
					}
					// Ratio of squared distances: with AdjAspectDiv 4500, a touch 30 pixels from
					// the focus gives 900 / 4500 = 0.2, and about 67 pixels or more gives 1.
					csGameManager.DMagnitude = dist / AdjAspectDiv;
					UpdateJoystickToggle();
				}
				else {
					// With two touches the touch point is snapped onto the focus, giving zero
					// deflection, and both joystick sprites are hidden.
					csGameManager.DTouch = csGameManager.DFocus;
					Joystick.Alpha = 0f;
					JoystickToggle.Alpha = 0f;
				}
			}
			// Stored every frame outside the intro, so the swipe test always compares against the
			// previous frame's pointer position.
			LastTouchPosition = new Vector2(vDest.x, vDest.y);
		}
	}
}
