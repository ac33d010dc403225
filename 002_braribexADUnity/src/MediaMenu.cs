using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using PreviewLabs;

public class MediaMenu : MonoBehaviour
{	
	//screen backgrounds
	public static Sprite BG, BGTop, BGBottom, BGTopStretch, BGBottomStretch;

	public static Sprite 					ButtonBack;				//back button

	public static Sprite 					MediaTitle;				//title sprite

	//modal objects
	public static Sprite 					Loading, LoadingBG;		//loading sprite
	public static Sprite 					ImgActivePage;			//which page are you on?

	public static Dictionary<int, GUIPanel> Modals;					//all of our "Locked" modals
	public static Dictionary<int, Sprite> 	Titles;					//all of our titles
	public static Dictionary<int, Sprite> 	Icons;					//all of the icons on each page
	public static Dictionary<int, Sprite> 	Locks;					//all of the icons on each page
	public static Dictionary<int, Sprite> 	InactivePages;			//how many pages do we have?
	public static int 						TotalPages = 12;		//how many pages are there?

	public static float						activePage;				//what is the current page?
	public static float						TouchX;					//where are we touching to drag widget area horizontally
	public static float						TouchXAccel;			//how fast do we want it to interpolate the change
	public static float						lastDistance;			//how far away is it from the page?
	public static float						dMod = 0.62f;			//dragmod to determine pixel distance for shift
	public static bool						Holding;				//is it being held by the player?
	public static float						HoldCounter;			//how long have they been holding it?
	public static float						TimeStarted;			//track with google analytics how much time players spend in the effects page

	//animation bools
	protected bool							introStep1Done, introStep2Done, introStep3Done;				//animate in items in chronological order
	protected bool							Tapped;					//true if touch button was tapped
	protected float							startTime;				//how long since the program started
	
	//mouse input values
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected Vector2 mouseHold;
	protected bool mouseDownLastFrame;
	protected bool mouseDownThisFrame;
	
	//initial setup for the menu
	public static int Setup()
	{
		//load the menu atlas onto a material
		Material mat1 = Resources.Load("GUI/Materials/Backgrounds/mTallyBG") as Material;
		Material mat2 = Resources.Load("GUI/Materials/Generic/mMediaAtlas") as Material;
		Material mat3 = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mTitleAtlas_" + csGameManager.CurrentLanguage) as Material;

		//create a single layer so that we can delete it later
		int layerID = SpriteCollection.AddLayer();
		
		BG = new Sprite(mat1);
		SpriteCollection.PushBack(layerID, BG);
		BG.TexturePosition 			= new Rect(0, 0, 1024, 1024);
	
		BGBottomStretch = new Sprite(mat3);
		SpriteCollection.PushBack(layerID, BGBottomStretch);
		BGBottomStretch.TexturePosition 			= new Rect(GUIAtlas.TitleAtlas_GRAPHIC_FrameCenter);

		BGTopStretch = new Sprite(mat3);
		SpriteCollection.PushBack(layerID, BGTopStretch);
		BGTopStretch.TexturePosition 			= new Rect(GUIAtlas.TitleAtlas_GRAPHIC_FrameCenter);

		BGBottom = new Sprite(mat3);
		SpriteCollection.PushBack(layerID, BGBottom);
		BGBottom.TexturePosition 			= new Rect(GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom);

		BGTop = new Sprite(mat3);
		SpriteCollection.PushBack(layerID, BGTop);
		BGTop.TexturePosition 			= new Rect(GUIAtlas.TitleAtlas_GRAPHIC_FrameTop);

		MediaTitle = new Sprite(mat3);
		SpriteCollection.PushBack(layerID, MediaTitle);
		MediaTitle.TexturePosition 				= new Rect(GUIAtlas.TitleAtlas_TEXT_MediaTitle);
	
		Icons = new Dictionary<int, Sprite>();
		Locks = new Dictionary<int, Sprite>();
		Titles = new Dictionary<int, Sprite>();
		InactivePages = new Dictionary<int, Sprite>();
		Modals = new Dictionary<int, GUIPanel>();

		Sprite tmpSprite;
		Sprite tmpLockSprite;
		Sprite tmpPageSprite;
		Sprite tmpTextSprite;
		GUIPanel tmpModal;

		for(int i = 0; i < TotalPages; i++)
		{
			tmpSprite = new Sprite(mat2);
			SpriteCollection.PushBack(layerID, tmpSprite);
			tmpSprite.TexturePosition 				= GetRectForIcon(i+1);
			Icons.Add(i, tmpSprite); 

			//don't add locks for the first page or for unlocked ones
			if(i != 0 && PreviewLabs.PlayerPrefs.GetInt("MC" + (i+1)) != 1)
			{
				tmpModal = new GUIPanel(layerID, mat3, GUIAtlas.TitleAtlas_9SLICE_Dimmer);
				tmpModal.SetSize(new Vector2(318 * GUIAtlas.AspectMod.x, 206 * GUIAtlas.AspectMod.y));
				Modals.Add(i, tmpModal);

				tmpLockSprite = new Sprite(mat3);
				SpriteCollection.PushBack(layerID, tmpLockSprite);
				tmpLockSprite.TexturePosition 				= new Rect(GUIAtlas.TitleAtlas_GRAPHIC_MediaLock);
				Locks.Add(i, tmpLockSprite); 


			}

			tmpTextSprite = new Sprite(mat3);
			SpriteCollection.PushBack(layerID, tmpTextSprite);
			tmpTextSprite.TexturePosition 				= new Rect(GetRectForTitle(i+1));
			Titles.Add(i, tmpTextSprite);

			tmpPageSprite = new Sprite(mat3);
			SpriteCollection.PushBack(layerID, tmpPageSprite);
			tmpPageSprite.TexturePosition 				= new Rect(GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack);
			InactivePages.Add(i, tmpPageSprite);
		}

		ButtonBack = new Sprite(mat3);
		SpriteCollection.PushBack(layerID, ButtonBack);
		ButtonBack.TexturePosition 					= new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton);
	
