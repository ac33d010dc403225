/*
 * Draws and drives a menu screen with a background, a dimming overlay, two layered nine-slice
 * panels, a title, and back, leaderboard and achievement buttons. Setup builds all of these as
 * static sprites on a fresh sprite layer, picking atlas materials by
 * csGameManager.CurrentLanguage, then lays them out with Redraw and returns the layer. Redraw can
 * run again with new screen dimensions and needs Setup to have run first. Once the component
 * wakes, a coroutine polls input after every frame, and a button fires only when both the press
 * and the release fall inside it; Close reports the time spent since Setup.
 */
using UnityEngine;
using System.Collections;

public class GamecenterMenu : MonoBehaviour
{
	public static Sprite BG = null;

	public static Sprite Modal;
	public static Sprite BackButton;
	public static Sprite TitleText;

	public static Sprite LeaderboardButton;
	public static Sprite AchievementButton;

	public static GUIPanel Panel;
	public static GUIPanel Panel2;

	/// <summary>
	/// Time.time when Setup ran; Close subtracts it to get the seconds spent in the menu.
	/// </summary>
	public static float TimeStarted;

	/// <summary>
	/// Screen points of the last press and release, in top-left-origin coordinates to match sprite
	/// ScreenPosition rectangles.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	
	/// <summary>
	/// Mouse button state from the previous and the current poll; comparing the two detects press
	/// and release edges.
	/// </summary>
	protected bool mouseDownLastFrame;
	protected bool mouseDownThisFrame;

	public static int Setup ()
	{
		// Every sprite and both panels go onto this one new layer, which is returned to the
		// caller.
		int layer = SpriteCollection.AddLayer ();
	
		Material materialLoading = Resources.Load ("GUI/Materials/Backgrounds/mStartMenuBG") as Material;
		Material materialGraphics = Resources.Load ("GUI/Materials/" + csGameManager.CurrentLanguage + "/mTitleAtlas_" + csGameManager.CurrentLanguage) as Material;
		Material materialGamecenter = Resources.Load ("GUI/Materials/" + csGameManager.CurrentLanguage + "/mGamecenterAtlas_" + csGameManager.CurrentLanguage) as Material;
	
		float AspectX = GUIAtlas.AspectMod.x;
		float AspectY = GUIAtlas.AspectMod.y;

		BG = new Sprite (materialLoading);
		SpriteCollection.PushBack (layer, BG);
		// The background samples a 1024x1024 region of its texture and is stretched to the full
		// screen in Redraw.
		BG.TexturePosition = new Rect (0, 0, 1024, 1024);

		Modal = new Sprite (materialGraphics);
		SpriteCollection.PushBack (layer, Modal);
		Modal.TexturePosition = new Rect (GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		// Translucent overlay drawn over the full-screen background.
		Modal.Alpha = 0.85f;

		Panel = new GUIPanel (layer, materialGraphics, GUIAtlas.TitleAtlas_9SLICE_Standard);
		// Sizes are atlas pixels scaled by AspectMod, like every position here. The inner panel is
		// 26 by 28 units smaller, so it sits inside the outer one.
		Panel.SetSize (new Vector2 (660 * AspectX, 300 * AspectY));
		Panel.SetAlpha (0.7f);

		Panel2 = new GUIPanel (layer, materialGraphics, GUIAtlas.TitleAtlas_9SLICE_Dimmer);
		Panel2.SetSize (new Vector2 (634 * AspectX, 272 * AspectY));
		Panel2.SetAlpha (0.7f);

		BackButton = new Sprite (materialGraphics);
		SpriteCollection.PushBack (layer, BackButton);
		BackButton.TexturePosition = new Rect (GUIAtlas.TitleAtlas_GRAPHIC_BackButton);

		TitleText = new Sprite (materialGamecenter);
		SpriteCollection.PushBack (layer, TitleText);
		TitleText.TexturePosition = new Rect (GUIAtlas.GamecenterAtlas_GRAPHIC_Title);

		AchievementButton = new Sprite (materialGamecenter);
		SpriteCollection.PushBack (layer, AchievementButton);
		AchievementButton.TexturePosition = new Rect (GUIAtlas.GamecenterAtlas_GRAPHIC_Achievement);

		LeaderboardButton = new Sprite (materialGamecenter);
		SpriteCollection.PushBack (layer, LeaderboardButton);
		LeaderboardButton.TexturePosition = new Rect (GUIAtlas.GamecenterAtlas_GRAPHIC_Leaderboards);
		
		TimeStarted = Time.time;

		// Lays everything out for the current screen, which also gives both panels their first
		// real positions.
		Redraw (Screen.width, Screen.height);
	
		return layer;
	}

	public static void Redraw (int screenWidth, int screenHeight)
	{
		float w = screenWidth;
		float h = screenHeight;
		float cx = w * 0.5f;
		float cy = h * 0.5f;
		
		float spriteScaleX = GUIAtlas.AspectMod.x;
		float spriteScaleY = GUIAtlas.AspectMod.y;
	
		BG.ScreenPosition = new Rect (0, 0, w, h);
		Modal.ScreenPosition = new Rect (0, 0, w, h);

		// Both panels are centered horizontally, the outer one 7 scaled units below screen center
		// and the inner one 5.
		Panel.SetPosition (new Vector2 (cx, cy + 7 * spriteScaleY)); 
		Panel2.SetPosition (new Vector2 (cx, cy + 5 * spriteScaleY));

		// Each Rect subtracts half the scaled texture size, so the given point becomes the
		// sprite's center. The back button is centered 70 scaled units from the left and bottom
		// edges, the title 140 above center, achievements 80 below and leaderboards 15 above.
		// Example: with AspectMod (1,1), a 768-high screen and a 60x60 button, the back button
		// rect is (40, 668, 60, 60).
		BackButton.ScreenPosition = new Rect ((70 - BackButton.TexturePosition.width * 0.5f) * spriteScaleX,
		                                     (h - (70 + BackButton.TexturePosition.height * 0.5f) * spriteScaleY), 
		                                     BackButton.TexturePosition.width * spriteScaleX,
		                                     BackButton.TexturePosition.height * spriteScaleY);

		TitleText.ScreenPosition = new Rect (cx - (TitleText.TexturePosition.width * spriteScaleX * 0.5f),
		                                     cy - (TitleText.TexturePosition.height * 0.5f + 140) * spriteScaleY,
		                                     TitleText.TexturePosition.width * spriteScaleX,
		                                     TitleText.TexturePosition.height * spriteScaleY);

		AchievementButton.ScreenPosition = new Rect (cx - (AchievementButton.TexturePosition.width * 0.5f * spriteScaleX), 
		                                             cy - (AchievementButton.TexturePosition.height * 0.5f - 80) * spriteScaleY, 
		                                             AchievementButton.TexturePosition.width * spriteScaleX,
		                                             AchievementButton.TexturePosition.height * spriteScaleY);

		LeaderboardButton.ScreenPosition = new Rect (cx - (LeaderboardButton.TexturePosition.width * 0.5f * spriteScaleX), 
		                                             cy - (LeaderboardButton.TexturePosition.height * 0.5f + 15) * spriteScaleY, 
		                                             LeaderboardButton.TexturePosition.width * spriteScaleX,
		                                             LeaderboardButton.TexturePosition.height * spriteScaleY);
	}

	public static void Close ()
	{
		// Reports the elapsed seconds since Setup; for example, 12.5 if Setup ran at Time.time 30
		// and Close runs at 42.5.
		csGameManager.TrackEvent ("Time Logged In Gamecenter Menu", Time.time - TimeStarted, true);
	}

	void Awake ()
	{
		// Input polling runs in a coroutine started here, not in Update.
		StartCoroutine (CoroutineUpdate ());
	}

	IEnumerator CoroutineUpdate ()
	{
		while (true) {
			// Waits for the end of each frame, so input is read once per frame after rendering.
			yield return new WaitForEndOfFrame ();
			DoUpdate ();
		}
	}

	void DoUpdate ()
	{
		// Escape goes straight to the start menu without the back button's animation or sound, and
		// skips click handling for that frame.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			csGameManager.DisplayMenu("StartMenu");
			return;
		}
		// The Menu key ends this frame's poll before click handling.
		if (Input.GetKeyDown(KeyCode.Menu)) {
			return;
		}
		
		mouseDownThisFrame = Input.GetKey (KeyCode.Mouse0); //Mouse button 1
		
		DoClick ();
		
		// Stored only after DoClick, which compares it with the current state to find edges.
		mouseDownLastFrame = mouseDownThisFrame;
	}
	
