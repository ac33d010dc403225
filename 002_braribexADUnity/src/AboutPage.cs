/*
 * Builds and runs a two-page swipeable info screen on its own sprite layer. Static Setup loads the
 * materials, creates the sprites and panels and returns the layer. Redraw places the fixed items
 * and UpdateIcons places the paged content, both reading the shared static scroll offset TouchX.
 * Once the component wakes, a coroutine runs each frame at end of frame: it handles the back keys,
 * lets DoClick turn presses into taps or drags, then eases TouchX toward the nearest page. Setup
 * must run before the first update, because the update reads the sprites it creates.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class AboutPage : MonoBehaviour
{
	/// <summary>
	/// Number of swipeable pages, reset to 2 by Setup; it sizes the panel and dot dictionaries, the
	/// dot layout and the scroll clamps.
	/// </summary>
	public static int TotalPages = 2;
	/// <summary>
	/// Fraction of screen width used as one page's width in scroll math; on a 1000-pixel screen a
	/// page is 800 pixels, so page a is centred when TouchX is -800*a.
	/// </summary>
	public static float dMod = 0.8f; 
	
	public static Sprite BG, ButtonBack, ImgActivePage, TitleCritter, TitleEscape;
	public static Sprite EA_About, EA_TermsText, EA_EULA, EA_PrivacyPolicy, EA_TOS, EA_Warning;
	public static Sprite Credits_ProducedBySelrolin, Credits_Names1, Credits_Names2;
	public static Sprite Selrolin_Logo, Selrolin_DevelopedText, Selrolin_PrivacyPolicy;
	public static Sprite EvroTro_Logo, EvroTro_Critters;
	public static Sprite Social_Critter, Social_Facebook, Social_Twitter, Social_Youtube, Social_BeSocial;
	/// <summary>
	/// Keyed by page index 0..TotalPages-1 and filled once in Setup; Redraw and UpdateIcons index
	/// them directly, so a missing key throws.
	/// </summary>
	public static Dictionary<int, Sprite> InactivePages;
	public static Dictionary<int, GUIPanel> Panels;
	public static int HUDLayer;
	
	/// <summary>
	/// Index of the page nearest the current scroll, kept as a rounded float so it can feed the dot
	/// position formula directly.
	/// </summary>
	public static float activePage;
	/// <summary>
	/// TouchX is the horizontal scroll offset in pixels added to every paged sprite; TouchXAccel
	/// holds the last drag direction (1 for finger moving left, -1 for right); lastDistance is the
	/// previous frame's snap distance.
	/// </summary>
	public static float TouchX, TouchXAccel, lastDistance;
	public static bool Holding;
	protected bool introStep1Done, introStep2Done, introStep3Done;
	protected float startTime;
	/// <summary>
	/// Seconds the pointer has stayed down, reset to zero on any frame where it was not held on
	/// both this frame and the last.
	/// </summary>
	public static float HoldCounter;
	public static float TimeStarted;
	
	/// <summary>
	/// Loads the background and the language-specific atlases, then creates each sprite on a new
	/// layer and sets its atlas rectangle; screen placement is left to the closing Redraw call.
	/// Calling it again adds another layer and replaces the static references.
	/// </summary>
	public static int Setup()
	{
		TotalPages = 2;
		
		Material material = Resources.Load("GUI/Materials/Backgrounds/mStoreBG") as Material;
		
		Material mAboutAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mAboutAtlas_" + csGameManager.CurrentLanguage) as Material;
		Material mSocialAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mSocialAtlas_" + csGameManager.CurrentLanguage) as Material;
		
		
		// The local shadows the static field, so it is copied across before use; callers receive
		// the same index as the return value.
		int HUDLayer = SpriteCollection.AddLayer();
		AboutPage.HUDLayer = HUDLayer;
		
		BG = new Sprite(material);
		SpriteCollection.PushBack(HUDLayer, BG);
		BG.TexturePosition = new Rect(0, 0, 1024, 1024);
		
		InactivePages = new Dictionary<int, Sprite>();
		Panels = new Dictionary<int, GUIPanel>();
		
		{
			GUIPanel panel;
			Sprite sprite;
			for(int i = 0; i < TotalPages; i++)
			{
				// Each page gets a translucent backing panel and a dark page dot.
				panel = new GUIPanel(HUDLayer, mAboutAtlas, GUIAtlas.AboutAtlas_9SLICE_Standard);
				Panels.Add(i, panel);
				
				sprite = new Sprite(mAboutAtlas);
				SpriteCollection.PushBack(HUDLayer, sprite);
				sprite.TexturePosition = new Rect(GUIAtlas.AboutAtlas_GRAPHIC_PageDotBlack);
				InactivePages.Add(i, sprite);
			}
		}
		
		EA_About = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, EA_About);
		EA_About.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_AboutHeading);
  		
		EA_TermsText = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, EA_TermsText);
		EA_TermsText.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_TermsOfService);
		
		EA_EULA = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, EA_EULA);
		EA_EULA.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_EulaButton);
		
		EA_PrivacyPolicy = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, EA_PrivacyPolicy);
		EA_PrivacyPolicy.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_PrivacyPolicyButton);
		
		EA_TOS = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, EA_TOS);
		EA_TOS.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_ByPurchasingYouAgree);
		
		EA_Warning = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, EA_Warning);
		EA_Warning.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_TappingWillExitGame);
		
		
		Credits_ProducedBySelrolin = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, Credits_ProducedBySelrolin);
		Credits_ProducedBySelrolin.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_ProducedByTorlaNex);
		
		Credits_Names1 = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, Credits_Names1);
		Credits_Names1.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_Credits1);
		
		Credits_Names2 = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, Credits_Names2);
		Credits_Names2.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_Credits2);
		
		
		Selrolin_Logo = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, Selrolin_Logo);
		Selrolin_Logo.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_TorlaNexSmall);
		
		Selrolin_DevelopedText = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, Selrolin_DevelopedText);
		Selrolin_DevelopedText.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_DevelopedTorlaNexPublishedZalrizo);
		
		Selrolin_PrivacyPolicy = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, Selrolin_PrivacyPolicy);
		Selrolin_PrivacyPolicy.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_PrivacyPolicy);
  
  
		EvroTro_Logo = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, EvroTro_Logo);
		EvroTro_Logo.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_EvroTro);
		
		EvroTro_Critters = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, EvroTro_Critters);
		EvroTro_Critters.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_CrittersWereHarmed);
  
  
		Social_Critter = new Sprite(mSocialAtlas);
		SpriteCollection.PushBack(HUDLayer, Social_Critter);	
		Social_Critter.TexturePosition = new Rect(GUIAtlas.SocialAtlas_Graphic_Critter);
		
		Social_Facebook = new Sprite(mSocialAtlas);
		SpriteCollection.PushBack(HUDLayer, Social_Facebook);
		Social_Facebook.TexturePosition = new Rect(GUIAtlas.SocialAtlas_Graphic_Facebook);
		
		Social_Twitter = new Sprite(mSocialAtlas);
		SpriteCollection.PushBack(HUDLayer, Social_Twitter);
		Social_Twitter.TexturePosition = new Rect(GUIAtlas.SocialAtlas_Graphic_Twitter);
  
		Social_Youtube = new Sprite(mSocialAtlas);
		SpriteCollection.PushBack(HUDLayer, Social_Youtube);
		Social_Youtube.TexturePosition = new Rect(GUIAtlas.SocialAtlas_Graphic_Youtube);
		
		Social_BeSocial = new Sprite(mSocialAtlas);
		SpriteCollection.PushBack(HUDLayer, Social_BeSocial);
		Social_BeSocial.TexturePosition = new Rect(GUIAtlas.SocialAtlas_Text_BeSocial);
  
  
		TitleCritter = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, TitleCritter);
		TitleCritter.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_CritterTitle);
		
		TitleEscape = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, TitleEscape);
		TitleEscape.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_EscapeTitle);  
  
  
		ButtonBack = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, ButtonBack);	
		ButtonBack.TexturePosition = new Rect(GUIAtlas.AboutAtlas_GRAPHIC_BackButton);
		
		// Light dot marking the current page; UpdateIcons places it over one of the dark dots'
		// slots.
		ImgActivePage = new Sprite(mAboutAtlas);
		SpriteCollection.PushBack(HUDLayer, ImgActivePage);	
		ImgActivePage.TexturePosition = new Rect(GUIAtlas.AboutAtlas_GRAPHIC_PageDotLight);
  
		// Start of the visit, read by Close to report time spent on this screen.
		TimeStarted = Time.time;
  
		// Keeps the scroll offset left from a previous visit unless ResetPositions ran first; this
		// divides by full screen width, while DoUpdate divides by the dMod page width.
		activePage = Mathf.Round(Mathf.Abs(TouchX) / Screen.width);
		Holding = false;
		
		Redraw(Screen.width, Screen.height);
		return HUDLayer;
	}
	
	/// <summary>
	/// Places items that do not scroll: the full-screen background, the two title halves meeting at
	/// the centre, the back button near the bottom-left corner and the page dots along the bottom,
	/// all scaled by the atlas aspect factors; it then lays out the paged content.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float Width = screenWidth;
		float Height = screenHeight;
		float WidthHalf = Width / 2.0f;
		
		float AspectX = GUIAtlas.AspectMod.x;
		float AspectY = GUIAtlas.AspectMod.y;
  
  
		BG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
    	
		// The first title ends 20 scaled pixels left of centre and the second starts 20 right of
		// it, leaving a 40-pixel gap.
		TitleCritter.ScreenPosition = new Rect(WidthHalf - (TitleCritter.TexturePosition.width + 20) * AspectX, 25 * AspectY, TitleCritter.TexturePosition.width * AspectX, TitleCritter.TexturePosition.height * AspectY); 	
		TitleEscape.ScreenPosition = new Rect(WidthHalf + 20 * AspectX, 25 * AspectY, TitleEscape.TexturePosition.width * AspectX, TitleEscape.TexturePosition.height * AspectY); 	
     	
		// Centres the back button on the point 70 scaled pixels from the left and bottom edges.
		ButtonBack.ScreenPosition = new Rect((70 - ButtonBack.TexturePosition.width * 0.5f) * AspectX, Height - (70 + ButtonBack.TexturePosition.height * 0.5f) * AspectY, ButtonBack.TexturePosition.width * AspectX, ButtonBack.TexturePosition.height * AspectY);
		
		for(int i = 0; i < TotalPages; i++)
		{
			// Dots are 40 scaled pixels apart and shifted left 12; with two pages the dot for
			// index 0 lands at WidthHalf+8*AspectX and index 1 at WidthHalf-32*AspectX.
			InactivePages[i].ScreenPosition = new Rect(WidthHalf - ((i + 1) - TotalPages * 0.5f - 0.5f) * 40 * AspectX - 12 * AspectX, Height - 25 * GUIAtlas.AspectY, 18 * AspectX, 18 * AspectY);
		}
		
		UpdateIcons();
	}
	
	/// <summary>
	/// Lays out page content: each item on page a is offset by TouchX plus a page widths, so
	/// scrolling only changes TouchX and calls this again. A positive baseY lifts an item above the
	/// centre line and a negative one lowers it.
	/// </summary>
	public static void UpdateIcons()
	{
		float Width = Screen.width;
		float WidthMod = Width * dMod;
		float Height = Screen.height;	
		float WidthHalf = Width * 0.5f;
		// Content centre sits 10 pixels below the screen's middle.
		float HeightHalf = Height * 0.5f + 10;
		float AspectX = GUIAtlas.AspectMod.x;
		float AspectY = GUIAtlas.AspectMod.y;
        
		int a = 0;
		float baseY = 0;
		
		a = 0;
		Sprite sprite = EA_About;
		baseY = 160;
		sprite.ScreenPosition = new Rect(TouchX + WidthMod * a + WidthHalf - sprite.TexturePosition.width * 0.5f * AspectX, HeightHalf - (sprite.TexturePosition.height * 0.5f + baseY) * AspectY, sprite.TexturePosition.width * AspectX, sprite.TexturePosition.height * AspectY);
		sprite = Selrolin_PrivacyPolicy;
		baseY = -170;
		sprite.ScreenPosition = new Rect(TouchX + WidthMod * a + WidthHalf - sprite.TexturePosition.width * 0.5f * AspectX, HeightHalf - (sprite.TexturePosition.height * 0.5f + baseY) * AspectY, sprite.TexturePosition.width * AspectX, sprite.TexturePosition.height * AspectY);
		
		// Backing panel for page 0, drawn at 35% opacity and shifted 35 scaled pixels down from
		// the content centre.
		Panels[a].SetSize(new Vector2(500 * AspectX, 420 * AspectY));
		Panels[a].SetPosition(new Vector2(TouchX + WidthMod * a + WidthHalf, HeightHalf + 35 * AspectY));
		Panels[a].SetAlpha(0.35f);
		
		a = 1;
		
		sprite = Social_Critter;
		baseY = -80;
		// The -10 nudges this graphic 10 scaled pixels right of centre.
		sprite.ScreenPosition = new Rect(TouchX + WidthMod * a + WidthHalf - (sprite.TexturePosition.width * 0.5f - 10) * AspectX, HeightHalf - (sprite.TexturePosition.height * 0.5f + baseY) * AspectY, sprite.TexturePosition.width * AspectX, sprite.TexturePosition.height * AspectY);
		
		sprite = Social_Facebook;
		baseY = 110;
		sprite.ScreenPosition = new Rect(TouchX + WidthMod * a + WidthHalf - sprite.TexturePosition.width * 0.5f * AspectX, HeightHalf - (sprite.TexturePosition.height * 0.5f + baseY) * AspectY, sprite.TexturePosition.width * AspectX, sprite.TexturePosition.height * AspectY);
		
		sprite = Social_Twitter;
		baseY = 70;
		// The two icons on this row sit 150 scaled pixels left and right of centre.
		sprite.ScreenPosition = new Rect(TouchX + WidthMod * a + WidthHalf - (sprite.TexturePosition.width * 0.5f + 150) * AspectX, HeightHalf - (sprite.TexturePosition.height * 0.5f + baseY) * AspectY, sprite.TexturePosition.width * AspectX, sprite.TexturePosition.height * AspectY);
		
		sprite = Social_Youtube;
		baseY = 70;
		sprite.ScreenPosition = new Rect(TouchX + WidthMod * a + WidthHalf - (sprite.TexturePosition.width * 0.5f - 150) * AspectX, HeightHalf - (sprite.TexturePosition.height * 0.5f + baseY) * AspectY, sprite.TexturePosition.width * AspectX, sprite.TexturePosition.height * AspectY);
		
		sprite = Social_BeSocial;
		baseY = -180;
		sprite.ScreenPosition = new Rect(TouchX + WidthMod * a + WidthHalf - sprite.TexturePosition.width * 0.5f * AspectX, HeightHalf - (sprite.TexturePosition.height * 0.5f + baseY) * AspectY, sprite.TexturePosition.width * AspectX, sprite.TexturePosition.height * AspectY);
		
		Panels[a].SetSize(new Vector2(490 * AspectX, 400 * AspectY));
		Panels[a].SetPosition(new Vector2(TouchX + WidthMod * a + WidthHalf, HeightHalf + 45 * AspectY));
		Panels[a].SetAlpha(0.35f);
		
		// With two pages, activePage 0 gives WidthHalf-32*AspectX and 1 gives WidthHalf+8*AspectX,
		// so the light dot covers one dark dot's slot.
		ImgActivePage.ScreenPosition = new Rect(WidthHalf - (TotalPages * 0.5f - activePage - 0.5f) * 40 * AspectX - 12 * AspectX, Height - 25 * GUIAtlas.AspectY, 18 * AspectX, 18 * AspectY);
	}
	
	/// <summary>
	/// Reports the seconds since Setup as a tracked event when leaving the screen.
	/// </summary>
	public static void Close()
	{
		csGameManager.TrackEvent("Time Logged In Media Menu", Time.time - TimeStarted, true);
	}

	/// <summary>
	/// Scrolls back to the first page; takes effect at the next Setup or update.
	/// </summary>
	public static void ResetPositions()
	{
		activePage = 0;
		TouchX = 0;
	}

	private void Awake()
	{
		startTime = 0;
		StartCoroutine(CoroutineUpdate());
	}
  
	/// <summary>
	/// Runs once per frame after rendering for as long as the component is enabled and alive; the
	/// loop never ends by itself.
	/// </summary>
	IEnumerator CoroutineUpdate()
	{	
		while(true)
		{
			yield return new WaitForEndOfFrame();	
			DoUpdate();
			HandleIntroAnimations();
		}
	}
  
	void DoUpdate()
	{
		// The back key leaves for the start menu and skips drag and snap for this frame.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			csGameManager.DisplayMenu("StartMenu");
			return;
		}
		if(Input.GetKeyDown(KeyCode.Menu))
		{
			return;
		}
		
		float Width = Screen.width * dMod;
		
		// Cleared each frame so only a drag seen by DoClick this frame counts as holding; the
		// mouse state is saved after DoClick so it can compare this frame with the last.
		Holding = false;
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);		
		DoClick();
		mouseDownLastFrame = mouseDownThisFrame;
		
		// Distance is how far the scroll is past the last page boundary. With Width 800, TouchX
		// -300 gives 300; after a leftward drag (TouchXAccel 1) past 20% it becomes -500, pulling
		// TouchX on to -800, otherwise it stays 300 and pulls back to 0. A positive TouchX gives a
		// negative remainder, pulling back to 0.
		float Distance = -TouchX % Width;
		if(Distance > Width * 0.2f && TouchXAccel > 0 && TouchX > (TotalPages - 1) * -Width)
		{
			Distance = (Width - Distance) * -1;
		}
		// After a rightward drag the scroll still moves forward if it is past 80% of a page, e.g.
		// TouchX -700 gives 700, turned into -100.
		if(Distance > Width * 0.8f && TouchXAccel < 0)
		{
			Distance = (Width - Distance) * -1;
		}	
    
		activePage = Mathf.Round(Mathf.Abs(TouchX) / Width);
		
		if(!Holding)
		{
			// Eases toward the target at five times the remaining distance per second, so motion
			// slows as it nears.
			TouchX += Distance * Time.deltaTime * 5;
			
			// Within a pixel, snaps exactly to a multiple of the page width so the easing ends.
			if(Mathf.Abs(Distance) < 1)
			{
				TouchX = Mathf.Round(TouchX / Width) * Width;
			}
		}

		// Re-laying the sprites is skipped once the scroll has settled and nothing is held.
		if(Holding || Distance != lastDistance)
		{
			UpdateIcons();
		}
		
		lastDistance = Distance;
	}

	/// <summary>
	/// mouseDown and mouseUp are the press and release points for tap tests; mouseHold is the
	/// previous frame's pointer position, used for drag deltas.
	/// </summary>
	protected Vector2 mouseDown, mouseUp, mouseHold;
	protected bool mouseDownLastFrame, mouseDownThisFrame;
  
	/// <summary>
	/// Turns pointer state into taps and drags, using top-left-origin coordinates so they compare
	/// with sprite ScreenPosition rectangles. A tap fires only when press and release both fall
	/// inside the same sprite's rectangle.
	/// </summary>
	public void DoClick()
	{
		float FingerXPos = (Input.mousePosition.x);
		float FingerYPos = (Screen.height - Input.mousePosition.y);
		
		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseHold = new Vector2(FingerXPos, FingerYPos);
			mouseDown = new Vector2(FingerXPos, FingerYPos);
		}
		if(mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(FingerXPos, FingerYPos);
			
			// The link opens only for presses shorter than one second; HoldCounter still holds the
			// full press time here because it is reset later in this call.
			if(HoldCounter < 1)
			{ 
				if(Selrolin_PrivacyPolicy.ScreenPosition.Contains(mouseDown))
				{
					if(Selrolin_PrivacyPolicy.ScreenPosition.Contains(mouseUp))
					{
						Application.OpenURL("http://www.studio.example/privacypolicy.html");
					}
				}
			}
			
			if(ButtonBack.ScreenPosition.Contains(mouseDown))
			{
				if(ButtonBack.ScreenPosition.Contains(mouseUp))
				{
					StartCoroutine("BackHit");
				}
			}
		}
		// Movement counts as a drag only after 0.05 seconds held, so a quick tap does not scroll.
		if(mouseDownLastFrame && mouseDownThisFrame)
		{
			if(HoldCounter > 0.05f)
			{
				float Width = Screen.width * dMod;
				
				// Finger movement since the last frame, because mouseHold is refreshed at the end
				// of every call.
				float deltaX = mouseHold.x - FingerXPos;
				
				TouchX -= deltaX;
				
				// Clamps overscroll to 48% of a page beyond either end; with two pages and Width
				// 800 the range is -1184 to 384.
				if(TouchX > Width * 0.48f)
				{
					TouchX = Width * 0.48f;
				}
				if(TouchX < (TotalPages - 0.52f) * Width * -1)
				{
					TouchX = (TotalPages - 0.52f) * Width * -1;
				}
				if(deltaX > 0)
				{
					TouchXAccel = 1;
				}
				else if(deltaX < 0)
				{
					TouchXAccel = -1;
				}
				
				Holding = true;
			}
			
			HoldCounter += Time.deltaTime;
		}
		else
		{
			HoldCounter = 0;
			Holding = false;
		}
		
		mouseHold = new Vector2(FingerXPos, FingerYPos);
	}
	
	/// <summary>
	/// Each of these three handlers only writes a log line.
	/// </summary>
	public void OnMobageLegalDismiss()
	{
		Debug.Log("Mobage Legal(TOS) UI Dismissed");
	}
	public void OnMobageAgreementDismiss()
	{
		Debug.Log("Mobage Agreement(EULA) UI Dismissed");
	}
	public void OnMobageContactDismiss()
	{
		Debug.Log("Mobage Contact UI Dismissed");
	}
	
	/// <summary>
	/// Plays a scale effect on the back button and a click sound, then waits 0.4 seconds so they
	/// can be seen before switching to the start menu.
	/// </summary>
	IEnumerator BackHit()
	{
    SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, 
                                     SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
                                    new Vector3(1,0,0), 
                                     new Vector3(1,0,0), 2);
		
		
		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
		
		yield return new WaitForSeconds(0.4f);
		csGameManager.DisplayMenu("StartMenu");
	}
	
	/// <summary>
	/// A startTime of 0 marks the first call; the first step's flag is set once 0.1 seconds of real
	/// time have passed, using unscaled time so a changed time scale does not affect it.
	/// </summary>
	public void HandleIntroAnimations()
	{
		if(startTime == 0)
		{
			startTime = Time.realtimeSinceStartup;
		}
		
		float timeElapsed = Time.realtimeSinceStartup - startTime;
    
    if(timeElapsed > 0.1f && !introStep1Done)
    {
      introStep1Done = true;
    }
	}
}
