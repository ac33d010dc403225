/*
 * Shows a horizontally swipeable carousel of downloaded ad images, one per page, with page dots, a
 * title and a back button. Setup builds the static sprites on a new sprite layer, and the
 * per-frame code relies on it having run first. Start runs a loop after every frame that reads the
 * mouse, moves and snaps the shared static scroll offset TouchX, and repositions the icons.
 * Shortly after the loop starts, GetAdList waits for the ad list, loads each image, builds one
 * icon and one page dot per image, then swaps the images in. A click that starts and ends on the
 * centred icon opens that page's ad URL, and one on the back button returns to the start menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoreMuckMenu : MonoBehaviour
{
#region VARIABLES
	public static Sprite BG;
	public static Sprite ButtonBack;
	public static Sprite ImgActivePage;
	public static	Sprite 	TitleMore;
	public static	Sprite 	TitleMuck;
	public static Sprite	Loading;
	
	/// <summary>
	/// Keyed by page index 0 to TotalPages-1, and filled by GetAdList together with InactivePages.
	/// </summary>
	public static Dictionary<int,Sprite> Icons;
	public static Dictionary<int,Sprite> InactivePages;
	/// <summary>
	/// AdURLs, ImageURLs and ImageNames are read by the same page index, and Images is filled in
	/// ImageURLs order.
	/// </summary>
	public static List<string> AdURLs;
	public static List<string> ImageURLs;
	public static List<string> ImageNames;
	public static List<Texture2D> Images;
	
	public static int	TotalPages;
	
	protected 	bool 	introStep1Done			= false;
	protected 	bool 	introStep2Done			= false;
	protected 	bool 	introStep3Done			= false;

	public static int	HUDLayer;

	/// <summary>
	/// Index of the page nearest the scroll position, kept as a float.
	/// </summary>
	public static float activePage;
	/// <summary>
	/// Horizontal scroll offset in pixels: 0 on the first page and negative further right, clamped
	/// to between -(TotalPages-1)*dw and 0.
	/// </summary>
	public static float TouchX;
	/// <summary>
	/// Sign of the last drag, +1 or -1, which sets the direction DoUpdate eases toward.
	/// </summary>
	public static float TouchXAccel;
	public static float lastDistance;
	public static bool 	Holding;
	/// <summary>
	/// Seconds the button has been held, and a release at 1 or more never opens an ad.
	/// </summary>
	public static float HoldCounter;
	/// <summary>
	/// Set when a drag moves more than 3 pixels in one frame, so that release counts as a swipe,
	/// not a click.
	/// </summary>
	protected bool Tapped;
	/// <summary>
	/// Page spacing as a fraction of screen width: on a 1000 px screen the pages are 620 px apart.
	/// </summary>
	public static float dMod = 0.62f;

	public static float TimeStarted;
	protected float startTime;

	protected Vector2 mouseDown;  // screen position where the mouse was at the start of the click (used to determine whether button was pressed within the boundaries of the button)
	protected Vector2 mouseUp;    // screen position where the mouse is released
	protected Vector2 mouseHold;
	protected bool mouseDownLastFrame;
	protected bool mouseDownThisFrame;
	
	public static bool	SetupCompleted = false;
	#endregion
	
	//*************************
	// Setup intiializes sprites and images
	//*************************
	private static Material mTitleAtlas;
	/// <summary>
	/// Returns the new layer index, which is also stored in HUDLayer for the sprites GetAdList adds
	/// later.
	/// </summary>
	public static int Setup()
	{
		Material mBGAtlas		= Resources.Load("GUI/Materials/Backgrounds/mStoreBG") as Material;
		
		// The title atlas path is chosen by the current language.
		mTitleAtlas			= Resources.Load("GUI/Materials/"+csGameManager.CurrentLanguage+"/mTitleAtlas_"+csGameManager.CurrentLanguage) as Material;
		
		// set allthe sprites
		//*** layer 0
		int layer = SpriteCollection.AddLayer();
		HUDLayer = layer;
		
		BG = new Sprite(mBGAtlas);
		SpriteCollection.PushBack(layer, BG);	
		BG.TexturePosition			= new Rect(0,0,1024,1024);
		
		//*** GUI
		// back button
		ButtonBack = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(layer,ButtonBack);
		ButtonBack.TexturePosition 	= new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton);

		TimeStarted	 = Time.time;
		activePage   = Mathf.Round(Mathf.Abs(TouchX) / Screen.width);
		Holding      = false;

		// title
		TitleMore		= new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(layer,TitleMore);
		TitleMore.TexturePosition	= GUIAtlas.TitleAtlas_TEXT_MoreTitle;	
		TitleMuck		= new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(layer,TitleMuck);
		TitleMuck.TexturePosition	= GUIAtlas.TitleAtlas_TEXT_MuckTitle;		
		
		Loading		= new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(layer,Loading);	
		Loading.TexturePosition		= GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading;	
		
		// redrawn
		ResetPositions();
		
		Redraw(Screen.width, Screen.height);
		
		SetupCompleted = true;

		// The new-ads flag is cleared only when some network is reachable.
		if(Application.internetReachability != NetworkReachability.NotReachable){
			csGameManager.NewAdsExist = false;
		}
		
		return layer;
	}
	
	//*************************
	// function to position the sprites on screen
	//*************************
	public static void	Redraw(int screenWidth, int screenHeight)
	{
		float w  = (float)screenWidth;
		float h  = (float)screenHeight;
		float wh = w * 0.5f;
		float hh = h * 0.5f; 
		float aspectX = GUIAtlas.AspectMod.x;
		float aspectY = GUIAtlas.AspectMod.y;
		// MUST REDRAW BACKGROUND
		BG.ScreenPosition		= new Rect(0,0,screenWidth,screenHeight);
		
		// buttons
		ButtonBack.ScreenPosition 	= new Rect((70 - ButtonBack.TexturePosition.width * 0.5f) * aspectX, h - (70 + ButtonBack.TexturePosition.height * 0.5f) * aspectY, ButtonBack.TexturePosition.width * aspectX, ButtonBack.TexturePosition.height * aspectY);
		// The two titles sit either side of the screen centre with a 10-unit scaled gap, 5 on each
		// side.
		TitleMore.ScreenPosition	= new Rect(wh - (TitleMore.TexturePosition.width+5)*aspectX, 20*aspectY, TitleMore.TexturePosition.width * aspectX, TitleMore.TexturePosition.height * aspectY);
		TitleMuck.ScreenPosition	= new Rect(wh + 5*aspectX, 15*aspectY, TitleMuck.TexturePosition.width * aspectX, TitleMuck.TexturePosition.height * aspectY);
		
		// Centres the loading text on screen.
		Loading.ScreenPosition = new Rect(wh - Loading.TexturePosition.width*0.5f*aspectX, hh- Loading.TexturePosition.height *0.5f*aspectY, Loading.TexturePosition.width*aspectX, Loading.TexturePosition.height*aspectY);
	}

	public static void UpdateIcons(){
			// Update the screen position of the images.
		float w  = (float)Screen.width;
		float dw = (float)Screen.width * dMod;
		float h  = (float)Screen.height;
		float wh = w * 0.5f;
		float hh = h * 0.5f; 
		
		float aspectX = GUIAtlas.AspectMod.x;
		float aspectY = GUIAtlas.AspectMod.y;

			// Ensure that you can't scroll past the left bound
		if(TouchX > 0)
			TouchX = 0;
		
			// Ensure that you can't scroll past the right bound
		if(TouchX < (float)((TotalPages-1) * dw * -1 ))
			TouchX = (float)((TotalPages-1) * dw * -1 );
		if(TotalPages > 0){
			for(int i = 0; i < TotalPages; i++){
				// Page i is centred when TouchX equals -dw*i, and the icon is shifted down by 45
				// scaled units.
				Icons[i].ScreenPosition 		= new Rect(TouchX + (dw*i) + wh - Icons[i].TexturePosition.width*aspectX*0.5f, hh- (Icons[i].TexturePosition.height-45)*aspectY*0.5f, Icons[i].TexturePosition.width*aspectX, Icons[i].TexturePosition.height*aspectY);
				// Page dots are 40 scaled units apart, in positions symmetric around the screen
				// centre.
				InactivePages[i].ScreenPosition 		= new Rect(wh-((i+1)-TotalPages*0.5f-0.5f)*40*aspectX-12*aspectX, hh + 220*GUIAtlas.AspectY,24*aspectX, 24*aspectY);
				// Fades and shrinks icons by distance from centre. On a 1000 px screen with TouchX
				// 0, page 0 gets 1, and page 1 gets 1-0.62*1.5=0.07, raised to the floor of 0.2.
				float alpha = 1f - Mathf.Abs((dw*i + TouchX)/Screen.width) * 1.5f;

				if(alpha < 0.2f)
					alpha = 0.2f;
				Icons[i].Alpha = alpha;
				Icons[i].Scale = alpha;
			}
			ImgActivePage.ScreenPosition	= new Rect(wh-((TotalPages*0.5f)-activePage-0.5f)*40*aspectX-12*aspectX, hh	+ 220*GUIAtlas.AspectY, 24*aspectX, 24*aspectY);
		}
	}
	//*************************
	// function called when the menu is exited
	//*************************
	public static void Close()
	{
		// Logs the seconds since Setup recorded TimeStarted.
		csGameManager.TrackEvent("Time Logged In More Muck Menu", Time.time - TimeStarted, true);

	}
	
	//*************************
	// resets the active page and the scroll position
	//*************************
	public static void ResetPositions()
	{
		activePage			= 0f;
		TouchX				= 0f;
	}
	
	//***************************
	// starts the per-frame update loop
	//***************************
	private void Start()
	{
		startTime		= 0f;
		StartCoroutine(CoroutineUpdate());
	}

	IEnumerator CoroutineUpdate()
	{
		while (true) 
		{
			// The loop runs once per frame, after rendering.
			yield return new WaitForEndOfFrame();
			DoUpdate(); 	
			HandleIntroAnimations();
		}
	}
	

	private void DoUpdate()
	{			
		float w  = (float)Screen.width;
		float dw = (float)Screen.width * dMod;
		float h  = (float)Screen.height;
		float wh = w * 0.5f;
		float hh = h * 0.5f; 
		
		float aspectX = GUIAtlas.AspectMod.x;
		float aspectY = GUIAtlas.AspectMod.y;

		// Escape goes back to the start menu and skips the rest of this frame.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			csGameManager.DisplayMenu("StartMenu");
			return;
		}
		
		if(Input.GetKeyDown(KeyCode.JoystickButton15))	
		{
			return;	
		}

		// Cleared each frame, and DoClick sets it again only while a drag goes on.
		Holding = false;
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		DoClick();
		
		// Must follow DoClick, which compares this frame's button state with the previous one.
		mouseDownLastFrame = mouseDownThisFrame;

		// Determine the distance from the current page
		float distance = (Mathf.Abs(TouchX) % dw);
		
		if(distance > dw * 0.5f)
			distance = dw - distance;
				
		activePage			= Mathf.Round((Mathf.Abs(TouchX)) / dw);
		
		if(!Holding){
			// Eases toward a page in the last drag direction, slowing as the distance shrinks.
			TouchX			-= distance * TouchXAccel * Time.deltaTime * 10f;

			// Ensure that you can't scroll past the right bound
			if(TouchX < (float)((TotalPages-1) * dw * -1 ))
				TouchX = (float)((TotalPages-1) * dw * -1 );
			
			// Snap back to correct page if there's not some momentum from either touch drag or inertia from previous scrolling
			if(distance < 1f){
				// Once within a pixel, it lands exactly on a multiple of dw.
				TouchX = (Mathf.Round(TouchX / dw)) * dw;
			}
			
		}
		
		// Update icon screen positions if being touched or if moving (mouse drag) but don't do it if you're 
		// moving due to inertia from previous scroll.
		if(Holding || distance != lastDistance){
			// Icons are moved only while dragging or while the offset is still changing.
			UpdateIcons();
		}

		lastDistance= distance;



		
	}

	public void DoClick()
	{
		float thisX		= Input.mousePosition.x;
		// Flips y to a top-left origin so it matches the sprites' ScreenPosition rects.
		float thisY		= (float)Screen.height - Input.mousePosition.y;
		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseHold = new Vector2(thisX, thisY);
			mouseDown = new Vector2(thisX, thisY);
		}
		if(mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(thisX, thisY);
			if(!Tapped){
				// An ad opens only for a short press that is not a swipe, after both downloads
				// finish, when press and release both fall inside the current page's icon.
				if(HoldCounter < 1f){
					if(csGameManager.AdDownloadCompleted && csGameManager.AdImageDownloadCompleted){
						int page = (int)Mathf.Round(activePage);

						if(Icons.ContainsKey(page) && Icons[page] != null){
							if(Icons[page].ScreenPosition.Contains(mouseDown)){
								if(Icons[page].ScreenPosition.Contains(mouseUp)){
									Application.OpenURL(AdURLs[page]);
								}
							}
						}
					}
				}

				// The back button needs both press and release inside it, with no hold limit.
				if(ButtonBack.ScreenPosition.Contains(mouseDown)){
					if(ButtonBack.ScreenPosition.Contains(mouseUp)){
						StartCoroutine("BackHit");
					}
				}

			}
			// Cleared on every release, so the swipe state never carries into the next click.
			Tapped = false;
		}
		
			// If mouse is down, check if it was down on the last frame as well, and check for a page flip.
		if(mouseDownLastFrame && mouseDownThisFrame)
		{		
			// Pixels moved since last frame, positive when the pointer moves left, which moves the
			// content left.
			float change		= mouseHold.x - thisX;

			if(change > 0f){
				TouchXAccel = 1f;
			}else if( change < 0f){
				TouchXAccel = -1f;
			}
		
			TouchX -= change;

			// Ensure that you can't scroll past the left bound
			if(TouchX > 0)
				TouchX = 0;
			
			float dw = (float)Screen.width * dMod;
			// Ensure that you can't scroll past the right bound
			if(TouchX < (TotalPages-1) * dw * -1 )
				TouchX = (TotalPages-1) * dw * -1;

			Holding		= true;
			HoldCounter	+= Time.deltaTime;
			if(Mathf.Abs(change)>3f){
				Tapped = true;
			}
		}
		else
		{
			HoldCounter = 0;
			Holding		= false;
		}
		

		// Stored every frame so the next frame's change is a per-frame step.
		mouseHold = new Vector2(thisX, thisY);
	}


	
	//**************************************
	// since the unity animations can't do a timed event, I have to call this function manually
	//**************************************
	IEnumerator BackHit()
	{
		// Starts a short scale animation and a click sound, then waits 0.4 s so they show before
		// the menu switches.
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, 
			SelrolinGUIInterpolation.ModTypes.SCALE, 
			SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,
			new Vector3(1f,0f,0f),
			new Vector3(1f,0f,0f),
			2.0f);
		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
		yield return new WaitForSeconds (0.4f);
		csGameManager.DisplayMenu("StartMenu");
		
	}
	#region GUI ANIMATIONS

	public void	HandleIntroAnimations()
	{
		// A zero startTime means the loop has not begun, so the first call records the real time.
		if(startTime==0f)
		{
			startTime = Time.realtimeSinceStartup;
		}
		float timeElapsed		= Time.realtimeSinceStartup - startTime;
		// Ad loading starts once, 0.1 s after the first loop frame.
		if(timeElapsed>0.1f&&!introStep1Done)
		{
			introStep1Done = true;
			StartCoroutine(GetAdList());			
		}
	}
	
	IEnumerator GetAdList(){
		
		// Waits until the ad list is ready, since the lists below are read by index.
		while(csGameManager.AdDownloadCompleted == false){
			yield return null;
		}
		Images = new List<Texture2D>();
		for(int img = 0; img < ImageURLs.Count; img++){
			// A local file with the image's name is used before its URL.
			string localPath			= Application.persistentDataPath + "/" + ImageNames[img];
			if(System.IO.File.Exists(localPath))
			{

				WWW www = new WWW("file:///" + localPath);
				yield return www;
				Images.Add(www.texture);
				www.Dispose();
			}
			else
			{
				WWW www				= new WWW(ImageURLs[img]);
				yield return www;
				
				Images.Add(www.texture);
				www.Dispose();
			}
		}
		csGameManager.AdImageDownloadCompleted = true;
		Debug.Log ("Ads downloaded.");
		TotalPages = ImageURLs.Count;

		Icons = new Dictionary<int, Sprite>();
		InactivePages = new Dictionary<int, Sprite>();
		
		// Each page first shows a placeholder icon with the loading text, plus a dark page dot.
		for(int pages = 0; pages < TotalPages; pages++){
			Sprite Icon = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, Icon);
			Icon.TexturePosition 	= new Rect(GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading);	
			Icons.Add(pages,Icon);	

			Sprite InactivePage	= new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, InactivePage);
			InactivePage.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack);
			InactivePages.Add(pages,InactivePage);
			
		}
		ImgActivePage		= new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(HUDLayer,ImgActivePage);
		ImgActivePage.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_PageDotLight);
	
		activePage = 0;
		UpdateIcons();
		
		while(csGameManager.AdImageDownloadCompleted == false){
			yield return null;
		}
		
		for(int pages = 0; pages < TotalPages; pages++){
			// Each icon gets its own material holding its image, sized to the full image in
			// pixels.
			Material RenderMaterial = new Material(Shader.Find("Selrolin/HUDShader"));
			RenderMaterial.mainTexture		= Images[pages];
			Icons[pages].RenderMaterial 	= RenderMaterial;
			Icons[pages].TexturePosition 	= new Rect(0,0, Images[pages].width,Images[pages].height);
			UpdateIcons();
		}
		// Hides the loading text once every icon has its image.
		Loading.Alpha = 0;
	}
	#endregion
}
