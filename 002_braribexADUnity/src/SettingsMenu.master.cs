/*
 * Builds and runs the settings screen: a back button, on/off choices for sound and music, and the
 * two control-scheme pictures, all drawn as sprites on one new layer. Setup creates the sprites
 * and panels, then Redraw lays them out from the screen size. UpdateButtonAlphas then shows the
 * current settings by dimming the inactive on/off label and moving the selector frame. Both read
 * the static sprites, so they must follow Setup. Each instance checks input at the end of every
 * frame and treats a press and a release inside the same target as a click. Clicks change the
 * settings on csGameManager at once and refresh the display. The back button returns to the start
 * menu after a short animation, and Close reports how long the screen was open.
 */
using System.Collections;
using UnityEngine;

public class SettingsMenu : MonoBehaviour
{
	
	/// <summary>
	/// The sprites are static so the static layout, toggle and refresh methods can reach them. They
	/// stay null until Setup runs.
	/// </summary>
	public static Sprite BG = null;
	
	public static Sprite Modal;
	public static Sprite BackButton;
	public static Sprite SettingsTitle;
	public static Sprite Option_Sound_Text;
	public static Sprite Option_Sound_On;
	public static Sprite Option_Sound_Off;
	public static Sprite Option_Sound_Bar;
	public static Sprite Option_Music_Text;
	public static Sprite Option_Music_On;
	public static Sprite Option_Music_Off;
	public static Sprite Option_Music_Bar;
	public static Sprite SetControl_Text;
	public static Sprite SetControl_Selected;
	public static Sprite SetControl_DPad;
	public static Sprite SetControl_Line;

	public static GUIPanel Panel;
	public static GUIPanel Panel2;

	/// <summary>
	/// Set in Setup; Close reports Time.time minus this value as the time spent on the screen.
	/// </summary>
	public static float TimeStarted;

	/// <summary>
	/// Press and release positions in screen coordinates with the origin at the top left; the y
	/// value is flipped in DoClick.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	
	/// <summary>
	/// Button state in the previous frame and the current one, used to find the press and release
	/// edges.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	public static int Setup()
	{
		int layer = SpriteCollection.AddLayer();
		
		Material backMat = Resources.Load("GUI/Materials/Backgrounds/mStartMenuBG") as Material;
		Material titleMat = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mTitleAtlas_" + csGameManager.CurrentLanguage) as Material;
		Material helpMat = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mHelpAtlas_" + csGameManager.CurrentLanguage) as Material;
		
		float sizeModX = GUIAtlas.AspectMod.x;
		float sizeModY = GUIAtlas.AspectMod.y;
		
		BG = new Sprite(backMat);
		SpriteCollection.PushBack(layer, BG);
		// Uses the whole 1024x1024 background texture.
		BG.TexturePosition = new Rect (0, 0, 1024, 1024);
		
		Modal = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, Modal);
		Modal.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		// The black modal at 85% opacity dims the background behind the panels.
		Modal.Alpha = .85f;


		Panel = new GUIPanel(layer, titleMat, GUIAtlas.TitleAtlas_9SLICE_Standard);
		Panel.SetSize(new Vector2(760 * sizeModX, 450 * sizeModY));
		Panel.SetAlpha(1);

		Panel2 = new GUIPanel(layer, titleMat, GUIAtlas.TitleAtlas_9SLICE_Dimmer);
		// The inner panel is inset 26 by 28 units: at AspectMod 1, 760x450 becomes 734x422.
		Panel2.SetSize(new Vector2((760 - 26) * sizeModX, (450 - 28) * sizeModY));
		Panel2.SetAlpha(1);

