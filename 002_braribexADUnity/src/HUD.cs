/*
 * Builds the in-game heads-up display: a sprite layer holding the pause button, joystick rings,
 * fader, present and goggle overlay, plus the purchase buttons that show power-up state. Each
 * frame it reads mouse button 0 to run a virtual joystick, writing the focus point, touch point,
 * normalized pull strength and swipe flag into csGameManager for movement code to read. Most state
 * is static so other code can reach sprites and flags without a reference. The one MonoBehaviour
 * instance runs three coroutines: input and enemy pointers after every frame, a Redraw every half
 * second, and a one-second ready delay. Setup must run before Start, because DoUpdate writes
 * Fader.Alpha and the joystick code positions sprites that only Setup creates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HUD : MonoBehaviour 
{
	public static Sprite GoggleOverlay;
	public static Sprite Alarm; //Enemy pointers 
	public static Sprite Fader;
	public static Sprite Pause;
	public static Sprite ChallengeStar;
	
	public static Sprite Joystick;
	public static Sprite JoystickToggle;
	
	public static Sprite AnimStar;
	public static Sprite Crystal;
	public static Sprite Present;
	public static Sprite ChallengeName;

	public static Sprite Lightning_Button;
	public static Sprite Lightning_Image;
	public static Sprite Ghost_Button;
	public static Sprite Ghost_Image;
	public static Sprite Beaker_Button;
	public static Sprite Beaker_Image;
	public static Sprite WelkHat_Button;
	public static Sprite WelkHat_Image;
	
	public static TextLabel Lightning_Cost;
	public static TextLabel Ghost_Cost;
	public static TextLabel Beaker_Cost;
	public static TextLabel WelkHat_Cost;
	
	public static TextLabel CurrencyCounter;
	public static TextLabel LevelText;
	public static TextLabel CoinText;
	public static TextLabel ChallengeText;
	
	/// <summary>
	/// Purchase flags. A purchase coroutine sets one of these to true, and UpdatePurchaseButtons
	/// then shows that slot with the selected background and a hidden cost. Setup does not reset
	/// them.
	/// </summary>
	public static bool DidPurchaseRampage = false;
	public static bool DidPurchaseFlash = false;
	public static bool DidPurchaseGhost = false;
	public static bool DidPurchaseWelkHat = false;
	
	/// <summary>
	/// Every entry gets UpdatePosition after each frame in CoroutineUpdate, and Clear when Close
	/// runs.
	/// </summary>
	public static List<HUDPointer> EnemyPointers = new List<HUDPointer>();
	/// <summary>
	/// The purchase coroutines write "pending" while their animation runs and "no" when it ends. No
	/// other value is written in this class.
	/// </summary>
	protected string isConfirmingPickupPurchase = "no";

	/// <summary>
	/// True from the frame mouse button 0 goes down to the frame it comes up. UpdateJoystick and
	/// UpdateJoystickToggle use it to decide whether the rings are drawn.
	/// </summary>
	public static bool DFocused = false;
	/// <summary>
	/// Seconds that separate a swipe from a hold. Within this time a fast move sets ContinueMoving;
	/// past it, ContinueMoving is cleared.
	/// </summary>
	protected float SwipeTime = 0.5f;
	protected Vector2 LastTouchPosition;
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame;
	protected bool mouseDownThisFrame;
	/// <summary>
	/// Seconds the current press has lasted. It is reset to 0 on press and grows only while focused
	/// and not in a two-touch gesture.
	/// </summary>
	protected float DTimer;

	public static bool LastActive;
	public static HUD instance;

	/// <summary>
	/// Flipped by ToggleHudDisplay. While true, UpdateJoystickToggle writes nothing and DoClick
	/// does not raise the ring alpha.
	/// </summary>
	public static bool HideHudElements = false;
	public static bool FadeOutChallengeText = false;
	/// <summary>
	/// Setup and ReadyDelay set this to false, and ReadyDelay sets it to true one scaled second
	/// after Start.
	/// </summary>
	public static bool DelayCompleted = false;
	
	/// <summary>
	/// Knob travel limit in base units, before aspect scaling.
	/// </summary>
	public static float JoystickRadius = 80;
	/// <summary>
	/// Squared, aspect-scaled radius, so it can be compared with sqrMagnitude without a square
	/// root. With AspectMod (1,1) it is 80² = 6400.
	/// </summary>
	public static float AdjustedJoystickRadius = 0;
	/// <summary>
	/// Cap on the squared touch-to-focus distance, scaled by screen width. For example, a 2048-wide
	/// screen with a BaseResolution.x of 1024 gives 6000 × 2 = 12000.
	/// </summary>
	public static float AdjAspectDiv = 0;

    /// <summary>
    /// is goggle overlay active
    /// </summary>
	public static bool CrystalGogglesActive = false;

	/// <summary>
	/// Sets up the heads up display
	/// </summary>
	public static int Setup()
	{
		// The new layer index is returned, so the caller can address every HUD sprite pushed onto
		// it below.
		int layer = SpriteCollection.AddLayer();
		// The atlas path is built from the current language, so each language loads its own atlas
		// material.
		Material HudAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mHUDAtlas_" + csGameManager.CurrentLanguage) as Material;
		
		Pause = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer,Pause);
		Pause.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_PauseButton);
		
		// Uses the chapter and level chosen in xmGameData when a chapter was selected (non-zero);
		// otherwise it starts at chapter 1, level 1.
		if (xmGameData.selectChapterNum != 0)
		{
			csGameManager.CurrentChapter = xmGameData.selectChapterNum;
			csGameManager.CurrentLevel = xmGameData.selectLevelNum;
		}
		else
		{
			csGameManager.CurrentChapter = 1;
			csGameManager.CurrentLevel = 1;
		}
		
		//Joystick
		Joystick = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer, Joystick);
		Joystick.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LargeDPadCircle);
		
		JoystickToggle = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer, JoystickToggle);
		JoystickToggle.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SmallDPadCircle);
		
		//Fader
		Fader = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer,Fader);
		Fader.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Fader);
		
		Present = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer, Present);
		Present.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Present);
		// Hidden until FoundPresent raises it.
		Present.Alpha = 0;
		
		GoggleOverlay = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer, GoggleOverlay);
		GoggleOverlay.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GoggleOverlay);
		// Hidden until GoggleGlowRoutine fades it in.
		GoggleOverlay.Alpha = 0;
		
		// These are static and keep their values across scene loads, so a new level would
		// otherwise start with a stale press or a hidden HUD.
		DFocused = false;
		LastActive = false;
		HideHudElements = false;

		// Challenge UI
		FadeOutChallengeText = false;
		DelayCompleted = false;

		// Uses the average of the two aspect factors. For example, AspectMod (1.5, 0.5) averages
		// to 1, giving (80 × 1)² = 6400.
		AdjustedJoystickRadius = Mathf.Pow(JoystickRadius * ((GUIAtlas.AspectMod.x + GUIAtlas.AspectMod.y) * 0.5f), 2);
		AdjAspectDiv = (6000.0f) * (Screen.width / csGameManager.BaseResolution.x);

		// Lays out the sprites once for the current screen size; CoroutineRefresh repeats this
		// every half second.
		Redraw(Screen.width, Screen.height);

		return layer;
	}

    /// <summary>
    /// sets correct crystal counter message
    /// </summary>
	public static void UpdateCurrencyCounter()
	{
	}

    /// <summary>
    /// redraws the top hud
    /// </summary>
    /// <param name="screenWidth">screen width in pixels</param>
    /// <param name="screenHeight">screen height in pixels</param>
    public static void Redraw(int screenWidth, int screenHeight)
    {
    }
	
    /// <summary>
    /// when player gets a crystal
    /// </summary>
	public static void FoundCrystal()
	{
		// Only records the pickup in xmGameData; no HUD sprite changes here.
		xmGameData.getCrystal = true;
	}
	
    /// <summary>
    /// pickup present as a crystal
    /// </summary>
	public static void FoundPresent()
	{
		// The present is made visible, then its scale bounces elastically from 0 to 1 over one
		// second. Each interpolation end carries its value in x.
		Present.Alpha = 1.0f;
		SelrolinGUIInterpolation.InterpolateGUI(Present, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0,0,0), new Vector3(1.0f,0,0), 1.0f);
	}

    /// <summary>
    /// joystick for move control
    /// </summary>
	public static void UpdateJoystick()
	{
		// Place the Joystick at the focus point if in a joystick mode
		if (csGameManager.ControlScheme == csGameManager.ControlSchemes.JoystickFixed || csGameManager.ControlScheme == csGameManager.ControlSchemes.JoystickLoose)
		{
			// In joystick modes the large ring is shown only while a press is held, centred on
			// DFocus. For example, a 100-wide texture with AspectMod.x 1.2 is drawn 120 wide, with
			// its left edge at DFocus.x − 60.
			if (DFocused)
			{
				Joystick.ScreenPosition = new Rect(csGameManager.DFocus.x - Joystick.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, 
			                                   	   csGameManager.DFocus.y - Joystick.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y,
			                                   	   Joystick.TexturePosition.width * GUIAtlas.AspectMod.x, 
			                                   	   Joystick.TexturePosition.height * GUIAtlas.AspectMod.y);
			}
			else
			{
				// A zero-size rect is how a sprite is hidden here.
				Joystick.ScreenPosition = new Rect(0,0,0,0);
			}
		}
		else if (csGameManager.ControlScheme == csGameManager.ControlSchemes.DPadLeft || csGameManager.ControlScheme == csGameManager.ControlSchemes.DPadRight)
		{
			// In D-pad modes the ring stays drawn at DFocus whether or not a press is active.
			Joystick.ScreenPosition = new Rect(csGameManager.DFocus.x - Joystick.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x,
			                                   csGameManager.DFocus.y - Joystick.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y,
			                                   Joystick.TexturePosition.width * GUIAtlas.AspectMod.x,
			                                   Joystick.TexturePosition.height * GUIAtlas.AspectMod.y);
		}
		else
		{
			// Any other scheme, such as path drawing, hides the ring.
			Joystick.ScreenPosition = new Rect(0,0,0,0);
		}
	}
	
    /// <summary>
    /// joystick for move control
    /// </summary>
	public static void UpdateJoystickToggle()
	{
		// While the HUD is hidden, the knob keeps whatever rect it last had.
		if (!HideHudElements)
		{
			if (csGameManager.ControlScheme == csGameManager.ControlSchemes.JoystickFixed)
			{
				if (DFocused)
				{
					// Compares squared distances, matching the squared AdjustedJoystickRadius.
					float magnitude = (csGameManager.DFocus - csGameManager.DTouch).sqrMagnitude;
					if (magnitude > AdjustedJoystickRadius)
					{
						// Direction points from the touch back to the focus, so subtracting it
						// from DFocus moves the knob toward the touch. Example: focus (200,300),
						// touch (400,300), AspectMod (1,1). The squared distance is 40000 > 6400,
						// direction is (−1,0), and JoyStickX = 200 + 80 = 280, so the knob is
						// clamped at the rim.
						Vector2 direction = new Vector2(csGameManager.DFocus.x - csGameManager.DTouch.x, csGameManager.DFocus.y - csGameManager.DTouch.y).normalized;
					
						float JoyStickX = csGameManager.DFocus.x - direction.x * JoystickRadius * GUIAtlas.AspectMod.x;
						float JoyStickY = csGameManager.DFocus.y - direction.y * JoystickRadius * GUIAtlas.AspectMod.y;
					
						JoystickToggle.ScreenPosition = new Rect(JoyStickX - JoystickToggle.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, 
			                                   	   	 			 JoyStickY - JoystickToggle.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y,
			                                   	   	 			 JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, 
			                                   	   	 			 JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y);	
					}
					else
					{
						// Inside the radius, the knob sits directly under the finger.
						JoystickToggle.ScreenPosition = new Rect(csGameManager.DTouch.x - JoystickToggle.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, 
			                                   	   	 			 csGameManager.DTouch.y - JoystickToggle.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y,
			                                   	   	 			 JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, 
			                                   	   	 			 JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y);	
					}
				}
				else
				{
					JoystickToggle.ScreenPosition = new Rect(0,0,0,0);
				}
			}
			else if (csGameManager.ControlScheme == csGameManager.ControlSchemes.JoystickLoose)
			{
				// Loose mode never clamps the knob; it always follows the touch while the press is
				// held.
				if (DFocused)
				{
					JoystickToggle.ScreenPosition = new Rect(csGameManager.DTouch.x - JoystickToggle.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, 
			                                   	   	 			 csGameManager.DTouch.y - JoystickToggle.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y,
			                                   	   	 			 JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, 
			                                   	   	 			 JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y);
				}
				else
				{
					JoystickToggle.ScreenPosition = new Rect(0,0,0,0);
				}
			}
			else
			{
				JoystickToggle.ScreenPosition = new Rect(0,0,0,0);
			}
		}
	}

    /// <summary>
    /// Close the HUD
    /// </summary>
	public static void Close()
	{
		// Clears each pointer, but the list itself keeps its entries.
		foreach (HUDPointer hp in EnemyPointers)
		{
			hp.Clear();
		}

		// Tells the goggle pickup code to switch off when the HUD closes.
		Pickup_TacoG.CrystalGogglesDeactivated();
	}
	
	private void Awake()
	{
		LastTouchPosition = new Vector2();
		DTimer = 0;
	}
	
	// Use this for initialization
	void Start () 
	{
		// Start, not Awake, publishes the instance and launches the coroutines, so Setup called
		// from another Awake can finish first.
		instance = this;
		LastTouchPosition = new Vector2();
		DTimer = 0;
		
		StartCoroutine(CoroutineUpdate());	
		StartCoroutine(CoroutineRefresh());
		StartCoroutine(ReadyDelay());

		// The glow runs only if goggles are already active when Start runs.
		if(CrystalGogglesActive) StartCoroutine(GoggleGlowRoutine());
	}
	
	IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			// Resumes after the frame has rendered, so input is read once per frame, after all
			// Update calls.
			yield return new WaitForEndOfFrame();
			DoUpdate();
			foreach (HUDPointer hp in EnemyPointers) { hp.UpdatePosition(); }
		}
	}
	
	IEnumerator ReadyDelay()
	{
		DelayCompleted = false;
		// WaitForSeconds uses scaled time, so a timeScale of 0 holds DelayCompleted false.
		yield return new WaitForSeconds(1.0f);
		DelayCompleted = true;
	}

	void DoUpdate()
	{
		// Edge detection needs the previous frame's state. mouseDownLastFrame must be updated only
		// after DoClick, or press and release edges would never be seen.
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		DoClick();
		mouseDownLastFrame = mouseDownThisFrame;
		
		// The fader mirrors the level fade alpha that csGameManager owns.
		Fader.Alpha = csGameManager.LevelFadeAlpha;
	}
	
	public static void ToggleHudDisplay()
	{
		Debug.Log("Toggling Hud Visibility");
		// Flips visibility and redraws at once instead of waiting for the half-second refresh.
		HideHudElements = !HideHudElements;
		Redraw(Screen.width, Screen.height);
	}

	IEnumerator CoroutineRefresh()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			Redraw(Screen.width, Screen.height);
		}
	}
	
	public void DoClick()
	{
		// Input.mousePosition has its origin at the bottom left, while GUI rects use the top left,
		// so y is flipped.
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		
		// Press edge: up last frame, down this frame.
		if (!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(mousePos.x, mousePos.y);
			// A new press cancels any swipe-driven movement from before.
			csGameManager.ContinueMoving = false;
			DTimer = 0;
			DFocused = true;
		
			// For joystick modes, must save focus when clicked down
			if (csGameManager.ControlScheme == csGameManager.ControlSchemes.JoystickFixed || csGameManager.ControlScheme == csGameManager.ControlSchemes.JoystickLoose)
			{
				// Only joystick modes move the focus to the press point; D-pad modes keep their
				// existing DFocus.
				csGameManager.DFocus = new Vector2(mousePos.x, mousePos.y);
				UpdateJoystick();
			}
		}
	
		// Release edge. The knob is hidden by UpdateJoystickToggle because DFocused is now false.
		if (mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(mousePos.x, mousePos.y);
		
			// A press held at least SwipeTime stops movement; a shorter one leaves a swipe's
			// ContinueMoving set.
			if (DTimer >= SwipeTime)	{ csGameManager.ContinueMoving = false; }
			DFocused = false;
			UpdateJoystick();
			UpdateJoystickToggle();
		}
		
		// Path-drawing mode skips all joystick handling, including the LastTouchPosition update.
		if(csGameManager.ControlScheme != csGameManager.ControlSchemes.PathDrawing)
		{
			if (DFocused)
			{
				if (DTimer >= SwipeTime) { csGameManager.ContinueMoving = false; }
			}
			
			//Ignore First finger, test for multitouch
			bool singleTouch = false;
			
			// Exactly two touches set this flag. The press is then treated as a gesture: the touch
			// snaps to the focus, the rings are hidden and DTimer stops.
			if(Input.touchCount == 2)
				singleTouch = true;
							
			if (DFocused)
			{
				if(!singleTouch)
				{
					DTimer += Time.deltaTime;
					
					if(csGameManager.Setting_SwipeEnabled)
					{
						// Swipe test, made only in the first SwipeTime seconds. A squared move
						// above 5 since the last frame (about 2.24 pixels) sets ContinueMoving.
						if (DTimer < SwipeTime)
						{	
							//Swipe Detection
							if (Mathf.Abs((LastTouchPosition - mousePos).sqrMagnitude) > 5)
							{
								csGameManager.ContinueMoving = true;	
							}
						}
					}
					csGameManager.DTouch = new Vector2(mousePos.x, mousePos.y);
					// Squared distance, so DMagnitude below is a ratio of squares, not of
					// distances.
					float magnitude = (csGameManager.DTouch - csGameManager.DFocus).sqrMagnitude;
		
					if (!HideHudElements)
					{
						Joystick.Alpha = 0.6f;
						JoystickToggle.Alpha = 0.6f;
					}
					
					// Unless the D-pad is fixed, a focus pulled past the cap drifts toward the
					// finger by the gap times deltaTime. For example, a 200-pixel gap at 0.016 s
					// per frame moves it 3.2 pixels.
					if (!csGameManager.Setting_FixedDPad)
					{
						if (magnitude > AdjAspectDiv)
						{
							csGameManager.DFocus -= (csGameManager.DFocus - csGameManager.DTouch) * Time.deltaTime;
							UpdateJoystick();
						}
					}
		
					// Clamps to the cap, normalizes to 0..1, then rounds up to tenths. For
					// example, 1500 / 6000 = 0.25, and ceil(2.5) × 0.1 = 0.3. Any non-zero pull
					// gives at least 0.1, and zero stays 0.
					if (magnitude > AdjAspectDiv) { magnitude = AdjAspectDiv; }
					csGameManager.DMagnitude = magnitude / (AdjAspectDiv);
					csGameManager.DMagnitude = Mathf.Ceil(csGameManager.DMagnitude * 10) * 0.1f;
					
					UpdateJoystickToggle();
				}
				else
				{
					csGameManager.DTouch = csGameManager.DFocus;
					Joystick.Alpha = 0;
					JoystickToggle.Alpha = 0;
				}
			}
			// Stored every frame so the next frame's swipe test measures only one frame of
			// movement.
			LastTouchPosition = new Vector2(mousePos.x, mousePos.y);
		}
	}

    /// <summary>
    /// given a text, it returns a rect for it
    /// </summary>
    /// <param name="txt">string like challenge</param>
    /// <returns></returns>
	static Rect GetRectForText(string txt)
	{
		// Maps a text key to its atlas rect. Matching is case-sensitive, and an unknown key gives
		// an empty Rect, which draws nothing.
		switch (txt)
		{
			case "challenge":
				return GUIAtlas.HUDAtlas_TEXT_Challenge;
			case "training":
				return GUIAtlas.HUDAtlas_TEXT_Training;
			case "usethiscrystal":
				return GUIAtlas.HUDAtlas_TEXT_UseThisCrystal;
			case "youareoutofcrystals":
				return GUIAtlas.HUDAtlas_TEXT_YouAreOutOfCrystals;
			case "needmorecrystals":
				return GUIAtlas.HUDAtlas_TEXT_NeedMoreCrystals;
			case "sneaky":
				return GUIAtlas.HUDAtlas_TEXT_Sneaky;
			case "sneakyDesc":
				return GUIAtlas.HUDAtlas_TEXT_EscapeWithoutBeingDetected;
			case "showoff":
				return GUIAtlas.HUDAtlas_TEXT_Showoff;
			case "showoffDesc":
				return GUIAtlas.HUDAtlas_TEXT_AlertAllCaptorsAndEscape;
			case "speedy":
				return GUIAtlas.HUDAtlas_TEXT_Speedy;
			case "speedyDesc":
				return GUIAtlas.HUDAtlas_TEXT_EscapeBeforeTheTimerExpires;
			case "risky":
				return GUIAtlas.HUDAtlas_TEXT_Risky;
			case "riskyDesc":
				return GUIAtlas.HUDAtlas_TEXT_EscapeWithoutUsingAnyItems;
			case "heroic":
				return GUIAtlas.HUDAtlas_TEXT_Heroic;
			case "heroicDesc":
				return GUIAtlas.HUDAtlas_TEXT_RescueAllCrittersAndEscape;
			case "bonus":
				return GUIAtlas.HUDAtlas_TEXT_Bonus;
			case "bonusDesc":
				return GUIAtlas.HUDAtlas_TEXT_Collect_All_The_Crystals;
			case "butterflies":
				return GUIAtlas.HUDAtlas_TEXT_Butterflies;
			case "butterfliesDesc":
				return GUIAtlas.HUDAtlas_TEXT_Collect_The_Butterflies;
			case "bully":
				return GUIAtlas.HUDAtlas_TEXT_Clobber;
			case "bullyDesc":
				return GUIAtlas.HUDAtlas_TEXT_KnockOutAllCaptorsAndEscape;
			case "greedy":
				return GUIAtlas.HUDAtlas_TEXT_Greedy;
			case "greedyDesc":
				return GUIAtlas.HUDAtlas_TEXT_CollectAllItemsAndEscape;
			case "clever":
				return GUIAtlas.HUDAtlas_TEXT_Clever;
			case "cleverDesc":
				return GUIAtlas.HUDAtlas_TEXT_KnockOutAllCaptorsAndEscape;
			default:
				return new Rect();
		}
	}
	
	IEnumerator GoggleGlowRoutine()
	{
		// Fades the overlay's alpha from 0 to 1 over 0.3 s, then after a short wait tells the
		// goggle pickup to activate.
		SelrolinGUIInterpolation.InterpolateGUI(GoggleOverlay, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0,0,0), new Vector3(1.0f,0,0), 0.3f);
		yield return new WaitForSeconds(0.05f);
		Pickup_TacoG.CrystalGogglesActivated();
	}

    /// <summary>
    /// attempt to purchase rampage
    /// </summary>
	IEnumerator PurchaseRampage()
	{
		// Purchase flow, repeated in each Purchase coroutine: mark pending, play the sound, set
		// the flag, activate the power, add the cost to the spent total, count and track the
		// purchase, then animate.
		isConfirmingPickupPurchase = "pending";
		
		csGameManager.PlaySound(csGameManager.sPurchase, Vector3.zero);
		
		DidPurchaseRampage = true;
		
		csGameManager.Player.ActivateInfiniHulk();
		csGameManager.PlayerCrystalsSpent += csGameManager.BeakerPurchaseCost;
		UpdateCurrencyCounter();
		// Started by name, so StopCoroutine with the same string can stop it.
		StartCoroutine("AnimateCurrencyCounter");
		csGameManager.InAppPurchasesThisSession++;
		csGameManager.TrackEvent("Purchased Rampage", true);
		
		// Runs after the flag is set, so the slot shows its selected background.
		UpdatePurchaseButtons();
		// The button thumps while its image grows to twice its size and fades out over 0.3 s.
		SelrolinGUIInterpolation.InterpolateGUI(Beaker_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.2f);
		SelrolinGUIInterpolation.InterpolateGUI(Beaker_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(2, 0, 0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(Beaker_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 0.3f);
		
		// Waits half a second of real time, so the animation finishes even while timeScale is 0.
		float startTime = Time.realtimeSinceStartup;
  		float realTime = Time.realtimeSinceStartup - startTime;
   		while (realTime < 0.5f)
		{
			realTime = Time.realtimeSinceStartup - startTime;
			yield return null;
		}
		
		// Brings the image back to full size and alpha.
		SelrolinGUIInterpolation.InterpolateGUI(Beaker_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(Beaker_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
		
		isConfirmingPickupPurchase = "no";
		// Clears the pending state before the dialogue is closed.
		DisablePurchaseDialogue();
		yield break;
	}

    /// <summary>
    /// attempt to use up crystals to purchase ghost
    /// </summary>
	IEnumerator PurchaseGhost()
	{
		// Same flow as PurchaseRampage, with the ghost power, cost and button.
		isConfirmingPickupPurchase = "pending";

		csGameManager.PlaySound(csGameManager.sPurchase, Vector3.zero);
		
		DidPurchaseGhost = true;
		
		csGameManager.Player.ActivateInfiniGhost();
		csGameManager.PlayerCrystalsSpent += csGameManager.GhostPurchaseCost;
		UpdateCurrencyCounter();
		StartCoroutine("AnimateCurrencyCounter");
		csGameManager.InAppPurchasesThisSession++;
		csGameManager.TrackEvent("Purchased Ghost", true);
		
		UpdatePurchaseButtons();
		SelrolinGUIInterpolation.InterpolateGUI(Ghost_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.2f);
		SelrolinGUIInterpolation.InterpolateGUI(Ghost_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(2, 0, 0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(Ghost_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 0.3f);
		
		float startTime = Time.realtimeSinceStartup;
  		float realTime = Time.realtimeSinceStartup - startTime;
   		while (realTime < 0.5f)
		{
			realTime = Time.realtimeSinceStartup - startTime;
			yield return null;
		}
		
		SelrolinGUIInterpolation.InterpolateGUI(Ghost_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(Ghost_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
		
		isConfirmingPickupPurchase = "no";
		DisablePurchaseDialogue();
		yield break;
	}

    /// <summary>
    /// attempt to use up crystals to purchase flash
    /// </summary>
	IEnumerator PurchaseFlash()
	{
		
		// Same flow for lightning; note it sets DidPurchaseFlash, which the lightning slot reads.
		isConfirmingPickupPurchase = "pending";

		csGameManager.PlaySound(csGameManager.sPurchase, Vector3.zero);
		
		DidPurchaseFlash = true;
		
		csGameManager.Player.ActivateInfiniLightning();
		csGameManager.PlayerCrystalsSpent += csGameManager.LightningPurchaseCost;
		UpdateCurrencyCounter();
		StartCoroutine("AnimateCurrencyCounter");
		csGameManager.InAppPurchasesThisSession++;
		csGameManager.TrackEvent("Purchased Lightning", true);
		
		UpdatePurchaseButtons();			
		SelrolinGUIInterpolation.InterpolateGUI(Lightning_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.2f);
		SelrolinGUIInterpolation.InterpolateGUI(Lightning_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(2, 0, 0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(Lightning_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 0.3f);
		
		float startTime = Time.realtimeSinceStartup;
  		float realTime = Time.realtimeSinceStartup - startTime;
   		while (realTime < 0.5f)
		{
			realTime = Time.realtimeSinceStartup - startTime;
			yield return null;
		}
		
		SelrolinGUIInterpolation.InterpolateGUI(Lightning_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(Lightning_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
		
		isConfirmingPickupPurchase = "no";
		DisablePurchaseDialogue();
		yield break;
	}

    /// <summary>
    /// attempt to use up crystals to purchase welk hat
    /// </summary>
	IEnumerator PurchaseWelkHat()
	{
		// Same flow for the welk hat power and its cost.
		isConfirmingPickupPurchase = "pending";

		csGameManager.PlaySound(csGameManager.sPurchase, Vector3.zero);
		
		DidPurchaseWelkHat = true;
		
		csGameManager.Player.ActivateInfiniWelkUniform();
		csGameManager.PlayerCrystalsSpent += csGameManager.WelkHatPurchaseCost;
		UpdateCurrencyCounter();
		StartCoroutine("AnimateCurrencyCounter");
		csGameManager.InAppPurchasesThisSession++;
		csGameManager.TrackEvent("Purchased Welk Hat", true);
		
		UpdatePurchaseButtons();
		SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.2f);
		SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(2, 0, 0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 0.3f);
		
		float startTime = Time.realtimeSinceStartup;
  		float realTime = Time.realtimeSinceStartup - startTime;
   		while (realTime < 0.5f)
		{
			realTime = Time.realtimeSinceStartup - startTime;
			yield return null;
		}
		
		SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
		
		isConfirmingPickupPurchase = "no";
		DisablePurchaseDialogue();
		yield break;
	}

    /// <summary>
    /// attempt to use up crystals to purchase MightyMuck
    /// </summary>
	IEnumerator PurchaseMightyMuck()
	{
		// Sets all four flags, so every slot shows as selected after this purchase.
		isConfirmingPickupPurchase = "pending";

		csGameManager.PlaySound(csGameManager.sPurchase, Vector3.zero);
		
		DidPurchaseFlash = true;
		DidPurchaseGhost = true;
		DidPurchaseRampage = true;
		DidPurchaseWelkHat = true;
		
		csGameManager.Player.ActivateMightyMuck();
		csGameManager.PlayerCrystalsSpent += csGameManager.MightyMuckPurchaseCost;
		UpdateCurrencyCounter();
		StartCoroutine("AnimateCurrencyCounter");
		csGameManager.InAppPurchasesThisSession++;
		csGameManager.TrackEvent("Purchased Mighty Muck", true);

		UpdatePurchaseButtons();
		// Only the welk hat slot is animated for this purchase.
		SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.2f);
		SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(2, 0, 0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 0.3f);
		
		float startTime = Time.realtimeSinceStartup;
  		float realTime = Time.realtimeSinceStartup - startTime;
   		while (realTime < 0.5f)
		{
			realTime = Time.realtimeSinceStartup - startTime;
			yield return null;
		}
		
		SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
		
		isConfirmingPickupPurchase = "no";
		DisablePurchaseDialogue();
		yield break;
	}

    /// <summary>
    /// updates the lit up render traits of the purchase buttons
    /// </summary>
	public static void UpdatePurchaseButtons()
	{
		// Each slot has three states. It is lit when affordable and not yet bought, selected with
		// its cost hidden once bought (this wins regardless of balance), and dimmed otherwise. For
		// example, 10 crystals and a cost of 8 with no purchase gives the lit state.
		if (csGameManager.PlayerCrystals >= csGameManager.LightningPurchaseCost && !DidPurchaseFlash)
		{				
			Lightning_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG);
			Lightning_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LightningBolt);
			Lightning_Cost.SetAlpha(1);
		}
		else if (DidPurchaseFlash)
		{
			Lightning_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG);
			Lightning_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LightningBolt);
			Lightning_Cost.SetAlpha(0);
		}
		else
		{
			Lightning_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
			Lightning_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LightningBoltDimmed);
			Lightning_Cost.SetAlpha(1);
		}
		
		if (csGameManager.PlayerCrystals >= csGameManager.GhostPurchaseCost && !DidPurchaseGhost)
		{				
			Ghost_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG);
			Ghost_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Ghost);
			Ghost_Cost.SetAlpha(1);
		}
		else if (DidPurchaseGhost)
		{
			Ghost_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG);
			Ghost_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Ghost);
			Ghost_Cost.SetAlpha(0);
		}
		else
		{
			Ghost_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
			Ghost_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Ghost);
			// The ghost image uses the same art in all three states; only the background changes.
			Ghost_Cost.SetAlpha(1);
		}
		
		if (csGameManager.PlayerCrystals >= csGameManager.BeakerPurchaseCost && !DidPurchaseRampage)
		{				
			Beaker_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG);
			Beaker_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Rampage);
			Beaker_Cost.SetAlpha(1);
		}
		else if (DidPurchaseRampage)
		{
			Beaker_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG);
			Beaker_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Rampage);
			Beaker_Cost.SetAlpha(0);
		}
		else
		{
			Beaker_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
			Beaker_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_RampageDimmed);
			Beaker_Cost.SetAlpha(1);
		}
		
		// This slot's affordability is judged against MightyMuckPurchaseCost.
		if (csGameManager.PlayerCrystals >= csGameManager.MightyMuckPurchaseCost && !DidPurchaseWelkHat)
		{				
			WelkHat_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG);
			WelkHat_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_WelkHat);
			WelkHat_Cost.SetAlpha(1);
		}
		else if (DidPurchaseWelkHat)
		{
			WelkHat_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG);
			WelkHat_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_WelkHat);
			WelkHat_Cost.SetAlpha(0);
		}
		else
		{
			WelkHat_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
			WelkHat_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_WelkHatDimmed);
			WelkHat_Cost.SetAlpha(1);
		}
	}

	public void DisablePurchaseDialogue()
	{
	}
}
