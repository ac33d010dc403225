/*
 * Builds and runs a full-screen menu where the player picks one of two control schemes by clicking
 * a picture. Setup creates the sprites and both panels on a new sprite layer, lays them out with
 * Redraw, and marks the selection as shown and active. Redraw, UpdateButtonAlphas and click
 * handling all read the static sprites, so Setup must run first. Each instance checks input once
 * per frame, at the end of the frame, and counts a click only when the press and the release both
 * land on the same picture. A click stores the scheme, moves the selector frame onto that picture,
 * and after a short delay hands control to the level and the prologue HUD.
 */
using System.Collections;
using UnityEngine;

public class SelectController : MonoBehaviour
{	
	/// <summary>
	/// The sprites and panels are static, so one Setup call fills them for Redraw,
	/// UpdateButtonAlphas and the click tests. They stay null until Setup runs.
	/// </summary>
	public static Sprite BG = null;
	
	public static Sprite Modal;
	public static Sprite SetControl_Text;
	public static Sprite SetControl_Selected;
	public static Sprite SetControl_DPad;
	public static Sprite SetControl_Line;

	public static GUIPanel Panel;
	public static GUIPanel Panel2;

	public static float TimeStarted;

	/// <summary>
	/// Setup sets this to true and Close sets it to false.
	/// </summary>
	public static bool ControlSelectionActive;

	/// <summary>
	/// Positions of the last press and release, in screen coordinates with the origin at the top
	/// left (the y value is flipped in DoClick).
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	
	/// <summary>
	/// Mouse-button state in the previous frame and the current one; DoClick compares them to find
	/// the press and release edges.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;

	/// <summary>
	/// Stays true while a SetScheme coroutine is running, so further clicks cannot start a second
	/// one.
	/// </summary>
	private bool schemePending = false;
	
	public static int Setup()
	{
		// A new layer holds every sprite of this menu; the layer number is returned to the caller.
		int layer = SpriteCollection.AddLayer();

		Material backMat = Resources.Load("GUI/Materials/Backgrounds/mStartMenuBG") as Material;
		Material titleMat = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mTitleAtlas_" + csGameManager.CurrentLanguage) as Material;
		Material helpMat = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mHelpAtlas_" + csGameManager.CurrentLanguage) as Material;
		
		// AspectMod scales sizes given in design units to the current screen.
		float sizeModX = GUIAtlas.AspectMod.x;
		float sizeModY = GUIAtlas.AspectMod.y;
		
		BG = new Sprite(backMat);
		SpriteCollection.PushBack(layer, BG);
		BG.TexturePosition = new Rect (0, 0, 1024, 1024);
		
		Modal = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, Modal);
		Modal.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		// Draws the black modal at 85% opacity over the full-screen background to dim it.
		Modal.Alpha = .85f;


		Panel = new GUIPanel(layer, titleMat, GUIAtlas.TitleAtlas_9SLICE_Standard);
		Panel.SetSize(new Vector2(700 * sizeModX, 300 * sizeModY));
		Panel.SetAlpha(1);

		Panel2 = new GUIPanel(layer, titleMat, GUIAtlas.TitleAtlas_9SLICE_Dimmer);
		// The inner panel is 26 by 28 units smaller. With AspectMod (1,1) the panels are 700x300
		// and 674x272, which leaves a border of 13 units left and right and 14 units top and
		// bottom.
		Panel2.SetSize(new Vector2((700 - 26) * sizeModX, (300 - 28) * sizeModY));
		Panel2.SetAlpha(1);

	
		