	public void DoClick ()
	{
		float mouseX = Input.mousePosition.x;
		// Input.mousePosition has its origin at the bottom left, while sprite rectangles use the
		// top left; on a 768-high screen, a mouse y of 700 becomes 68.
		float mouseY = Screen.height - Input.mousePosition.y;
		
		if (!mouseDownLastFrame && mouseDownThisFrame) {
			mouseDown = new Vector2 (mouseX, mouseY);
		}
		// On release, the press and the release points must both fall inside the same button, so
		// dragging off a button cancels it. The three checks are independent of each other.
		if (mouseDownLastFrame && !mouseDownThisFrame) {
			mouseUp = new Vector2 (mouseX, mouseY);
			
			if (BackButton.ScreenPosition.Contains (mouseDown)) {
				if (BackButton.ScreenPosition.Contains (mouseUp)) {
					// Started by name, so the string must match the coroutine method name exactly.
					StartCoroutine ("BackHit");
				}
			}
			
			if (LeaderboardButton.ScreenPosition.Contains (mouseDown)) {
				if (LeaderboardButton.ScreenPosition.Contains (mouseUp)) {
					StartCoroutine ("LeaderboardHit");
				}
			}
			
			if (AchievementButton.ScreenPosition.Contains (mouseDown)) {
				if (AchievementButton.ScreenPosition.Contains (mouseUp)) {
					StartCoroutine ("AchievementHit");
				}
			}
			
		}
	}

	IEnumerator BackHit ()
	{
		
		// Plays a scale pulse and the click sound, then waits 0.4 seconds so the feedback shows
		// before the menu switches.
		SelrolinGUIInterpolation.InterpolateGUI (BackButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3 (1, 0, 0), new Vector3 (1, 0, 0), 2f);
		csGameManager.PlaySound (csGameManager.sClick, Vector3.zero);
		
		yield return new WaitForSeconds (0.4f);
		
		csGameManager.DisplayMenu("StartMenu");
	}

	IEnumerator LeaderboardHit ()
	{
		
		// Same pulse and sound as the back button, and nothing follows the 0.4 second wait.
		SelrolinGUIInterpolation.InterpolateGUI (LeaderboardButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3 (1, 0, 0), new Vector3 (1, 0, 0), 2f);
		csGameManager.PlaySound (csGameManager.sClick, Vector3.zero);
		
		yield return new WaitForSeconds (0.4f);
	}

	IEnumerator AchievementHit ()
	{
		
		SelrolinGUIInterpolation.InterpolateGUI (AchievementButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3 (1, 0, 0), new Vector3 (1, 0, 0), 2f);
		csGameManager.PlaySound (csGameManager.sClick, Vector3.zero);
		
		yield return new WaitForSeconds (0.4f);

	}
}