		ImgActivePage = new Sprite(mat3);
		SpriteCollection.PushBack(layerID, ImgActivePage);
		ImgActivePage.TexturePosition 				= new Rect(GUIAtlas.TitleAtlas_GRAPHIC_PageDotLight);

		//GOOGLE ANALYTICS ONLY
		TimeStarted = Time.time;

		activePage = Mathf.Round(Mathf.Abs(TouchX)/ (Screen.width * dMod));
		Holding = false;
	
		Redraw(Screen.width, Screen.height);
		return layerID;
	}

	// Resize and reposition the menu based on the current screen dimensions
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float w  = screenWidth;
		float h  = screenHeight;
		float w2 = w * .5f;
		float xmod = GUIAtlas.AspectMod.x;
		float ymod = GUIAtlas.AspectMod.y;
		
		//positions for background
		BG.ScreenPosition 					= new Rect(0,0,screenWidth, screenHeight);

		BGTopStretch.ScreenPosition 			= new Rect(0, (40 + GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height) * -ymod, w, 40 * GUIAtlas.AspectMod.y);
		
		BGBottomStretch.ScreenPosition 			= new Rect(0, h + GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom.height*ymod, w, 30 * ymod);
		BGTop.ScreenPosition 			= new Rect(0, (GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height) * -ymod, w, (GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height) * ymod);
		BGBottom.ScreenPosition 			= new Rect(0, h, w, (GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom.height) * ymod);

		//position for title

		MediaTitle.ScreenPosition 				= new Rect(w2-(MediaTitle.TexturePosition.width*.5f*xmod), 25 * ymod, MediaTitle.TexturePosition.width*xmod, MediaTitle.TexturePosition.height*ymod);

		//position for back button
		ButtonBack.ScreenPosition 				= new Rect((70-ButtonBack.TexturePosition.width*.5f)*xmod, h - (70+ButtonBack.TexturePosition.height*.5f)*ymod, ButtonBack.TexturePosition.width*xmod, ButtonBack.TexturePosition.height*ymod);
	
		UpdateIcons();
	}

	public static void UpdateIcons()
	{
		//calculate some common numbers
		float w  = Screen.width;
		float mod = w * dMod;
		float h  = Screen.height;
		float w2 = w * .5f;
		float h2 = h * .5f;
		float xmod = GUIAtlas.AspectMod.x;
		float ymod = GUIAtlas.AspectMod.y;

		//center out the icons on all pages
		for(int i = 0; i < TotalPages; i++)
		{
			//update title position and alpha
			Titles[i].ScreenPosition 			= new Rect(TouchX+(mod*i)+w2-Titles[i].TexturePosition.width*xmod*.5f, h2-(Titles[i].TexturePosition.height * 0.5f + 115)*ymod, Titles[i].TexturePosition.width*xmod, Titles[i].TexturePosition.height*ymod);
			
			Icons[i].ScreenPosition 			= new Rect(TouchX+(mod*i)+w2-Icons[i].TexturePosition.width*xmod*.5f, h2-(Icons[i].TexturePosition.height - 45) * ymod * .5f, Icons[i].TexturePosition.width*xmod, Icons[i].TexturePosition.height*ymod);
		
			if(Modals.ContainsKey(i))
			{
				Modals[i].SetPosition(new Vector2(TouchX+(mod*i)+w2 - 1 * xmod, h2 + 23 * ymod));
				
				Locks[i].ScreenPosition 			= new Rect(TouchX+(mod*i)+w2-Locks[i].TexturePosition.width*xmod*.5f, h2-(Locks[i].TexturePosition.height - 45)*ymod*.5f, Locks[i].TexturePosition.width*xmod, Locks[i].TexturePosition.height*ymod);
			}

			//inactive page
			InactivePages[i].ScreenPosition 	= new Rect(w2-((float)(i + 1) - (float)TotalPages * 0.5f - 0.5f)*40*xmod - 12 * xmod, h2 + 220 * GUIAtlas.AspectY, 24*xmod, 24*ymod);

			float dist = 1 - Mathf.Abs((mod*i+TouchX)/Screen.width) * 1.5f;
			if(dist < .2f)
				dist = .2f;

			//inactive game
			Titles[i].Alpha = dist;
			Icons[i].Alpha = dist;
			
			if(Modals.ContainsKey(i))
			{
				//difficulty selector
				Modals[i].SetAlpha(dist);
				
				//lock selector
				Locks[i].Alpha = dist;
			}
		}

		//active page
		ImgActivePage.ScreenPosition 			= new Rect(w2-(((float)TotalPages*.5f)-activePage - 0.5f)*40*xmod - 12 * xmod, h2 + 220 * GUIAtlas.AspectY, 24*xmod, 24*ymod);
	}

	public static void Close()
	{
		csGameManager.TrackEvent("Time Logged In Media Menu", Time.time - TimeStarted, true);
	}

	public static void ResetPositions()
	{
		activePage = 0;
		TouchX = 0;
	}
	
	// Use this for initialization
	void Awake()
	{
		startTime = 0;
		StartCoroutine(CoroutineUpdate());
	}

	//coroutine as timely update that only happens once every frame, just before drawing to screen
	IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			DoUpdate();
			HandleIntroAnimations();
		}
	}
	
	//coroutine for updates on screen
	void DoUpdate()
	{	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			csGameManager.DisplayMenu("StartMenu");
			return;
		}
		
		if(Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			return;
		}
		

		float mod = Screen.width * dMod;
		
		//do MOBILE things
		float amt = 0;
	
		//if this axis has anything in it, it's mobile do a MOVEMENT SCROLL
		if(amt != 0)
		{
			TouchX -= amt;
			
			if(TouchX > mod * .48f)
				TouchX = mod *.48f;

			if(TouchX < (TotalPages-.52f) * mod*-1)
				TouchX = (TotalPages-.52f) *mod*-1;

			if(amt > 0)
				TouchXAccel = 1;
			else if(amt < 0)
				TouchXAccel = -1;

			Holding = true;
		}
		else
		{
			Holding = false;
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			mouseDownLastFrame = mouseDownThisFrame;
		}

		////////////////////////////////////////
		//every frame figure out how to center out the objects at the new base X value

		//figure out how far away from the center the base X is
		float dist = -TouchX % mod;
		
		//figure out what side they're closest to based on movement
		if(dist > mod * .2f && TouchXAccel > 0 && (TouchX > (TotalPages-1)*-mod)) 
			dist = (mod - dist)*(-1);
		
		if(dist > mod * .8f && TouchXAccel < 0)
			dist = (mod- dist)*(-1);
		
		activePage = Mathf.Round(Mathf.Abs(TouchX)/ mod);
		
		//lerp TouchX to the final place and round it out
		if(!Holding)
		{	
			TouchX += dist * Time.deltaTime * 5;
	
			if(Mathf.Abs(dist) < 1)
				TouchX = Mathf.Round(TouchX / mod) * mod;
		}
		
		////////////////////////////////////////
		//update sprite positions only if there's been a change ("holding" can't be trusted!)
		if(Holding || dist != lastDistance)
		{
			UpdateIcons();
		}
		
		//remember how far given frame away it is
		lastDistance = dist;
	}

	//what happens when they click?
	public void DoClick()
	{
		float x = Input.mousePosition.x;
		float y = Screen.height - Input.mousePosition.y;

		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseHold = new Vector2(x,y);
			mouseDown = new Vector2(x,y);
		}
		if( mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(x,y);
			
			if(HoldCounter < 1)
			{
				//check and see which is active
				if(!Tapped)
				{
					int i = (int)Mathf.Round(activePage);
					
					if(Icons[i].ScreenPosition.Contains(mouseDown))
					{
						if(Icons[i].ScreenPosition.Contains(mouseUp))
						{
							//Now! Based on the value of i, we can determine what to do!
							//If they weren't holding the mouse down
							if(PreviewLabs.PlayerPrefs.GetInt("MC" + (i + 1)) == 1)
							{
								if(i == 0)
								{
									csGameManager.IsMediaCutscene = true;
									csGameManager.LoadCutScene("csGameManager_Intro.mp4");
								}
								else if(i == 11)
								{
									csGameManager.IsMediaCutscene = true;
									csGameManager.LoadCutScene("csGameManager_Outro_" + csGameManager.CurrentLanguage + ".mp4");
								}
								else
								{
									csGameManager.MediaID = i + 1;
									csGameManager.DisplayMenu("MediaViewer");
								}
							}
						
						}
					}
				}

				Tapped = false;
			}
			
			if(ButtonBack.ScreenPosition.Contains(mouseDown))
			{
				if(ButtonBack.ScreenPosition.Contains(mouseUp))
				{
					StartCoroutine("BackHit");
				}
			}
			
			
		}

		//this means we're holding it and dragging it side to side
		if(mouseDownLastFrame && mouseDownThisFrame)
		{
			if(HoldCounter > .05f)
			{
				//now! If we're holding it, we have to do drag coordinates
				float mod = Screen.width * dMod;
				
				//do MOBILE things
				float amt = mouseHold.x - x;

				TouchX -= amt;
				
				if(TouchX > mod * .48f)
					TouchX = mod *.48f;

				if(TouchX < (TotalPages-.52f) * mod*-1)
					TouchX = (TotalPages-.52f)*mod*-1;
				
				if(amt > 0)
					TouchXAccel = 1;
				else if(amt < 0)
					TouchXAccel = -1;
	
				Holding = true;
			}
			HoldCounter += Time.deltaTime;
		}
		else
		{
			HoldCounter = 0;
			Holding = false;
		}
		
		mouseHold = new Vector2(x,y);
		}
	
	IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0,0), new Vector3(1,0,0), 2f);

		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);

		yield return new WaitForSeconds(.4f);
	
		csGameManager.DisplayMenu("StartMenu");
	}
	
	public void HandleIntroAnimations()
	{
		if(startTime == 0)
		{
			startTime = Time.realtimeSinceStartup;
		}
		
		float timer = Time.realtimeSinceStartup - startTime;
		
		if(timer > 0.1f && !introStep1Done)
		{
			introStep1Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(BGTopStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0,0,0), new Vector3(0,(GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height + 40) * GUIAtlas.AspectMod.y,0), .2f);
			SelrolinGUIInterpolation.InterpolateGUI(BGBottomStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0,0,0), new Vector3(0,-(GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom.height + 30) * GUIAtlas.AspectMod.y,0), .2f);
			SelrolinGUIInterpolation.InterpolateGUI(BGTop, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0,0,0), new Vector3(0,(GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height + 40) * GUIAtlas.AspectMod.y,0), .2f);
			SelrolinGUIInterpolation.InterpolateGUI(BGBottom, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0,0,0), new Vector3(0,(GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom.height + 30) * -GUIAtlas.AspectMod.y,0), .2f);
        }	
	}

	public static Rect GetRectForIcon(int id)
	{
		switch(id)
		{
			case 1:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_IntroVideoThumbnail);
			case 2:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_PrologueThumbnail);
			case 3:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_C1P1Thumbnail);
			case 4:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_C1P2Thumbnail);		
			case 5:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_C1P3Thumbnail);		
			case 6:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_C2P1Thumbnail);		
			case 7:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_C2P2Thumbnail);		
			case 8:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_C2P3Thumbnail);		
			case 9:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_C3P1Thumbnail);		
			case 10:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_C3P2Thumbnail);		
			case 11:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_C3P3Thumbnail);		
			case 12:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_OutroVideoThumbnail);
			default:
				return new Rect(GUIAtlas.MediaAtlas_GRAPHIC_IntroVideoThumbnail);
		}
	}
	public static Rect GetRectForTitle(int id)
	{
		switch(id)
		{
			case 1:
				return GUIAtlas.TitleAtlas_TEXT_IntroVideo;
			case 2:
				return GUIAtlas.TitleAtlas_TEXT_CritterConfinement;
			case 3:
				return GUIAtlas.TitleAtlas_TEXT_CrackInTheWall;
			case 4:
				return GUIAtlas.TitleAtlas_TEXT_CritterChemistry;		
			case 5:
				return GUIAtlas.TitleAtlas_TEXT_TheHorror;		
			case 6:
				return GUIAtlas.TitleAtlas_TEXT_OldSwitcheroo;		
			case 7:
				return GUIAtlas.TitleAtlas_TEXT_CritterConveyor;		
			case 8:
				return GUIAtlas.TitleAtlas_TEXT_SnackTime;
			case 9:
				return GUIAtlas.TitleAtlas_TEXT_CritterCaper;		
			case 10:
				return GUIAtlas.TitleAtlas_TEXT_PerfectDisguise;		
			case 11:
				return GUIAtlas.TitleAtlas_TEXT_GreatEscape;		
			case 12:
				return GUIAtlas.TitleAtlas_TEXT_OutroVideo;	
			default:
				return new Rect(0,0,0,0);
		}
	}
}
