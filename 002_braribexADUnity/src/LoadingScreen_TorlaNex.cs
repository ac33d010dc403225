using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PreviewLabs;

public class LoadingScreen_TorlaNex : MonoBehaviour
{	
	//screen backgrounds
	public static Sprite 					SelrolinLogo;
	public static Sprite					Fader = null;
	public static bool 						FadeOut;
	public static float						WaitTimer;

	//mouse input values
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame;
	protected bool mouseDownThisFrame;

	//animations
	protected bool playAnim1, playAnim2;
	
	//initial setup for the menu
	public static int Setup()
	{
		int layerID = SpriteCollection.AddLayer();

		//load the menu atlas onto a material
		Material mat1 = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mAboutAtlas_" + csGameManager.CurrentLanguage) as Material;

		//now create the sprites
		SelrolinLogo = new Sprite(mat1);
		SpriteCollection.PushBack(layerID, SelrolinLogo);
		SelrolinLogo.TexturePosition 			= new Rect(GUIAtlas.AboutAtlas_TEXT_SelrolinSplat);
	
		FadeOut = false;
	
		Redraw(Screen.width, Screen.height);

		return layerID;
	}

	// Resize and reposition the menu based on the current screen dimensions
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float w  = screenWidth * 0.5f;
		float h  = screenHeight * 0.5f;
	}

	public static void Close()
	{
		
	}

	// Use this for initialization
	void Awake()
	{
		StartCoroutine(CoroutineUpdate());
		StartCoroutine("Autoskip");
	}

	//coroutine as timely update that only happens once every frame, just before drawing to screen
	IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			
			DoUpdate();
		}
	}
	
	//coroutine for updates on screen
	void DoUpdate()
	{	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			FadeOut = true;
			return;
		}

		if(Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			return;
		}
		
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		DoClick();
		mouseDownLastFrame = mouseDownThisFrame;

		if(FadeOut && SelrolinLogo.Alpha > 0)
		{
			SelrolinLogo.Alpha -= Time.deltaTime * 2;

			if(SelrolinLogo.Alpha < 0)
				SelrolinLogo.Alpha = 0;
			
			if(SelrolinLogo.Alpha == 0)
			{
				FadeOut = false;
				StartMenu.UseIntroBG = true;
				csGameManager.DisplayMenu("StartMenu");
			}
		}
	}
	
	public void DoClick()
	{
		float x = Input.mousePosition.x;
		float y = Screen.height - Input.mousePosition.y;
		
		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(x,y);
		}
		if( mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(x,y);
			
			if(!FadeOut)
			{
				FadeOut = true;
			}
		}
	}

	IEnumerator Autoskip()
	{
		yield return new WaitForSeconds(2.5f); 
		FadeOut = true;
	}
}