		SetControl_Text = new Sprite(titleMat);
		SpriteCollection.PushBack(layer, SetControl_Text);
		SetControl_Text.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_ChooseControlScheme);
		
		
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

		// Layout has to exist before any click test, because clicks are tested against
		// ScreenPosition.
		Redraw(Screen.width, Screen.height);

		csGameManager.HasShownControlSelection = true;

		ControlSelectionActive = true;
		
		return layer;
	}
	
	/// <summary>
	/// Recomputes every screen rectangle from the screen size. Each sprite size is its texture size
	/// times AspectMod, and each offset is in design units around the screen centre.
	/// </summary>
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

		// Centres the text horizontally and places it 75 units above the midline. Example: on a
		// 1024x768 screen with AspectMod 1 and a 400x50 texture, x = 512 - 200 = 312 and y = 384 -
		// (25 + 75) = 284.
		SetControl_Text.ScreenPosition = new Rect(sw2 - SetControl_Text.TexturePosition.width * .5f * sizeModX, sh2 - (SetControl_Text.TexturePosition.height * .5f + 75) * sizeModY, SetControl_Text.TexturePosition.width * sizeModX, SetControl_Text.TexturePosition.height * sizeModY);
		
		// The D-pad picture ends 20 units left of centre and the line picture starts 20 units
		// right of it, leaving a 40-unit gap. Both are centred vertically 45 units below the
		// midline.
		SetControl_DPad.ScreenPosition = new Rect(sw2 - (SetControl_DPad.TexturePosition.width + 20) * sizeModX, sh2 - (SetControl_DPad.TexturePosition.height * .5f - 45) * sizeModY, SetControl_DPad.TexturePosition.width * sizeModX, SetControl_DPad.TexturePosition.height * sizeModY);
		
		SetControl_Line.ScreenPosition = new Rect(sw2 + 20 * sizeModX, sh2 - (SetControl_Line.TexturePosition.height * .5f - 45) * sizeModY, SetControl_Line.TexturePosition.width * sizeModX, SetControl_Line.TexturePosition.height * sizeModY);
		

	}

	/// <summary>
	/// Despite its name, this moves the selector frame over the picture of the current scheme,
	/// shifted 3 units left. Any scheme other than JoystickFixed selects the line picture. It
	/// copies the pictures' rectangles, so it must follow Redraw.
	/// </summary>
	public static void UpdateButtonAlphas()
	{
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
		ControlSelectionActive = false;
	}

	private void Awake()
	{
		// The coroutine loops for the object's whole lifetime.
		StartCoroutine(CoroutineUpdate());
	}

	private IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			// Waiting for the end of the frame makes input handling run after the frame has been
			// rendered.
			yield return new WaitForEndOfFrame();

			DoUpdate();
		}
	}
	
	private void DoUpdate()
	{
		// Escape leaves at once, without updating the button state.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			csGameManager.DisplayMenu("StartMenu");
			
			return;
		}
		// In the frame the middle button goes down, all tracking is skipped, so the edge state
		// from the previous frame is kept.
		if(Input.GetKeyDown(KeyCode.Mouse2))
		{
			return;
		}
		
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		
		DoClick();
		
		// Must come after DoClick so that the next frame can detect the press and release edges.
		mouseDownLastFrame = mouseDownThisFrame;
	}
	
	public void DoClick()
	{
		float x = Input.mousePosition.x;
		// Input.mousePosition has its origin at the bottom left, while sprite rectangles use the
		// top left.
		float y = Screen.height - Input.mousePosition.y;
		
		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(x, y);
		}
		// A click counts only when the press and the release are both inside the same picture;
		// dragging off the picture cancels it.
		if(mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(x, y);

			if(SetControl_DPad.ScreenPosition.Contains(mouseDown))
			{
				if(SetControl_DPad.ScreenPosition.Contains(mouseUp))
				{
					StartCoroutine(SetScheme(csGameManager.ControlSchemes.JoystickFixed));
					return;

				}
			}
			if(SetControl_Line.ScreenPosition.Contains(mouseDown))
			{
				if(SetControl_Line.ScreenPosition.Contains(mouseUp))
				{
					StartCoroutine(SetScheme(csGameManager.ControlSchemes.PathDrawing));
					return;
					
				}
			}
		}
	}

	private IEnumerator SetScheme(csGameManager.ControlSchemes scheme)
	{
		// Ignores clicks made while an earlier selection is still waiting out its delay.
		if(schemePending)
		{
			yield break;
		}
		schemePending = true;

		if(scheme == csGameManager.ControlSchemes.JoystickFixed)
		{
			// Plays a short scale "thump" on the chosen picture as feedback.
			SelrolinGUIInterpolation.InterpolateGUI(SetControl_DPad, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
		}
		else
		{
			SelrolinGUIInterpolation.InterpolateGUI(SetControl_Line, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
		}

		// The scheme is stored before UpdateButtonAlphas, which reads it to place the selector.
		csGameManager.ControlScheme = scheme;
		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
		UpdateButtonAlphas();
		
		// The 0.4 s delay lets the animation and the click sound play before the menu changes.
		yield return new WaitForSeconds(.4f);
		
		schemePending = false;

		// DontRequireReceiver means no error is raised if the level script has no OnLevelLoad
		// method.
		csGameManager.ActiveLevelScript.SendMessage("OnLevelLoad", SendMessageOptions.DontRequireReceiver);
		
		csGameManager.DisplayMenu("PrologueHUD");
	}

}
