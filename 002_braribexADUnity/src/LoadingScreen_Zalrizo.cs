using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingScreen_Zalrizo : MonoBehaviour
{	
	//screen backgrounds
	public static Sprite Screen1;
	public static bool FadeOut;

	//mouse input values
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame;
	protected bool mouseDownThisFrame;
	
	//initial setup for the menu
	public static int Setup()
	{
		int layerID = SpriteCollection.AddLayer();

		//load the menu atlas onto a material
		Material mat1 = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mAboutAtlas_" + csGameManager.CurrentLanguage) as Material;

		//now create the sprites
		Screen1 = new Sprite(mat1);
		SpriteCollection.PushBack(layerID, Screen1);
		Screen1.TexturePosition 				= new Rect(GUIAtlas.AboutAtlas_GRAPHIC_ZalrizoLogo);
	
		FadeOut = false;
		
		Redraw(Screen.width, Screen.height);

		return layerID;
	}

	// Resize and reposition the menu based on the current screen dimensions
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float w  = screenWidth;
		float h  = screenHeight;
		float w2 = w * .5f;
		float h2 = h * .5f;

		Screen1.ScreenPosition 					= new Rect(w2-(Screen1.TexturePosition.width*.5f*GUIAtlas.AspectMod.x), h2-(Screen1.TexturePosition.height*.5f*GUIAtlas.AspectMod.y), Screen1.TexturePosition.width*GUIAtlas.AspectMod.x, Screen1.TexturePosition.height*GUIAtlas.AspectMod.y);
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
			LoadingScreen_Zalrizo.FadeOut = true;
			return;
		}

		if(Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			return;
		}
		
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		DoClick();
		mouseDownLastFrame = mouseDownThisFrame;

		if(FadeOut && Screen1.Alpha > 0)
		{
			Screen1.Alpha -= Time.deltaTime * 2;

			if(Screen1.Alpha < 0)
				Screen1.Alpha = 0;
			
			if(Screen1.Alpha == 0)
			{
				FadeOut = false;
				//load the selrolin logo!
				csGameManager.DisplayMenu("LoadingScreen_TorlaNex");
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

	//After a set amount of time, skip the intro
	IEnumerator Autoskip()
	{
		//wait this long
		yield return new WaitForSeconds(2.5f); 
		FadeOut = true;
	}
}
