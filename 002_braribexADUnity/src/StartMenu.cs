/*
 * Runs the title screen: static Setup loads the intro prefab and a language-specific atlas
 * material, creates every button sprite on one new sprite layer and places them with Redraw. The
 * component instance then drives input: Awake starts a coroutine that calls DoUpdate once per
 * frame, which tracks left-button press and release edges and lets DoClick hit-test both points
 * against the sprites' screen rectangles, starting menu, sound and animation coroutines. Setup
 * must run before that loop handles a click, since the click code reads the static sprites it
 * creates. Close destroys the intro object and the particle system.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartMenu : MonoBehaviour
{
    /// <summary>
    /// Sprites are static so static Setup and Redraw can build and place them while the instance's
    /// click code hit-tests the same objects; all of them share one material and one layer.
    /// </summary>
    public static Sprite ButtonPlay;
    public static Sprite StartMenuBG = null;
    public static Sprite ButtonInfo;
    public static Sprite ButtonMedia;
    public static Sprite ButtonOptions;
    public static Sprite ButtonCrystal;
    public static Sprite ButtonGear;
    public static Sprite ButtonStore;
    public static Sprite AdExclamation;
    public static Sprite GearExclamation;
    public static Sprite NoMoreAds;
    public static Sprite StoreButton;
    public static List<Sprite> Particles;
    public static Sprite IntroBG;
    /// <summary>
    /// When true, Setup makes IntroBG opaque and DoUpdate fades it out, setting this back to false
    /// once the alpha reaches zero.
    /// </summary>
    public static bool UseIntroBG = false;
    public static GameObject Intro;
    
    public static float TimeStarted = 0;

    /// <summary>
    /// Setup sets these to 0 and 120, and the inverse to 1 / 120, about 0.0083.
    /// </summary>
    public static float ButtonGearX;
    public static float ButtonGearXLimit;
    public static float ButtonGearXLimitInv;
    public static bool ButtonGearAnimate;
    /// <summary>
    /// Chooses the direction of the next gear animation: false grows the other buttons from 0.3 to
    /// full scale, true shrinks them to 0.3; AnimateButtonGear flips it on each run.
    /// </summary>
    public static bool ButtonGearAnimateOut;

    /// <summary>
    /// Press and release points in top-left-origin screen coordinates; a button fires only when
    /// both fall inside its rectangle.
    /// </summary>
    protected Vector2 mouseDown;
    protected Vector2 mouseUp;

    /// <summary>
    /// Left-button state of the previous and current frame; comparing them gives the press and
    /// release edges.
    /// </summary>
    protected bool mouseDownLastFrame = false;
    protected bool mouseDownThisFrame = false;

    public static bool MobageOptionsOpened = false;

    /// <summary>
    /// Set by ShowAdExclamation and reset by Setup; the once-per-second loops only re-animate an
    /// exclamation while its flag is true.
    /// </summary>
    public static bool IsShowingAdExclamation = false;
    public static bool IsShowingGearExclamation = false;

    /// <summary>
    /// Points at the last component that ran Awake or Start.
    /// </summary>
    public static StartMenu StartMenuInstance;

    /// <summary>
    /// Keeps gear taps that arrive during the 0.5 s gear animation from starting a second one.
    /// </summary>
    protected bool isAnimatingGear = false;
    protected bool isAnimatingMobage = false;
    
	/// <summary>
	/// Returns the index of the layer it creates. Statics keep their values between calls, so each
	/// call resets the flags and rebuilds every sprite.
	/// </summary>
	public static int Setup()
	{
        // The instance is kept so Close can destroy it.
        Intro = (GameObject)GameObject.Instantiate(Resources.Load("Intros/MainIntro"));

	    // The path embeds the language twice, e.g. language "en" gives
	    // "GUI/Materials/en/mTitleAtlas_en"; the as-cast yields null if the asset is not a
	    // Material.
	    Material material = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mTitleAtlas_" + csGameManager.CurrentLanguage) as Material;
		
		int layer = SpriteCollection.AddLayer();

        IsShowingAdExclamation = false;
        MobageOptionsOpened = false;

        ButtonPlay = new Sprite(material);
        SpriteCollection.PushBack(layer, ButtonPlay);
    	ButtonPlay.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_PlayButton);

        ButtonCrystal = new Sprite(material);
        SpriteCollection.PushBack(layer, ButtonCrystal);
        ButtonCrystal.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_CrystalButton);

        ButtonInfo = new Sprite(material);
        SpriteCollection.PushBack(layer, ButtonInfo);
        ButtonInfo.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_InfoButton);

        ButtonMedia = new Sprite(material);
        SpriteCollection.PushBack(layer, ButtonMedia);
        ButtonMedia.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_MediaButton);

        ButtonOptions = new Sprite(material);
        SpriteCollection.PushBack(layer, ButtonOptions);
        ButtonOptions.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_SettingsButton);

        ButtonStore = new Sprite(material);
        SpriteCollection.PushBack(layer, ButtonStore);
        // For this one API value the splat gets a zero rectangle, so Redraw gives it zero screen
        // size and a Rect of zero width never contains a point, which keeps the StoreHit branch in
        // DoClick from firing.
        if( csGameManager.ProductionAPI == csGameManager.ProductionAPIs.MOBAGE )
        {
            ButtonStore.TexturePosition = new Rect(0, 0, 0, 0);
        }
        else // DEFAULT
        {
            ButtonStore.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_RightCornerSplat);
        }

        AdExclamation = new Sprite(material);
        SpriteCollection.PushBack(layer, AdExclamation);
        AdExclamation.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_AdExclamation);

        ButtonGear = new Sprite(material);
        SpriteCollection.PushBack(layer, ButtonGear);
        ButtonGear.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_GearButton);

        StoreButton = new Sprite(material);
        // PushFront puts this sprite at the opposite end of the layer's list from all the others,
        // and its atlas region is given as literal pixel values.
        SpriteCollection.PushFront(layer, StoreButton);
        StoreButton.TexturePosition = new Rect(417, 128, 326, 129);
        
        GearExclamation = new Sprite(material);
        SpriteCollection.PushBack(layer, GearExclamation);
        // Reuses the ad exclamation's atlas region.
        GearExclamation.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_AdExclamation);

        NoMoreAds = new Sprite(material);
        SpriteCollection.PushBack(layer, NoMoreAds);
        NoMoreAds.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_NoMoreAds);

        ButtonGearX = 0;
        ButtonGearXLimit = 120;
        ButtonGearXLimitInv = 1 / ButtonGearXLimit;
        ButtonGearAnimate = false;
        ButtonGearAnimateOut = false;

        // Full-screen sprite; its alpha follows UseIntroBG.
        IntroBG = new Sprite(material);
        SpriteCollection.PushBack(layer, IntroBG);
        IntroBG.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_WhiteSpace);
        
        
        if( UseIntroBG )
        {
            IntroBG.Alpha = 1;
        }
        else
        {
            IntroBG.Alpha = 0;
        }

        TimeStarted = Time.time;

        // Places every sprite except AdExclamation, GearExclamation and NoMoreAds;
        // ShowAdExclamation places the ad exclamation itself.
        Redraw(Screen.width, Screen.height);

		return layer;
	}

	/// <summary>
	/// Each size is the atlas size times GUIAtlas.AspectMod; y grows downward, matching the flipped
	/// touch y in DoClick. Example: a 200×100 play region with both mods at 1 on a 1280×720 screen
	/// gives x = 640 − 100 = 540 and y = 360 − 50 + 100 = 410, so the play button sits 100 px below
	/// the centre (the 100 is not scaled).
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
    {
    	float width = screenWidth;
    	float height = screenHeight;
		float centerX = width * 0.5f;
		float centerY = height * 0.5f;

        float modX = GUIAtlas.AspectMod.x;
        float modY = GUIAtlas.AspectMod.y;
		
    	// buttons
        IntroBG.ScreenPosition = new Rect(0, 0, width, height);
        ButtonPlay.ScreenPosition = new Rect((centerX - ButtonPlay.TexturePosition.width * modX * 0.5f), (centerY - ButtonPlay.TexturePosition.height * 0.5f * modY) + 100, ButtonPlay.TexturePosition.width * modX, ButtonPlay.TexturePosition.height * modY);
        // right
        ButtonInfo.ScreenPosition = new Rect(width - ButtonInfo.TexturePosition.width * modX, 0.1f, ButtonInfo.TexturePosition.width * modX, ButtonInfo.TexturePosition.height * modY);
        // left
        ButtonMedia.ScreenPosition = new Rect(0.1f, height - ButtonMedia.TexturePosition.height * modY, ButtonMedia.TexturePosition.width * modX, ButtonMedia.TexturePosition.height * modY);
        
        // rght alignment
        ButtonOptions.ScreenPosition = new Rect(width - ButtonOptions.TexturePosition.width * 1 * modX, height - ButtonOptions.TexturePosition.height * 1 * modY, ButtonOptions.TexturePosition.width * modX, ButtonOptions.TexturePosition.height * modY);
        // Top-left corner, while Info takes the top-right corner, Media the bottom-left and
        // Options the bottom-right.
        ButtonCrystal.ScreenPosition = new Rect(0.1f, 0.1f, ButtonCrystal.TexturePosition.width * modX, ButtonCrystal.TexturePosition.height * modY);
        // Horizontally centred and flush with the bottom edge.
        ButtonGear.ScreenPosition = new Rect(centerX - ButtonGear.TexturePosition.width * modX * 0.5f, height - ButtonGear.TexturePosition.height * modY, ButtonGear.TexturePosition.width * modX, ButtonGear.TexturePosition.height * modY);
        // the splat in the top right corner behind the info button, the store button at the top
        ButtonStore.ScreenPosition = new Rect(width - ButtonStore.TexturePosition.width * modX, 0.1f, ButtonStore.TexturePosition.width * modX, ButtonStore.TexturePosition.height * modY);
        // Horizontally centred at the top; Redraw places ButtonStore at the same corner as
        // ButtonInfo.
        StoreButton.ScreenPosition = new Rect(centerX - StoreButton.TexturePosition.width * modX * 0.5f, 0.1f, StoreButton.TexturePosition.width * modX, StoreButton.TexturePosition.height * modY);
	}

    /// <summary>
    /// Places the exclamation at a fixed offset from the bottom-left, scaled by AspectMod; with
    /// both mods at 1 on a 720-high screen its top-left is (97, 608). It then scales in from 0 to 1
    /// over one second.
    /// </summary>
    public static void ShowAdExclamation()
    {
        float modX = GUIAtlas.AspectMod.x;
        float modY = GUIAtlas.AspectMod.y;
        float height = Screen.height;

        IsShowingAdExclamation = true;
        AdExclamation.ScreenPosition = new Rect(97 * modX, height - 112 * modY, AdExclamation.TexturePosition.width * modX, AdExclamation.TexturePosition.height * modY);
        SelrolinGUIInterpolation.InterpolateGUI(AdExclamation, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.0f);
    }

    /// <summary>
    /// Safe to call even if Setup never ran or the particle system was never made, as both
    /// references are null-checked.
    /// </summary>
    public static void Close()
    {
        if (Intro != null)
            Destroy(Intro);

        if (StartMenu.snowParticles != null)
            StartMenu.snowParticles.Destroy();
    }

	/// <summary>
	/// Nothing here creates it; Close destroys it if some other code has set it.
	/// </summary>
	public static SelrolinParticle2dSystem snowParticles = null;

    // handle animations, etc...
    // handle touch event

    void Awake()
    {
        // The update coroutine lives as long as this component, so DoUpdate runs without an Update
        // method.
        StartMenuInstance = this;
        StartCoroutine(CoroutineUpdate());
        return;
    }

    void Start()
    {
        StartMenuInstance = this;

        Debug.Log("[START MENU] FLE_uniquePayingUser: " + PreviewLabs.PlayerPrefs.GetInt("FLE_uniquePayingUser"));
    }

    /// <summary>
    /// Loops forever once started: every second it plays the thump again while
    /// IsShowingAdExclamation is true and does nothing otherwise.
    /// </summary>
    IEnumerator AdExclamationLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            if (IsShowingAdExclamation == true)
            {
                SelrolinGUIInterpolation.InterpolateGUI(AdExclamation, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.0f);
            }
        }
    }

    /// <summary>
    /// Same one-second pulse as AdExclamationLoop, gated by IsShowingGearExclamation.
    /// </summary>
    IEnumerator GearExclamationLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            if (IsShowingGearExclamation == true)
            {
                SelrolinGUIInterpolation.InterpolateGUI(GearExclamation, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.0f);
            }
        }
    }


	IEnumerator CoroutineUpdate()
	{
		while (true)
		{
			// Waiting for end of frame makes DoUpdate run after all Update calls and rendering of
			// that frame.
			yield return new WaitForEndOfFrame();
			DoUpdate();
		}
	}

    void DoUpdate()
    {
        // Quitting returns before click handling and the intro fade.
        if (Input.GetKeyDown (KeyCode.Escape))
        {
            Application.Quit();
            return;
        }

        // In the frame RightControl goes down nothing is processed and mouseDownLastFrame keeps
        // its old value, so a button edge in that frame is seen one frame later.
        if (Input.GetKeyDown(KeyCode.RightControl) == true)
        {
            return;
        }

        mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);

        // DoClick must run before the next line so it compares this frame's state with the
        // previous frame's.
        DoClick();

        mouseDownLastFrame = mouseDownThisFrame;

        if (UseIntroBG == true)
        {
            if (IntroBG.Alpha > 0)
            {
                // Fades at 4 alpha units per second, so full opacity is gone in 0.25 s; at 60 fps
                // each frame removes about 0.067.
                IntroBG.Alpha = IntroBG.Alpha - Time.deltaTime * 4;

                // Clamping makes the exact zero test below succeed rather than leaving the alpha
                // slightly negative.
                if (IntroBG.Alpha < 0)
                    IntroBG.Alpha = 0;

                if (IntroBG.Alpha == 0)
                    UseIntroBG = false;
            }
        }
    }

    /// <summary>
    /// Only the press edge and the release edge do anything; a held or idle button changes nothing.
    /// </summary>
    public void DoClick()
    {
        float touchX = Input.mousePosition.x;
        // Input.mousePosition has its origin at the bottom-left, so y is flipped to match the
        // sprite rectangles; with a height of 720, a mouse y of 700 becomes 20, near the top.
        float touchY = Screen.height - Input.mousePosition.y;

        // grab the location of the first click
        if ((!mouseDownLastFrame) && (mouseDownThisFrame))
        {
            mouseDown = new Vector2(touchX, touchY);
        }

        // User has released mouse, the click is completed
        else if ((mouseDownLastFrame == true) && (mouseDownThisFrame == false))
        {
            mouseUp = new Vector2(touchX, touchY);

            // Branches are tested in order and the first match wins, so where rectangles overlap
            // the gear takes priority. A gear tap saves GEAR = 1 to prefs and hides its
            // exclamation before animating.
            if ((ButtonGear.ScreenPosition.Contains(mouseDown) == true) && (ButtonGear.ScreenPosition.Contains(mouseUp) == true))
            {
                PreviewLabs.PlayerPrefs.SetInt("GEAR", 1);
                IsShowingGearExclamation = false;
                GearExclamation.Alpha = 0;

                StartCoroutine("AnimateButtonGear");
            }
            else if ((ButtonInfo.ScreenPosition.Contains(mouseDown) == true) && (ButtonInfo.ScreenPosition.Contains(mouseUp) == true))
            {
                csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
                csGameManager.DisplayMenu("AboutPage");
            }
            else if ((ButtonOptions.ScreenPosition.Contains(mouseDown) == true) && (ButtonOptions.ScreenPosition.Contains(mouseUp) == true))
            {
                csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
                csGameManager.DisplayMenu("SettingsMenu");
            }
            else if ((ButtonMedia.ScreenPosition.Contains(mouseDown) == true) && (ButtonMedia.ScreenPosition.Contains(mouseUp) == true))
            {
                csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
                // Opens a fixed external page in the system browser.
                Application.OpenURL("http://www.baidu.com");
            }
            else if ((ButtonCrystal.ScreenPosition.Contains(mouseDown) == true) && (ButtonCrystal.ScreenPosition.Contains(mouseUp) == true))
            {
                csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);

                // The crystal button plays a short thump and a click and does nothing else.
                SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2.0f);
            }
			else if ((ButtonPlay.ScreenPosition.Contains(mouseDown) == true) && (ButtonPlay.ScreenPosition.Contains(mouseUp) == true))
			{
				// Run as a coroutine so the button animation can play before the menu changes.
				StartCoroutine("PlayHit");
			}
            else if ((StoreButton.ScreenPosition.Contains(mouseDown) == true) && (StoreButton.ScreenPosition.Contains(mouseUp) == true))
            {
                StartCoroutine("StoreButtonHit");
            }
            else if ((ButtonStore.ScreenPosition.Contains(mouseDown) == true) && (ButtonStore.ScreenPosition.Contains(mouseUp) == true))
            {
                // Only reachable when the store splat has a non-zero rectangle, i.e. for the
                // default API.
                StartCoroutine("StoreHit");
            }
        }
    }

    /// <summary>
    /// Only logs the dismissal.
    /// </summary>
    public void OnMobageCommunityDismiss()
    {
        Debug.Log ("Mobage Community UI Dismissed");
    }

    /// <summary>
    /// A call made while isAnimatingGear is set skips the whole body and just yields once. The
    /// position offsets in the two branches are exact negatives, e.g. Info moves by (120·modX,
    /// −5·modY) in one and (−120·modX, 5·modY) in the other.
    /// </summary>
    IEnumerator AnimateButtonGear()
    {
        if (!isAnimatingGear)
        {
            isAnimatingGear = true;

            float modX = GUIAtlas.AspectMod.x;
            float modY = GUIAtlas.AspectMod.y;

            if (ButtonGearAnimateOut)
            {
                SelrolinGUIInterpolation.InterpolateGUI(ButtonGear, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.0f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0.3f, 0, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0.3f, 0, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0.3f, 0, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0.3f, 0, 0), 0.5f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(120 * modX, -5 * modY, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(-120 * modX, -5 * modY, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(-235 * modX, -10 * modY, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0   * modX, -120 * modY, 0), 0.5f);
            }
            else
            {
                SelrolinGUIInterpolation.InterpolateGUI(ButtonGear, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.0f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.3f, 0, 0), new Vector3(1, 0, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.3f, 0, 0), new Vector3(1, 0, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.3f, 0, 0), new Vector3(1, 0, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.3f, 0, 0), new Vector3(1, 0, 0), 0.5f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(-120 * modX, 5 * modY, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(120 * modX, 5 * modY, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(235 * modX, 10 * modY, 0), 0.5f);
                SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0   * modX, 120 * modY, 0), 0.5f);
            }

            csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);

            // ButtonGearAnimate is only ever set true in this code.
            ButtonGearAnimate    = true;
            ButtonGearAnimateOut = !ButtonGearAnimateOut;

            // The wait matches the 0.5 s duration of the scale and position animations before
            // another gear tap is accepted.
            yield return new WaitForSeconds(0.5f);
            isAnimatingGear = false;
        }

        yield return null;
    }

    /// <summary>
    /// Plays the thump and waits; no menu is opened here.
    /// </summary>
    IEnumerator StoreButtonHit()
    {
        SelrolinGUIInterpolation.InterpolateGUI(StoreButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2.0f);
        yield return new WaitForSeconds(0.4f);
    }

    /// <summary>
    /// The 0.4 s wait lets the thump play before DisplayMenu replaces the screen.
    /// </summary>
    IEnumerator PlayHit()
    {
        SelrolinGUIInterpolation.InterpolateGUI(ButtonPlay, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2.0f);
        csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
        yield return new WaitForSeconds(0.4f);

        csGameManager.DisplayMenu("ChapterSelect");
    }

    /// <summary>
    /// Yields one frame first. With no reachable network it shows an alert and stops; otherwise it
    /// opens the store menu. Reachability only reports whether a network route exists, not whether
    /// the store responds.
    /// </summary>
    IEnumerator StoreHit()
    {
        yield return null;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            csGameManager.ShowAlert("No internet connection!", "The Store requires an internet connection, please try again later.", "Okay");
            yield break;
        }

        csGameManager.DisplayMenu("StoreMenu");
    }
}