		BackButton = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, BackButton);
		BackButton.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton);
		
		SettingsTitle = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, SettingsTitle);
		SettingsTitle.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_SettingsTitle);
		
		Option_Sound_Text = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, Option_Sound_Text);
		Option_Sound_Text.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_Sound);
		
		Option_Sound_On = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, Option_Sound_On);
		Option_Sound_On.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_On);
		
		Option_Sound_Off = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, Option_Sound_Off);
		Option_Sound_Off.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_Off);
		
		Option_Sound_Bar = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, Option_Sound_Bar);
		Option_Sound_Bar.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_SettingsBar);
		
		Option_Music_Text = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, Option_Music_Text);
		Option_Music_Text.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_Music);
		
		Option_Music_On = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, Option_Music_On);
		Option_Music_On.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_On);
		
		Option_Music_Off = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, Option_Music_Off);
		Option_Music_Off.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_Off);
		
		Option_Music_Bar = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, Option_Music_Bar);
		Option_Music_Bar.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_SettingsBar);
		
		SetControl_Text = new Sprite(helpMat);
		SpriteCollection.PushBack(layer, SetControl_Text);
		SetControl_Text.TexturePosition = new Rect(GUIAtlas.HelpAtlas_TEXT_Controls);
		
		
		SetControl_DPad = new Sprite(helpMat);
		SpriteCollection.PushBack(layer, SetControl_DPad);
		SetControl_DPad.TexturePosition = new Rect(GUIAtlas.HelpAtlas_GRAPHIC_DPadControlPicture);
		
		SetControl_Line = new Sprite(helpMat);
		SpriteCollection.PushBack(layer, SetControl_Line);
		SetControl_Line.TexturePosition = new Rect(GUIAtlas.HelpAtlas_GRAPHIC_LineControlPicture);
		
		SetControl_Selected = new Sprite(helpMat);
		SpriteCollection.PushBack(layer, SetControl_Selected);
		SetControl_Selected.TexturePosition = new Rect(GUIAtlas.HelpAtlas_GRAPHIC_ControlSelector);
		
		TimeStarted = Time.time;

		Redraw(Screen.width, Screen.height);
		// Runs after Redraw because the selector frame copies the pictures' laid-out rectangles.
		// It also sets the label alphas to match the stored settings.
		UpdateButtonAlphas();

		return layer;
	}
	
	public static void Redraw (int screenWidth, int screenHeight)
	{
		float sw = (float)screenWidth;
		float sh = (float)screenHeight;
		
		float sw2 = sw * .5f;
		float sh2 = sh * .5f;
		
		float sizeModX = GUIAtlas.AspectMod.x;
		float sizeModY = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0,0, sw, sh);

		Modal.ScreenPosition = new Rect (0, 0, sw, sh);

		Panel.SetPosition(new Vector2(sw2, sh2 + 7f * sizeModY));
		Panel2.SetPosition(new Vector2(sw2, sh2 + 5f * sizeModY));

		// Centres the back button 70 units from the left edge and 70 from the bottom. Example: a
		// 100x100 texture, AspectMod 1 and a screen height of 768 give the rectangle (20, 648,
		// 100, 100).
		BackButton.ScreenPosition = new Rect((70 - BackButton.TexturePosition.width * .5f) * sizeModX, sh - (70 + BackButton.TexturePosition.height * .5f) * sizeModY, BackButton.TexturePosition.width * sizeModX, BackButton.TexturePosition.height * sizeModY);
		
		// The title is centred 220 units above the midline, and the "Controls" text 140 units
		// above it.
		SettingsTitle.ScreenPosition = new Rect(sw2 - SettingsTitle.TexturePosition.width * sizeModX * .5f, sh2 - (SettingsTitle.TexturePosition.height * .5f + 220) * sizeModY, SettingsTitle.TexturePosition.width * sizeModX, SettingsTitle.TexturePosition.height * sizeModY);
		
		SetControl_Text.ScreenPosition = new Rect(sw2 - SetControl_Text.TexturePosition.width * .5f * sizeModX, sh2 - (SetControl_Text.TexturePosition.height * .5f + 140) * sizeModY, SetControl_Text.TexturePosition.width * sizeModX, SetControl_Text.TexturePosition.height * sizeModY);

		// The pictures sit 20 units either side of centre, each centred vertically 20 units above
		// the midline.
		SetControl_DPad.ScreenPosition = new Rect(sw2 - (SetControl_DPad.TexturePosition.width + 20) * sizeModX, sh2 - (SetControl_DPad.TexturePosition.height * .5f + 20) * sizeModY, SetControl_DPad.TexturePosition.width * sizeModX, SetControl_DPad.TexturePosition.height * sizeModY);
		
		SetControl_Line.ScreenPosition = new Rect(sw2 + 20 * sizeModX, sh2 - (SetControl_Line.TexturePosition.height * .5f + 20) * sizeModY, SetControl_Line.TexturePosition.width * sizeModX, SetControl_Line.TexturePosition.height * sizeModY);

		// Row tops are below the midline: music at 85 units and sound at 150, so the music row is
		// drawn above the sound row.
		float off = 150f;
		
		Option_Sound_Text.ScreenPosition = new Rect(sw2 - (Option_Sound_Text.TexturePosition.width * .5f + 100f) * sizeModX, sh2 + off * sizeModY, Option_Sound_Text.TexturePosition.width * sizeModX, Option_Sound_Text.TexturePosition.height * sizeModY);
		// In each row, "On" starts at 5 units right of centre and "Off" at 90. The 4x18 bar at 75
		// units, 10 units down, separates them.
		Option_Sound_On.ScreenPosition = new Rect(sw2 + 5f * sizeModX, sh2 + off * sizeModY, Option_Sound_On.TexturePosition.width * sizeModX, Option_Sound_On.TexturePosition.height * sizeModY);
		Option_Sound_Off.ScreenPosition = new Rect(sw2 + 90f * sizeModX, sh2 + off * sizeModY, Option_Sound_Off.TexturePosition.width * sizeModX, Option_Sound_Off.TexturePosition.height * sizeModY);
		Option_Sound_Bar.ScreenPosition = new Rect(sw2 + 75f * sizeModX, sh2 + (off + 10f) * sizeModY, 4 * sizeModX, 18 * sizeModY);
		
		off = 85f;
		
		Option_Music_Text.ScreenPosition = new Rect(sw2 - (Option_Music_Text.TexturePosition.width * .5f + 100f) * sizeModX, sh2 + off * sizeModY, Option_Music_Text.TexturePosition.width * sizeModX, Option_Music_Text.TexturePosition.height * sizeModY);
		Option_Music_On.ScreenPosition = new Rect(sw2 + 5f * sizeModX, sh2 + off * sizeModY, Option_Music_On.TexturePosition.width * sizeModX, Option_Music_On.TexturePosition.height * sizeModY);
		Option_Music_Off.ScreenPosition = new Rect(sw2 + 90f * sizeModX, sh2 + off * sizeModY, Option_Music_Off.TexturePosition.width * sizeModX, Option_Music_Off.TexturePosition.height * sizeModY);
		Option_Music_Bar.ScreenPosition = new Rect(sw2 + 75f * sizeModX, sh2 + (off + 10f) * sizeModY, 4 * sizeModX, 18 * sizeModY);

	}

	/// <summary>
	/// The active choice in each pair is drawn at full opacity and the other at 0.3. Sound reads
	/// IsMuted, so "On" is bright when the sound is not muted.
	/// </summary>
	public static void UpdateButtonAlphas()
	{
		if(csGameManager.Setting_MusicEnabled)
		{
			Option_Music_On.Alpha = 1f;
			Option_Music_Off.Alpha = .3f;
		}
		else
		{
			Option_Music_On.Alpha = .3f;
			Option_Music_Off.Alpha = 1f;
		}
		
		if(!csGameManager.IsMuted)
		{
			Option_Sound_On.Alpha = 1f;
			Option_Sound_Off.Alpha = .3f;
		}
		else
		{
			Option_Sound_On.Alpha = .3f;
			Option_Sound_Off.Alpha = 1f;
		}

		// Any scheme other than JoystickFixed places the frame on the line picture.
		if(csGameManager.ControlScheme == csGameManager.ControlSchemes.JoystickFixed)
		{
			SetControl_Selected.ScreenPosition = new Rect(SetControl_DPad.ScreenPosition.x - 3 * GUIAtlas.AspectMod.x, SetControl_DPad.ScreenPosition.y, SetControl_DPad.ScreenPosition.width, SetControl_DPad.ScreenPosition.height);
		}
		else
		{
			SetControl_Selected.ScreenPosition = new Rect(SetControl_Line.ScreenPosition.x - 3 * GUIAtlas.AspectMod.x, SetControl_Line.ScreenPosition.y, SetControl_Line.ScreenPosition.width, SetControl_Line.ScreenPosition.height);
		}
	}

	public static void Close()
	{
		// Reports the seconds since Setup as a tracked event.
		csGameManager.TrackEvent("Time Logged In Options Menu", Time.time - TimeStarted, true);
	}

	private void Awake()
	{
		StartCoroutine(CoroutineUpdate());
	}

	private IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();

			DoUpdate();
		}
	}
	
	private void DoUpdate()
	{
		// Escape returns to the start menu without updating the button state.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			csGameManager.DisplayMenu("StartMenu");
			
			return;
		}
		// In the frame the middle button goes down, tracking is skipped, so the edge state from
		// the previous frame is kept.
		if(Input.GetKeyDown(KeyCode.Mouse2))
		{
			return;
		}
		
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		
		DoClick();
		
		mouseDownLastFrame = mouseDownThisFrame;
	}
	
	public void DoClick()
	{
		float x = Input.mousePosition.x;
		float y = Screen.height - Input.mousePosition.y;
		
		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(x, y);
		}
		if(mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(x, y);
			
			// Used below to enlarge the hit areas of the on/off labels.
			float sizeModX = GUIAtlas.AspectMod.x;
			float sizeModY = GUIAtlas.AspectMod.y;
			
			// Targets are tested in order (back, pictures, sound, music), and the first one that
			// holds both the press and the release handles the click.
			if(BackButton.ScreenPosition.Contains(mouseDown))
			{
				if(BackButton.ScreenPosition.Contains(mouseUp))
				{
					// The coroutine is started by its name, so this string must match the BackHit
					// method name exactly.
					StartCoroutine("BackHit");
					return;

				}
			}
			if(SetControl_DPad.ScreenPosition.Contains(mouseDown))
			{
				if(SetControl_DPad.ScreenPosition.Contains(mouseUp))
				{
					// Unlike the back button, a scheme change takes effect at once, with no
					// animation or delay.
					csGameManager.ControlScheme = csGameManager.ControlSchemes.JoystickFixed;
					UpdateButtonAlphas();
					return;

				}
			}
			if(SetControl_Line.ScreenPosition.Contains(mouseDown))
			{
				if(SetControl_Line.ScreenPosition.Contains(mouseUp))
				{
					csGameManager.ControlScheme = csGameManager.ControlSchemes.PathDrawing;
					UpdateButtonAlphas();
					return;
					
				}
			}
			
			// Each label's hit area is enlarged by 20 units on every side. Example: a 60x30 "On"
			// label at (517, 534) with AspectMod 1 gives the area (497, 514, 100, 70).
			Rect buttonPos = new Rect(Option_Sound_On.ScreenPosition.x - 20 * sizeModX, Option_Sound_On.ScreenPosition.y - 20 * sizeModY, Option_Sound_On.ScreenPosition.width + 40f * sizeModX, Option_Sound_On.ScreenPosition.height + 40 * sizeModY);
			Rect buttonPos2 = new Rect(Option_Sound_Off.ScreenPosition.x - 20 * sizeModX, Option_Sound_Off.ScreenPosition.y - 20 * sizeModY, Option_Sound_Off.ScreenPosition.width + 40f * sizeModX, Option_Sound_Off.ScreenPosition.height + 40 * sizeModY);
			if(buttonPos.Contains(mouseDown) && buttonPos.Contains(mouseUp))
			{
				ToggleSound(true);
				return;
			}
			else if(buttonPos2.Contains(mouseDown) && buttonPos2.Contains(mouseUp))
			{
				ToggleSound(false);
				return;
			}
			
			buttonPos = new Rect(Option_Music_On.ScreenPosition.x - 20 * sizeModX, Option_Music_On.ScreenPosition.y- 20 * sizeModY, Option_Music_On.ScreenPosition.width + 40f * sizeModX, Option_Music_On.ScreenPosition.height + 40 * sizeModY);
			buttonPos2 = new Rect(Option_Music_Off.ScreenPosition.x - 20 * sizeModX, Option_Music_Off.ScreenPosition.y - 20 * sizeModY, Option_Music_Off.ScreenPosition.width + 40f * sizeModX, Option_Music_Off.ScreenPosition.height + 40 * sizeModY);
			if(buttonPos.Contains(mouseDown) && buttonPos.Contains(mouseUp))
			{
				ToggleMusic(true);
				return;
			}
			else if(buttonPos2.Contains(mouseDown) && buttonPos2.Contains(mouseUp))
			{
				ToggleMusic(false);
				return;
			}
		}
	}

	private IEnumerator BackHit()
	{
		// Plays the scale thump and the click sound, then waits 0.4 s so both can finish before
		// the start menu replaces this screen.
		SelrolinGUIInterpolation.InterpolateGUI(BackButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
		
		yield return new WaitForSeconds(.4f);
		
		csGameManager.DisplayMenu("StartMenu");
	}

	/// <summary>
	/// Unmuting sets the global listener volume to 1 and, if music is enabled, turns the start
	/// menu's music source back up. Muting only sets the listener volume to 0, so the music source
	/// keeps its own volume.
	/// </summary>
	public static void ToggleSound(bool val)
	{
		if(val)
		{
			csGameManager.IsMuted = false;
			AudioListener.volume = 1f;
			
			if(csGameManager.Setting_MusicEnabled)
			{
				// The music source is looked up by object name on each call; if no such object
				// exists, only the listener volume changes.
				GameObject menuMusicEngine = GameObject.Find("StartMenuController");
				if(menuMusicEngine != null)
				{
					menuMusicEngine.GetComponent<AudioSource>().volume = 1f;
				}
			}
		}
		else
		{
			csGameManager.IsMuted = true;
			AudioListener.volume = 0f;
		}

		UpdateButtonAlphas();
	}
	
	/// <summary>
	/// The music setting is stored even when no music object is found. A source turned up while
	/// sound is muted stays silent, because the listener volume is 0.
	/// </summary>
	public static void ToggleMusic(bool val)
	{
		csGameManager.Setting_MusicEnabled = val;
		
		GameObject menuMusicEngine = GameObject.Find("StartMenuController");
		if(menuMusicEngine != null)
		{
			if(val)
			{
				menuMusicEngine.GetComponent<AudioSource>().volume = 1f;
			}
			else
			{
				menuMusicEngine.GetComponent<AudioSource>().volume = 0f;
			}
		}

		// Refreshes the label alphas so the display matches the new setting.
		UpdateButtonAlphas();
	}

}
