/*
 * Plays short pan-and-zoom animations over one horizontal band of a comic texture, then shows a
 * title card and loads a level. The static Setup picks the band and material from
 * csGameManager.MotionComicId, builds every sprite into a new SpriteCollection layer and sizes
 * them, and Redraw places the two sprites that depend on screen size. When the component wakes, a
 * coroutine runs DoUpdate after each frame. DoUpdate tracks mouse releases, lets a double tap or
 * Escape skip, and drives the IntroAnimation method for the current id, timed from when playback
 * began. ComicCompleted starts ShowTitle, which fades in the loading card and 1.5 seconds later
 * sets the flag that makes DoUpdate load the level. The static sprites must be built by Setup
 * before the instance's first update reads them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Static members hold the sprites and the playing flag, shared by every instance. Instance fields
/// hold the timeline, tap and loading state for one run of the comic.
/// </summary>
public class MotionComic : MonoBehaviour {
	#region INTERFACE
	//-------------------------------
	// Static Variables
	public static Sprite TopBar;
	/// <summary>
	/// These sprites are set by Setup and read by Redraw and the instance coroutines. They stay
	/// null until Setup runs, so code touching LoadingBG, LoadingText or LoadingTextNE needs Setup
	/// to have run first.
	/// </summary>
	public static Sprite BottomBar;
	public static Sprite Text;
	public static Sprite LoadingText;
	public static Sprite LoadingTextNE;
	public static bool   FadeOut;
	public static float  WaitTimer;
	public static Sprite Loading;
	public static Sprite LoadingBG;
	/// <summary>
	/// This is the comic band sprite that each IntroAnimation method moves, scales and fades. Setup
	/// replaces it with a new sprite on every call.
	/// </summary>
	public static Sprite Image = null;
	//add the GUI sprites to a new sprite collection and return its id
	public static int Setup()
	{
		// Creates a new layer, whose id is returned at the end. Every sprite built below is pushed
		// into this layer.
		int ID = SpriteCollection.AddLayer();
		Material atlasMAT;
		Material ssAtlasMAT;
		Material motionComicMAT;
		Rect ComicTexPos = new Rect(0, 0, 0, 0);
		
		//Determine which comic we are using
		switch(csGameManager.MotionComicId){
			// Each id picks one of three horizontal bands of a 1024-wide comic material and writes
			// a saved flag through SetInt. Ids 1 to 3 use mComic1, 4 to 6 use mComic2, 7 to 9 use
			// mComic3 and 10 to 12 use mComic4. Any other id falls back to the id-1 band and key.
			case 1:
			{
				ComicTexPos = new Rect(0, 0, 1024, 342);
				motionComicMAT = Resources.Load("MotionComics/mComic1") as Material;
				// Ids 1, 2 and 3 and the default case all write the same key, so playing any part
				// of the first sequence sets one flag.
				PreviewLabs.PlayerPrefs.SetInt("MC3", 1);
				break;
			}
			case 2:
			{
				// Band rows differ slightly by material. mComic1 uses y 0, 342 and 683 with
				// heights 342, 341 and 341. The other materials use y 343 and height 338 for the
				// middle band, so id 5 covers rows 343 to 680.
				ComicTexPos = new Rect(0, 342, 1024, 341);
				motionComicMAT = Resources.Load("MotionComics/mComic1") as Material;
				PreviewLabs.PlayerPrefs.SetInt("MC3", 1);
				break;
			}
			case 3:
			{
				ComicTexPos = new Rect(0, 683, 1024, 341);
				motionComicMAT = Resources.Load("MotionComics/mComic1") as Material;
				PreviewLabs.PlayerPrefs.SetInt("MC3", 1);
				break;
			}
			case 4:
			{
				ComicTexPos = new Rect(0, 0, 1024, 342);
				motionComicMAT = Resources.Load("MotionComics/mComic2") as Material;
				// Key names do not track the id by a fixed offset: id 4 writes MC2 while id 5
				// writes MC5, so check this table before relying on a key.
				PreviewLabs.PlayerPrefs.SetInt("MC2", 1);
				break;
			}
			case 5:
			{
				ComicTexPos = new Rect(0, 343, 1024, 338);
				motionComicMAT = Resources.Load("MotionComics/mComic2") as Material;
				PreviewLabs.PlayerPrefs.SetInt("MC5", 1);
				break;
			}
			case 6:
			{
				ComicTexPos = new Rect(0, 683, 1024, 341);
				motionComicMAT = Resources.Load("MotionComics/mComic2") as Material;
				PreviewLabs.PlayerPrefs.SetInt("MC4", 1);
				break;
			}
			case 7:
			{
				ComicTexPos = new Rect(0, 0, 1024, 342);
				motionComicMAT = Resources.Load("MotionComics/mComic3") as Material;
				PreviewLabs.PlayerPrefs.SetInt("MC6", 1);
				break;
			}
			case 8:
			{
				ComicTexPos = new Rect(0, 343, 1024, 338);
				motionComicMAT = Resources.Load("MotionComics/mComic3") as Material;
				PreviewLabs.PlayerPrefs.SetInt("MC7", 1);
				break;
			}
			case 9:
			{
				ComicTexPos = new Rect(0, 683, 1024, 341);
				motionComicMAT = Resources.Load("MotionComics/mComic3") as Material;
				PreviewLabs.PlayerPrefs.SetInt("MC8", 1);
				break;
			}
			case 10:
			{
				ComicTexPos = new Rect(0, 0, 1024, 342);
				motionComicMAT = Resources.Load("MotionComics/mComic4") as Material;
				PreviewLabs.PlayerPrefs.SetInt("MC9", 1);
				break;
			}
			case 11:
			{
				ComicTexPos = new Rect(0, 343, 1024, 338);
				motionComicMAT = Resources.Load("MotionComics/mComic4") as Material;
				PreviewLabs.PlayerPrefs.SetInt("MC10", 1);
				break;
			}
			case 12:
			{
				ComicTexPos = new Rect(0, 683, 1024, 341);
				motionComicMAT = Resources.Load("MotionComics/mComic4") as Material;
				PreviewLabs.PlayerPrefs.SetInt("MC11", 1);
				break;
			}
			default:
			{
				ComicTexPos = new Rect(0, 0, 1024, 342);
				motionComicMAT = Resources.Load("MotionComics/mComic1") as Material;
				PreviewLabs.PlayerPrefs.SetInt("MC3", 1);
				break;
			}	
		}
		
		//Create the GUI
		float scaleX = Screen.width / csGameManager.BaseResolution.x;
		// This is the screen size divided by the base resolution. It is used only for the id 2 and
		// 3 start rects below and is then replaced by AspectMod.
		float scaleY = Screen.height / csGameManager.BaseResolution.y;
		Image = new Sprite(motionComicMAT);
		SpriteCollection.PushBack(ID, Image);
		// TexturePosition must be set before ScreenPosition, because the next line reads its width
		// and height.
		Image.TexturePosition = ComicTexPos;
		// Width follows the band width, and height is stretched by ys (1.12). With an AspectMod of
		// 1, a 1024 by 342 band gets a 1024 by 383.04 screen rect.
		Image.ScreenPosition = new Rect(0.0f, 0.0f, Image.TexturePosition.width*GUIAtlas.AspectMod.x, Image.TexturePosition.height*ys*GUIAtlas.AspectMod.y);
		// Ids 2 and 3 start visible at scale 2 with a left offset, because they are reached when
		// the previous part switches MotionComicId mid-sequence. Every other id starts transparent
		// and fades in during its first timed step.
		if(csGameManager.MotionComicId == 2){
			Image.Scale = 2.0f;
			Image.ScreenPosition = new Rect(-450.0f*scaleX, 150.0f*scaleY, Image.TexturePosition.width*scaleX, Image.TexturePosition.height*ys*scaleY);
		}else if(csGameManager.MotionComicId == 3){
			Image.Scale = 2.0f;
			Image.ScreenPosition = new Rect(-550.0f*scaleX, 150.0f*scaleY, Image.TexturePosition.width*scaleX, Image.TexturePosition.height*ys*scaleY);
		}else{
			Image.Alpha = 0.0f;
		}
		
		// From here on, GUI sprites scale by AspectMod rather than by the screen-to-base ratio
		// used above.
		scaleX = GUIAtlas.AspectMod.x;
		scaleY = GUIAtlas.AspectMod.y;
		// Both materials are loaded from a folder and file named after CurrentLanguage, so each
		// language needs its own mTitleAtlas and mLoadingTextAtlas material.
		atlasMAT         = Resources.Load("GUI/Materials/"+csGameManager.CurrentLanguage+"/mTitleAtlas_"       + csGameManager.CurrentLanguage) as Material;
		ssAtlasMAT = Resources.Load("GUI/Materials/"+csGameManager.CurrentLanguage+"/mLoadingTextAtlas_" + csGameManager.CurrentLanguage) as Material;
		
		TopBar = new Sprite(atlasMAT);
		SpriteCollection.PushBack(ID, TopBar);
		TopBar.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		// The top bar spans the full screen width and is 80 units high, scaled by AspectMod.y.
		TopBar.ScreenPosition  = new Rect(0.0f, 0.0f, (float)Screen.width, 80.0f*GUIAtlas.AspectMod.y);
		
		BottomBar = new Sprite(atlasMAT);
		SpriteCollection.PushBack(ID, BottomBar);
		BottomBar.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		// The bottom bar starts 80 scaled units above the bottom edge but is 120 units tall, so 40
		// scaled units lie below the screen.
		BottomBar.ScreenPosition  = new Rect(0.0f, Screen.height-80.0f*GUIAtlas.AspectMod.y, (float)Screen.width, 120.0f*GUIAtlas.AspectMod.y);
		
		Text = new Sprite(ssAtlasMAT);
		SpriteCollection.PushBack(ID, Text);
		Text.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyTapAgainToSkip);
		// Centres the skip hint horizontally and puts its bottom edge 20 scaled units above the
		// screen bottom. For example, with a 1024-wide screen, scale 1 and a 300-wide hint, x is
		// 512 - 150 = 362.
		Text.ScreenPosition  = new Rect(Screen.width * 0.5f - Text.TexturePosition.width  * 0.5f * scaleX, Screen.height - (Text.TexturePosition.height + 20.0f) * scaleY, Text.TexturePosition.width  * scaleX, Text.TexturePosition.height * scaleY);
		// Starts hidden. ResetTap fades it to 0.7 and back when the first tap lands.
		Text.Alpha = 0f;
		
		LoadingBG = new Sprite(atlasMAT);
		SpriteCollection.PushBack(ID, LoadingBG);
		// No ScreenPosition is set here, because Redraw gives this background and the Loading
		// label their screen rects. That makes the Redraw call at the end of Setup required.
		LoadingBG.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		LoadingBG.Alpha = 0f;
		
		Loading = new Sprite(atlasMAT);
		SpriteCollection.PushBack(ID, Loading);
		Loading.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading);
		Loading.Alpha = 0f;
		
		LoadingTextNE = new Sprite(ssAtlasMAT);
		SpriteCollection.PushBack(ID, LoadingTextNE);
		// Id 4 gets a zero rect, so the formula below places a zero-size rect 90 scaled units
		// above the screen centre.
		if(csGameManager.MotionComicId != 4){
			LoadingTextNE.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyNowEntering);
		}else{
			LoadingTextNE.TexturePosition = new Rect(0, 0, 0, 0);
		}
		
		// Centred horizontally, with its centre 90 scaled units above the screen centre, where
		// LoadingText is centred.
		LoadingTextNE.ScreenPosition  = new Rect(Screen.width * 0.5f - LoadingTextNE.TexturePosition.width  * 0.5f * scaleX, Screen.height * 0.5f - (LoadingTextNE.TexturePosition.height * 0.5f + 90f) * scaleY, LoadingTextNE.TexturePosition.width  * scaleX, LoadingTextNE.TexturePosition.height * scaleY);
		LoadingTextNE.Alpha = 0f;
		
		LoadingText = new Sprite(ssAtlasMAT);
		SpriteCollection.PushBack(ID, LoadingText);
		// The title rect depends on the id through GetRectForComicId. An id outside 1 to 12 gives
		// a zero rect, and the label collapses to a point at the screen centre.
		LoadingText.TexturePosition = new Rect(GetRectForComicId(csGameManager.MotionComicId));
		LoadingText.ScreenPosition  = new Rect(Screen.width * 0.5f - LoadingText.TexturePosition.width  * 0.5f * scaleX, Screen.height * 0.5f - LoadingText.TexturePosition.height * 0.5f * scaleY, LoadingText.TexturePosition.width  * scaleX, LoadingText.TexturePosition.height * scaleY);
		LoadingText.Alpha = 0f;
		
		//Set the initial variables
		Redraw(Screen.width, Screen.height);
		// Redraw runs last because it reads the TexturePosition of Loading, which is set above.
		return ID;
	}
	
	/// <summary>
	/// Maps a comic id to its title rect in the loading text atlas. Ids 1 to 3 share one title
	/// because parts 1 and 2 hand over to the next id in the same sequence.
	/// </summary>
	public static Rect GetRectForComicId(int id)
	{
		switch(id)
		{
			case 1:  return GUIAtlas.LoadingTextAtlas_TEXT_BlueTheWard;
			case 2:  return GUIAtlas.LoadingTextAtlas_TEXT_BlueTheWard;
			case 3:  return GUIAtlas.LoadingTextAtlas_TEXT_BlueTheWard;
			case 4:  return GUIAtlas.LoadingTextAtlas_TEXT_BluePrologue;
			case 5:  return GUIAtlas.LoadingTextAtlas_TEXT_BlueMuckScience;
			case 6:  return GUIAtlas.LoadingTextAtlas_TEXT_BlueOozeProcessing;
			case 7:  return GUIAtlas.LoadingTextAtlas_TEXT_BlueDetentionCenter;
			case 8:  return GUIAtlas.LoadingTextAtlas_TEXT_BlueLogistics;
			case 9:  return GUIAtlas.LoadingTextAtlas_TEXT_BlueLaunchZone;
			case 10: return GUIAtlas.LoadingTextAtlas_TEXT_BlueGuardQuarters;
			case 11: return GUIAtlas.LoadingTextAtlas_TEXT_BlueTechnicalSecurity;
			case 12: return GUIAtlas.LoadingTextAtlas_TEXT_BlueWelkHQ;
		}
		// Any id outside 1 to 12 lands here with an empty rect, which Setup uses unchanged.
		return new Rect(0, 0, 0, 0);
	}
	
	//Reposition the graphics based on new screen dimensions
	public static void Redraw(int screenWidth, int screenHeight)
	{
		// Only LoadingBG and Loading are resized here. The other sprites keep the rects Setup gave
		// them.
		float screenW = (float)screenWidth;
		float screenH = (float)screenHeight;
		
		float pivotX = screenW * 0.5f;
		float pivotY = screenH * 0.5f;
		
		//Shift the position/size over to the new screen resolution
		float scaleX = GUIAtlas.AspectMod.x;
		float scaleY = GUIAtlas.AspectMod.y;
		
		//Redo the screen size so the background fills the whole thing
		LoadingBG.ScreenPosition  = new Rect(0.0f, 0.0f, screenWidth, screenHeight);
		// Centres Loading on the pivot. For a 1024 by 768 screen, AspectMod 1 and a 200 by 50
		// texture, the rect is (412, 359, 200, 50).
		Loading.ScreenPosition  = new Rect(pivotX - Loading.TexturePosition.width * scaleX * 0.5f, pivotY - Loading.TexturePosition.height * scaleY * 0.5f, Loading.TexturePosition.width * scaleX, Loading.TexturePosition.height * scaleY);
	}
	
	//Clean up any resources used by the script
	public static void Close(){
	}
	#endregion

	#region COMIC_ANIMATIONS
	/// <summary>
	/// This flag is static, so its value is shared by all instances. SkipTitle or a release before
	/// playback sets it true, and ShowTitle sets it false; Setup does not reset it when a chained
	/// part switches the id.
	/// </summary>
	public static bool     ComicIsPlaying;
	//-------------------------------
	// Local Variables
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	/// <summary>
	/// These two fields give edge detection. A press is a frame where this frame's state is down
	/// and last frame's was up, and a release is the reverse.
	/// </summary>
	protected bool    mouseDownLastFrame;
	protected bool    mouseDownThisFrame;
	/// <summary>
	/// Real time when playback began. Zero means not yet started, and HandleIntroAnimations fills
	/// it in on its first playing frame.
	/// </summary>
	protected float   startTime;
	/// <summary>
	/// Each flag makes its timed step fire once, on the first frame past its threshold, even though
	/// the animation method runs every frame.
	/// </summary>
	protected bool    introStep1Done;
	protected bool    introStep2Done;
	protected bool    introStep3Done;
	protected bool    introStep4Done;
	protected bool    introStep5Done;
	protected bool    introStep6Done;
	protected bool    introStep7Done;
	/// <summary>
	/// Multiplies the band height in every screen rect given to Image.
	/// </summary>
	protected const float ys = 1.12f;
	
	/// <summary>
	/// True during the one-second window after a first release. A second release inside that window
	/// skips the comic.
	/// </summary>
	protected bool Tapped;
	/// <summary>
	/// Set by ShowTitle after its fade. While true, DoUpdate issues the level load instead of
	/// handling input.
	/// </summary>
	protected bool isLoadingLevel;
	/// <summary>
	/// Guards ComicCompleted so the title card starts only once per instance.
	/// </summary>
	protected bool ComicHasCompleted;
	
	//-------------------------------
	// 1. Initialization
	void Awake(){
		// startTime is cleared so the first playing frame records its own start. The
		// HandleIntroAnimations call does nothing here unless ComicIsPlaying is already true.
		startTime = 0.0f;
		HandleIntroAnimations();
		// Drives every later frame through DoUpdate.
		StartCoroutine(CoroutineUpdate());
		// Starts playback one frame later, so the comic begins without waiting for a tap.
		StartCoroutine("SkipTitle");
	}
	
	//-------------------------------
	// 2. Update Coroutine
	IEnumerator CoroutineUpdate(){
		while(true){
			// Runs DoUpdate after each frame is rendered. The loop has no exit and ends only when
			// Unity stops the coroutine with its component or object.
			yield return new WaitForEndOfFrame();
			DoUpdate();
		}
	}
	
	// - Update Handling -
	void DoUpdate(){
		// Escape jumps to the title card. The return keeps this frame from also processing the
		// mouse.
		if(Input.GetKeyDown (KeyCode.Escape)){
			ComicCompleted();
			return;
		}else if(Input.GetKeyDown (KeyCode.Menu)){
			// The menu key only consumes the frame.
			return;
		}
		// Once ShowTitle has set isLoadingLevel, every later frame takes this branch and issues
		// the load call.
		if(isLoadingLevel){
			switch(csGameManager.MotionComicId){
			// Id 4 loads the scene named Level plus PrologueLevelId directly through Unity. All
			// other ids go through csGameManager.LoadLevel with CurrentLevel.
			case 4: Application.LoadLevel("Level" + csGameManager.PrologueLevelId);break;
			default: csGameManager.LoadLevel(csGameManager.CurrentLevel);break;
			}
		}else{
			//Update the mouse + interpolation logic
			mouseDownThisFrame = Input.GetKey (KeyCode.Mouse0);
			// mouseDownThisFrame must be read before DoClick and copied into mouseDownLastFrame
			// after it, or the press and release edges would be missed.
			DoClick();
			mouseDownLastFrame = mouseDownThisFrame;
			
			//Handle the global movie logic
			HandleIntroAnimations();
		}
	}
	
	/// <summary>
	/// Reads the pointer and records the press and release points. On a release it either starts
	/// playback, shows the skip hint or completes the comic.
	/// </summary>
	public void DoClick(){
		float x = Input.mousePosition.x;
		// Input measures y from the bottom and the GUI rects from the top, so y is flipped. On a
		// 768-high screen, a pointer at y 700 becomes 68.
		float y = (Screen.height - Input.mousePosition.y);
		//Record the position the mouse was placed
		if(!mouseDownLastFrame && mouseDownThisFrame){
			mouseDown = new Vector2(x, y);
		}
		//Record the position the mouse was released
		if(mouseDownLastFrame && !mouseDownThisFrame){
			// Only a release acts; a press only stores its position.
			mouseUp = new Vector2(x, y);
			if(ComicIsPlaying){
				if(!ComicHasCompleted){
					// Two releases within the one-second window of ResetTap complete the comic.
					// The first release only shows the hint.
					if(Tapped){
						ComicCompleted();
					}else{
						StartCoroutine("ResetTap");
					}
				}
			}else{
				// A release before playback begins starts it and hides the loading card, the same
				// work SkipTitle does.
				ComicIsPlaying = true;
				LoadingBG.Alpha = 0;
				LoadingText.Alpha = 0;
				LoadingTextNE.Alpha = 0;
			}
		}
	}
	
	/// <summary>
	/// Waits one frame, then starts playback if no release has done so. It also hides the loading
	/// card sprites that ShowTitle later fades in.
	/// </summary>
	IEnumerator SkipTitle(){
		yield return null;
		if(!ComicIsPlaying){
			ComicIsPlaying = true;
			LoadingBG.Alpha = 0;
			LoadingText.Alpha = 0;
			LoadingTextNE.Alpha = 0;
		}
	}
	
	/// <summary>
	/// Fades the skip hint to 0.7 alpha over 0.3 seconds and keeps Tapped true for one second. It
	/// then fades the hint out and clears Tapped.
	/// </summary>
	IEnumerator ResetTap(){
		//Show the skip hint
		SelrolinGUIInterpolation.InterpolateGUI(Text, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.7f, 0.0f, 0.0f), 0.3f);
		Tapped = true;
		yield return new WaitForSeconds(1f);
		//Hide the skip hint
		SelrolinGUIInterpolation.InterpolateGUI(Text, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.3f);
		Tapped = false;
	}
	
	/// <summary>
	/// Each frame while ComicIsPlaying, runs the animation script for the current MotionComicId.
	/// Ids outside 1 to 12 play nothing.
	/// </summary>
	public void HandleIntroAnimations(){
		//Decide which level to intro
		if(ComicIsPlaying){
			// Zero marks an unstarted timeline, so the start time is taken on the first playing
			// frame. Every script measures deltaTime from it in real time, which Time.timeScale
			// does not affect.
			if(startTime == 0){
				startTime = Time.realtimeSinceStartup;
			}
			switch(csGameManager.MotionComicId){
			case 1: 
				IntroAnimation_1();break;
			case 2: 
				IntroAnimation_2();break;
			case 3: 
				IntroAnimation_3();break;
			case 4: 
				IntroAnimation_4();break;
			case 5: 
				IntroAnimation_5();break;
			case 6: 
				IntroAnimation_6();break;
			case 7: 
				IntroAnimation_7();break;
			case 8: 
				IntroAnimation_8();break;
			case 9: 
				IntroAnimation_9();break;
			case 10: 
				IntroAnimation_10();break;
			case 11: 
				IntroAnimation_11();break;
			case 12: 
				IntroAnimation_12();break;
			}
		}
	}
	
	/// <summary>
	/// Only a playing comic that has not yet completed reaches ShowTitle. Escape, a double tap and
	/// a scripted end can therefore all call this without starting the title card twice.
	/// </summary>
	public void ComicCompleted(){
		if(ComicIsPlaying && !ComicHasCompleted){
			ComicHasCompleted = true;
			StartCoroutine("ShowTitle");
		}
	}
	
	IEnumerator ShowTitle(){
		// Clearing ComicIsPlaying stops HandleIntroAnimations from running the script on later
		// frames.
		ComicIsPlaying = false;
		// The background fades to 0.85 alpha and both labels to full alpha, all over 0.5 seconds.
		SelrolinGUIInterpolation.InterpolateGUI(LoadingBG, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(0.85f, 0.0f, 0.0f), 0.5f);
		SelrolinGUIInterpolation.InterpolateGUI(LoadingText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1f, 0.0f, 0.0f), 0.5f);
		SelrolinGUIInterpolation.InterpolateGUI(LoadingTextNE, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1f, 0.0f, 0.0f), 0.5f);
		// The 1.5-second wait keeps the card on screen for one second after the 0.5-second fade
		// before loading starts.
		yield return new WaitForSeconds(1.5f);
		isLoadingLevel = true;
	}
	
//////////////////////////////////////////////////	
	//First comic: Introduction, walk with Elka into The Ward
//////////////////////////////////////////////////
	public void IntroAnimation_1(){
		// Part 1 scales by screen size over base resolution, the same scale Setup uses for the id
		// 2 and 3 start rects.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = Screen.width/csGameManager.BaseResolution.x;
		float barScaleY = Screen.height/csGameManager.BaseResolution.y;
		// At 0.1 s the band is placed at scale 1.4 and fades in over one second.
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			Image.Scale   = 1.4f;
			Image.ScreenPosition = new Rect(100.0f*barScaleX, 150.0f*barScaleY, Image.TexturePosition.width*barScaleX, Image.TexturePosition.height*ys*barScaleY);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1f);
		}
		// At 2 s it zooms from 1.4 to 2.0, with a position target of -650 scaled units in x, both
		// over one second.
		if(deltaTime > 2.0f && !introStep2Done){
			introStep2Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE,  	 SelrolinGUIInterpolation.InterpolationTypes.EASEINOUT,  	new Vector3( 1.4f, 0.0f, 0.0f), new Vector3(2.0f, 0.0f, 0.0f), 1f);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.EASEINOUT,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(-650.0f*barScaleX, 0.0f, 0.0f), 1f);
		}
		// At 4 s, unless the comic was skipped, the id moves to 2 and the menu is switched to NONE
		// and back to MotionComic. ComicIsPlaying keeps its true value because it is static.
		if(deltaTime > 4.0f && !introStep4Done){
			introStep4Done = true;
			if(!ComicHasCompleted){
				csGameManager.MotionComicId = 2;
				csGameManager.DisplayMenu("NONE");
				csGameManager.DisplayMenu("MotionComic");
			}
		}
	}
//////////////////////////////////////////////////
	
//////////////////////////////////////////////////
	//First comic:Part 2 - Explore The Ward
//////////////////////////////////////////////////
	public void IntroAnimation_2(){
		// Part 2 starts visible from Setup, so its first step is an elastic one-second move with a
		// target of -100 scaled units in x.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = GUIAtlas.AspectMod.x;
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.ELASTIC,  new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(-100.0f*barScaleX, 0.0f, 0.0f), 1.0f);
		}
		// At 1.2 s the sequence advances to id 3, the same way part 1 advanced to id 2.
		if(deltaTime > 1.2f && !introStep4Done){
			introStep4Done = true;
			if(!ComicHasCompleted){
				csGameManager.MotionComicId = 3;
				csGameManager.DisplayMenu("NONE");
				csGameManager.DisplayMenu("MotionComic");
			}
		}
	}
//////////////////////////////////////////////////
	
//////////////////////////////////////////////////
	//First comic:Part 3 - Jump backwards and Fade to Black
//////////////////////////////////////////////////
	public void IntroAnimation_3(){
		// Over three seconds, moves toward 450 scaled units in x while the scale goes from its
		// current value to 1.3.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = GUIAtlas.AspectMod.x;
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.LINEAR,  	new Vector3(  0.0f,  0.0f,  0.0f), new Vector3(450.0f*barScaleX,  0.0f,  0.0f), 3.0f);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE,  	 SelrolinGUIInterpolation.InterpolationTypes.LINEAR,  	new Vector3(  Image.Scale,  0.0f,  0.0f), new Vector3(1.3f,  0.0f,  0.0f), 3.0f);
		}
		if(deltaTime > 1.0f && !introStep2Done){
			introStep2Done = true;
		}
		// The fade to black starts at 2 s and ends at 3 s, half a second before completion at 3.5
		// s.
		if(deltaTime > 2.0f && !introStep3Done){
			introStep3Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA,	 SelrolinGUIInterpolation.InterpolationTypes.EASEIN,   	new Vector3( 1.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 1.0f);
		}
		// Part 3 ends the sequence, so it calls ComicCompleted instead of switching the id.
		if(deltaTime > 3.5f && !introStep4Done){
			introStep4Done = true;
			ComicCompleted();
		}
	}
//////////////////////////////////////////////////
	
//////////////////////////////////////////////////
	//Second comic: Flashback to Character Creation, then Hologram Sequence
//////////////////////////////////////////////////
	public void IntroAnimation_4(){
		// The id 4 script runs about ten seconds: fade in at 0.1 s, a move of (400, -170) at 1 s
		// and a move of 580 in x at 3 s. A zoom to 2.6 follows at 6.5 s, then a two-second fade
		// out at 7.5 s, and it completes at 10 s.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = GUIAtlas.AspectMod.x;
		float barScaleY = GUIAtlas.AspectMod.y;
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			Image.Scale   = 2.05f;
			// The start rect is offset -500 scaled units in x and 250 in y, at scale 2.05.
			Image.ScreenPosition = new Rect(-500.0f*barScaleX, 250.0f*barScaleY, Image.TexturePosition.width*barScaleX, Image.TexturePosition.height*ys*barScaleY);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 1.0f && !introStep2Done){
			introStep2Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.LINEAR,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(400.0f*barScaleX, -170.0f*barScaleY, 0.0f), 2.0f);
		}
		if(deltaTime > 3.0f && !introStep3Done){
			introStep3Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.LINEAR,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(580.0f*barScaleX, 0.0f, 0.0f), 2.5f);
		}
		// The zoom starts from Image.Scale as it is when this step fires, so a change to an
		// earlier step's scale carries into this one.
		if(deltaTime > 6.5f && !introStep4Done){
			introStep4Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE,  	 SelrolinGUIInterpolation.InterpolationTypes.LINEAR,  	new Vector3(  Image.Scale,  0.0f,  0.0f), new Vector3(2.6f,  0.0f,  0.0f), 3.0f);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.LINEAR,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(100.0f*barScaleX, 0.0f, 0.0f), 3.0f);
		}
		if(deltaTime > 7.5f && !introStep5Done){
			introStep5Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.LINEAR,  	new Vector3( 1.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 2.0f);
		}
		// Completion comes half a second after the fade out ends at 9.5 s.
		if(deltaTime > 10.0f && !introStep7Done){
			introStep7Done = true;
			ComicCompleted();
		}
	}
//////////////////////////////////////////////////

//////////////////////////////////////////////////
	//Third comic: Pan up the hologram
//////////////////////////////////////////////////
	public void IntroAnimation_5(){
		// For id 5, the zoom from 2.2 to 1.8 and the (-840, -100) position change both start at 1
		// s and run three seconds. They finish together at 4 s, when the fade out begins.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = GUIAtlas.AspectMod.x;
		float barScaleY = GUIAtlas.AspectMod.y;
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			Image.Scale   = 2.2f;
			// The start rect is offset 480 scaled units in x and 270 in y, at scale 2.2, before
			// the fade in.
			Image.ScreenPosition = new Rect(480.0f*barScaleX, 270.0f*barScaleY, Image.TexturePosition.width*barScaleX, Image.TexturePosition.height*ys*barScaleY);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 1.0f && !introStep2Done){
			introStep2Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE,  	 SelrolinGUIInterpolation.InterpolationTypes.LINEAR,  	new Vector3(  Image.Scale,  0.0f,  0.0f), new Vector3(1.8f,  0.0f,  0.0f), 3.0f);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(-840.0f*barScaleX, -100.0f*barScaleY, 0.0f), 3.0f);
		}
		if(deltaTime > 4.0f && !introStep3Done){
			introStep3Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 1.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 1.0f);
		}
		// The one-second fade out ends exactly at the 5 s completion.
		if(deltaTime > 5.0f && !introStep4Done){
			introStep4Done = true;
			ComicCompleted();
		}
	}
//////////////////////////////////////////////////

	//////////////////////////////////////////////////
	//Fourth comic: Pan up the hologram
	//////////////////////////////////////////////////
	public void IntroAnimation_6(){
		// This script centres the start vertically. For a 768-high screen, scale 1 and the
		// 341-high band, y is 384 - (170.5 + 200) = 13.5.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = GUIAtlas.AspectMod.x;
		float barScaleY = GUIAtlas.AspectMod.y;
		float fullScreenY = Screen.height;
		float pivotY = fullScreenY*0.5f;
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			Image.Scale   = 2.5f;
			Image.ScreenPosition = new Rect(0.0f*barScaleX, pivotY - (Image.TexturePosition.height*0.5f+200)*barScaleY, Image.TexturePosition.width*barScaleX, Image.TexturePosition.height*ys*barScaleY);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 2.0f && !introStep2Done){
			introStep2Done = true;
			// At the 2 s mark, zooms from 2.5 to 1.25 with an eased position change of 175 scaled
			// units in y, both over one second.
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE,  	 SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3(  Image.Scale,  0.0f,  0.0f), new Vector3(1.25f,  0.0f,  0.0f), 1f);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(0.0f, 175.0f*barScaleY, 0.0f), 1f);
		}
		if(deltaTime > 5.0f && !introStep3Done){
			introStep3Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 1.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 6.0f && !introStep4Done){
			introStep4Done = true;
			ComicCompleted();
		}
	}
	//////////////////////////////////////////////////

	//////////////////////////////////////////////////
	//comic 5: Pan up the hologram
	//////////////////////////////////////////////////
	public void IntroAnimation_7(){
		// Id 7 holds the faded-in band from 0.1 s to 3 s. It then zooms from 2 to 1.4 with a
		// (-600, 50) position change, fades out at 5 s and completes at 6 s.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = GUIAtlas.AspectMod.x;
		float barScaleY = GUIAtlas.AspectMod.y;
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			Image.Scale   = 2f;
			Image.ScreenPosition = new Rect(500.0f*barScaleX, 120.0f*barScaleY, Image.TexturePosition.width*barScaleX, Image.TexturePosition.height*ys*barScaleY);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 3.0f && !introStep2Done){
			introStep2Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE,  	 SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3(  Image.Scale,  0.0f,  0.0f), new Vector3(1.4f,  0.0f,  0.0f), 1f);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(-600.0f*barScaleX, 50.0f*barScaleY, 0.0f), 1f);
		}
		if(deltaTime > 5.0f && !introStep3Done){
			introStep3Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 1.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 6.0f && !introStep4Done){
			introStep4Done = true;
			ComicCompleted();
		}
	}
	//////////////////////////////////////////////////

	//////////////////////////////////////////////////
	//Sixth comic: Pan up the hologram
	//////////////////////////////////////////////////
	public void IntroAnimation_8(){
		// Id 8 uses a 338-high band. With a 768-high screen and scale 1, its start y is 384 - (169
		// + 35) = 180.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = GUIAtlas.AspectMod.x;
		float barScaleY = GUIAtlas.AspectMod.y;
		float fullScreenY = Screen.height;
		float pivotY = fullScreenY*0.5f;
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			Image.Scale   = 1.3f;
			Image.ScreenPosition = new Rect(20.0f*barScaleX, pivotY - (Image.TexturePosition.height*0.5f+35)*barScaleY, Image.TexturePosition.width*barScaleX, Image.TexturePosition.height*ys*barScaleY);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 1.0f && !introStep2Done){
			introStep2Done = true;
			// Unlike ids 5 to 7 and 9 to 12, this zoom grows, from 1.3 to 1.6.
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE,  	 SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3(  Image.Scale,  0.0f,  0.0f), new Vector3(1.6f,  0.0f,  0.0f), 1f);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(-270.0f*barScaleX, 0.0f*barScaleY, 0.0f), 1f);
		}
		if(deltaTime > 4.0f && !introStep3Done){
			introStep3Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 1.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 5.0f && !introStep4Done){
			introStep4Done = true;
			ComicCompleted();
		}
	}
	//////////////////////////////////////////////////

	//////////////////////////////////////////////////
	//Seventh comic: Pan up the hologram
	//////////////////////////////////////////////////
	public void IntroAnimation_9(){
		// Same shape as id 7, with a start offset of 400 in x and a position change of -510 in x
		// at 3 s.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = GUIAtlas.AspectMod.x;
		float barScaleY = GUIAtlas.AspectMod.y;
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			Image.Scale   = 2f;
			Image.ScreenPosition = new Rect(400.0f*barScaleX, 150.0f*barScaleY, Image.TexturePosition.width*barScaleX, Image.TexturePosition.height*ys*barScaleY);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 3.0f && !introStep2Done){
			introStep2Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE,  	 SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3(  Image.Scale,  0.0f,  0.0f), new Vector3(1.3f,  0.0f,  0.0f), 1f);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(-510.0f*barScaleX, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 5.0f && !introStep3Done){
			introStep3Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 1.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 6.0f && !introStep4Done){
			introStep4Done = true;
			ComicCompleted();
		}
	}
	//////////////////////////////////////////////////
	//Eighth comic: Pan up the hologram
	//////////////////////////////////////////////////
	public void IntroAnimation_10(){
		// Id 10 has the tightest timing. It fades in at 0.1 s, zooms to 1.3 with a -160 x change
		// at 0.5 s, then makes an elastic -200 x change at 1.5 s as the first move ends. It fades
		// out at 4 s and completes at 5 s.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = GUIAtlas.AspectMod.x;
		float barScaleY = GUIAtlas.AspectMod.y;
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			Image.Scale   = 2f;
			Image.ScreenPosition = new Rect(280.0f*barScaleX, 150.0f*barScaleY, Image.TexturePosition.width*barScaleX, Image.TexturePosition.height*ys*barScaleY);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1f);
		}
		// This step starts while the one-second fade in that began at 0.1 s is still running.
		if(deltaTime > 0.5f && !introStep2Done){
			introStep2Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(-160.0f*barScaleX, 0.0f, 0.0f), 1f);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE,  	 SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3(  Image.Scale,  0.0f,  0.0f), new Vector3(1.3f,  0.0f,  0.0f), 1f);
		}
		if(deltaTime > 1.5f && !introStep3Done){
			introStep3Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.ELASTIC,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(-200.0f*barScaleX, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 4.0f && !introStep4Done){
			introStep4Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 1.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 5.0f && !introStep5Done){
			introStep5Done = true;
			ComicCompleted();
		}
	}
	//////////////////////////////////////////////////
	//Ninth comic: Pan up the hologram
	//////////////////////////////////////////////////
	public void IntroAnimation_11(){
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = GUIAtlas.AspectMod.x;
		float barScaleY = GUIAtlas.AspectMod.y;
		float fullScreenY = Screen.height;
		float pivotY = fullScreenY*0.5f;
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			Image.Scale   = 2f;
			// Starts 190 scaled units in and centred vertically on the band. With a 768-high
			// screen, scale 1 and the 338-high band, y is 384 - 169 = 215.
			Image.ScreenPosition = new Rect(190.0f*barScaleX, pivotY - Image.TexturePosition.height*0.5f*barScaleY, Image.TexturePosition.width*barScaleX, Image.TexturePosition.height*ys*barScaleY);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 3.0f && !introStep2Done){
			introStep2Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE,  	 SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3(  Image.Scale,  0.0f,  0.0f), new Vector3(1.3f,  0.0f,  0.0f), 1f);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(-200.0f*barScaleX, -35.0f*barScaleY, 0.0f), 1f);
		}
		if(deltaTime > 5.0f && !introStep3Done){
			introStep3Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 1.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 6.0f && !introStep4Done){
			introStep4Done = true;
			ComicCompleted();
		}
	}
	//////////////////////////////////////////////////
	
	//////////////////////////////////////////////////
	//Tenth comic: Pan up the hologram
	//////////////////////////////////////////////////
	public void IntroAnimation_12(){
		// Id 12 fades in at scale 1.8, then at 1.5 s eases to 1.7 with a -700 x change. It fades
		// out at 4 s and completes at 5 s.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		float barScaleX = GUIAtlas.AspectMod.x;
		float barScaleY = GUIAtlas.AspectMod.y;
		if(deltaTime > 0.1f && !introStep1Done){
			introStep1Done = true;
			Image.Scale   = 1.8f;
			Image.ScreenPosition = new Rect(400.0f*barScaleX, 150.0f*barScaleY, Image.TexturePosition.width*barScaleX, Image.TexturePosition.height*ys*barScaleY);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 1.5f && !introStep2Done){
			introStep2Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE,  	 SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 	 new Vector3(  Image.Scale,  0.0f,  0.0f), new Vector3(1.7f,  0.0f,  0.0f), 1f);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION,  SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,  	new Vector3( 0.0f, 0.0f, 0.0f), new Vector3(-700.0f*barScaleX, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 4.0f && !introStep3Done){
			introStep3Done = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN,  	new Vector3( 1.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 1f);
		}
		if(deltaTime > 5.0f && !introStep4Done){
			introStep4Done = true;
			ComicCompleted();
		}
	}
	//////////////////////////////////////////////////
	#endregion
}
