/*
 * The in-level pause menu, opened through csGameManager.DisplayMenu("PauseMenu") by the prologue
 * HUD's pause button and by the help, store and hat menus going back to it. Setup stops play
 * (timeScale 1e-17, GameplayActive off), lowers the volume and draws from the HUD atlas a dimmed
 * screen, the two pause bars and a row of four buttons: resume, start over, help and menu. A tap
 * that begins and ends on a button acts once; Escape resumes. Close adds the paused time to
 * TimeLevelPaused. ResetPurchases clears the HUD's power-ups bought in the level when it unloads.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour
{
	public static Sprite Background;
	public static Sprite BarUpper;
	public static Sprite BarLower;
	public static Sprite UnpauseButton;
	public static Sprite StartOverButton;
	public static Sprite HelpButton;
	public static Sprite MenuButton;

	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	protected bool ClickReceived = false;

	public static int Setup()
	{
		int layer = SpriteCollection.AddLayer();
		Material HudAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mHUDAtlas_" + csGameManager.CurrentLanguage) as Material;

		// Pause the game
		Time.timeScale = 1e-17f;
		csGameManager.GameplayActive = false;
		csGameManager.TimePauseStarted = Time.time;

		Background = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer, Background);
		Background.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Fader);
		Background.Alpha = 0.6f;

		BarUpper = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer, BarUpper);
		BarUpper.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_PauseBarUpper);

		BarLower = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer, BarLower);
		BarLower.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_PauseBarLower);

		UnpauseButton = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer, UnpauseButton);
		UnpauseButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_UnpauseButton);

		StartOverButton = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer, StartOverButton);
		StartOverButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_StartOverButton);

		HelpButton = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer, HelpButton);
		HelpButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_HelpButton);

		MenuButton = new Sprite(HudAtlas);
		SpriteCollection.PushBack(layer, MenuButton);
		MenuButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_MenuButton);

		// Lower the volume
		if (!csGameManager.IsMuted)
		{
			AudioListener.volume = 0.4f;
		}

		Redraw(Screen.width, Screen.height);

		return layer;
	}

	public static void Redraw(int screenWidth, int screenHeight)
	{
		float width = screenWidth;
		float height = screenHeight;
		float sw = width * 0.5f;
		float sh = height * 0.5f;
		float xAsp = GUIAtlas.AspectMod.x;
		float yAsp = GUIAtlas.AspectMod.y;

		Background.ScreenPosition = new Rect(0, 0, width, height);
		BarUpper.ScreenPosition = new Rect(0, 0, width, BarUpper.TexturePosition.height * yAsp);
		BarLower.ScreenPosition = new Rect(0, height - BarLower.TexturePosition.height * yAsp, width, BarLower.TexturePosition.height * yAsp);

		// The buttons in one row across the middle, 160 units apart
		PlaceButton(UnpauseButton, sw - 240 * xAsp, sh);
		PlaceButton(StartOverButton, sw - 80 * xAsp, sh);
		PlaceButton(HelpButton, sw + 80 * xAsp, sh);
		PlaceButton(MenuButton, sw + 240 * xAsp, sh);
	}

	static void PlaceButton(Sprite button, float centerX, float centerY)
	{
		float w = button.TexturePosition.width * GUIAtlas.AspectMod.x;
		float h = button.TexturePosition.height * GUIAtlas.AspectMod.y;
		button.ScreenPosition = new Rect(centerX - w * 0.5f, centerY - h * 0.5f, w, h);
	}

	public static void Close()
	{
		csGameManager.TimeLevelPaused += Time.time - csGameManager.TimePauseStarted;

		if (!csGameManager.IsMuted)
		{
			AudioListener.volume = 1f;
		}
	}

	public static void ResetPurchases()
	{
		HUD.DidPurchaseRampage = false;
		HUD.DidPurchaseFlash = false;
		HUD.DidPurchaseGhost = false;
		HUD.DidPurchaseWelkHat = false;
	}

	private void Awake()
	{
		ClickReceived = false;
		StartCoroutine(CoroutineUpdate());
	}

	IEnumerator CoroutineUpdate()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();
			DoUpdate();
		}
	}

	void DoUpdate()
	{
		if (ClickReceived)
		{
			return;
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ReturnToGame();
			return;
		}

		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);

		DoClick();

		mouseDownLastFrame = mouseDownThisFrame;
	}

	public void DoClick()
	{
		// Convert the mouse position (0, 0 in bottom left) to gui position (0, 0 in top left)
		float mouseX = Input.mousePosition.x;
		float mouseY = Screen.height - Input.mousePosition.y;

		if (!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(mouseX, mouseY);
		}

		if (mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(mouseX, mouseY);

			if (IsClicked(UnpauseButton))
			{
				ReturnToGame();
			}
			else if (IsClicked(StartOverButton))
			{
				ClickReceived = true;
				csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
				csGameManager.ReloadLevel();
			}
			else if (IsClicked(HelpButton))
			{
				ClickReceived = true;
				csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
				csGameManager.DisplayMenu("HelpScreen");
			}
			else if (IsClicked(MenuButton))
			{
				ClickReceived = true;
				csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
				csGameManager.ReturnToStartMenu();
			}
		}
	}

	bool IsClicked(Sprite button)
	{
		return button.ScreenPosition.Contains(mouseDown) && button.ScreenPosition.Contains(mouseUp);
	}

	public void ReturnToGame()
	{
		ClickReceived = true;
		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);

		csGameManager.GameplayActive = true;
		Time.timeScale = csGameManager.GameTimeScale;

		ChapterData chapter = csGameManager.Zones[csGameManager.CurrentZone].Chapters[csGameManager.CurrentChapter];
		if (chapter.Index == 0)
		{
			csGameManager.DisplayMenu("PrologueHUD");
		}
		else
		{
			csGameManager.DisplayMenu("HUD");
		}
	}
}
