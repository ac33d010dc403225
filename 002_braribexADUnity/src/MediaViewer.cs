/*
 * Shows one motion-comic panel full screen for the chosen media item, with pinch zoom, horizontal
 * drag with inertia, and title and frame bars that a tap slides in or out. The static Setup builds
 * the sprites in a new sprite layer, picks the comic sheet and strip from csGameManager.MediaID,
 * resets pan and zoom, and calls Redraw, which parks the bars and back button just off screen. The
 * component's own coroutine then calls DoUpdate each frame, which feeds DoClick, changes the
 * static ZoomLevel, TouchX and TouchY, and repositions the panel through UpdateImage. LoadBars and
 * UnloadBars slide the bars by equal and opposite offsets, and BackHit or Escape returns to the
 * media menu.
 */
using UnityEngine;
using System.Collections;
public class MediaViewer : MonoBehaviour
{
	
	/// <summary>
	/// The sprites are static and shared, so the static layout methods and the per-frame input code
	/// all work on the one set made by Setup; they stay null until Setup runs.
	/// </summary>
	public static Sprite BG;
	public static Sprite BGTop;
	public static Sprite BGBottom;
	
	public static Sprite BGTopStretch;
	public static Sprite BGBottomStretch;
	
	public static Sprite ButtonBack;
	public static Sprite Image;
	public static Sprite Loading;
	public static Sprite LoadingBG;
	
	public static Sprite Title;
	
	/// <summary>
	/// Pan offsets in screen pixels that UpdateImage adds to the screen center; DoUpdate keeps
	/// TouchX within a zoom-dependent limit and recomputes TouchY from ZoomLevel on each pinch.
	/// </summary>
	public static float TouchX;
	public static float TouchY;
	
	/// <summary>
	/// Horizontal fling still to be applied: DoClick adds drag distance to it, and DoUpdate moves
	/// TouchX by a share of it each frame while shrinking it.
	/// </summary>
	public static float TouchXAccel;
	public static float TouchYAccel;
	
	/// <summary>
	/// Time.time stamped by Setup; Close reports the seconds elapsed since then.
	/// </summary>
	public  static float  TimeStarted;
	
	/// <summary>
	/// True while the bars are on screen; LoadBars and UnloadBars check and flip it, so each slide
	/// runs only from the opposite state.
	/// </summary>
	public static bool BarsLoaded=false;
	
	/// <summary>
	/// Scale of the comic panel, kept between 1 and 1.9 by the pinch code in DoUpdate.
	/// </summary>
	public static float ZoomLevel=1f;
	
	
	/// <summary>
	/// Of these, only introStep1Done is set, by HandleIntroAnimations.
	/// </summary>
	protected bool introStep1Done=false;
	protected bool introStep2Done=false;
	protected bool introStep3Done=false;
	
	/// <summary>
	/// Zero means HandleIntroAnimations has not yet recorded its start time.
	/// </summary>
	protected float startTime = 0f;
	
	
	/// <summary>
	/// Heights of the top and bottom stretch strips before AspectMod scaling; Redraw and both bar
	/// slides use the same values, so the in and out moves cancel.
	/// </summary>
	public static float TH = 65;
	public static float BH = 50;
	
	
	/// <summary>
	/// Pointer positions with y measured from the top of the screen: mouseDown at press, mouseUp at
	/// release, and mouseHold the previous frame's position for drag deltas.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected Vector2 mouseHold;
	
	/// <summary>
	/// Edge detection of the primary button: DoUpdate samples this frame, calls DoClick, then
	/// copies the value into the last-frame flag.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	
	/// <summary>
	/// Set by a pinch or a fast fling so that the release ending it does not count as a tap;
	/// DoClick clears it on each release.
	/// </summary>
	protected bool Tapped=false;
	
	
	/// <summary>
	/// Copies of GUIAtlas.AspectMod taken in Setup; Redraw and UpdateImage use them alongside
	/// AspectMod itself.
	/// </summary>
	public static float ax;
	public static float ay;
	
	
	
	
	/// <summary>
	/// Returns the index of the new layer holding every sprite of this view. All sprites must exist
	/// before the closing Redraw call, which reads each of them; they are pushed as BG, Image, the
	/// two stretch strips, BGBottom, BGTop, Title, then ButtonBack.
	/// </summary>
	public static  int Setup ()
	{
		// Create overall state layer, adding to state manager in order
		int Layer_idx = SpriteCollection.AddLayer ();
		
		// The title atlas is per language, so both the folder and the file name carry
		// csGameManager.CurrentLanguage.
		Material mat = (Material)Resources.Load ("GUI/Materials/" + csGameManager.CurrentLanguage + "/mTitleAtlas_" + csGameManager.CurrentLanguage) as Material;
		
		ax= GUIAtlas.AspectMod.x;
		ay= GUIAtlas.AspectMod.y;
		
		BG = new Sprite (mat);
		SpriteCollection.PushBack (Layer_idx, BG);
		BG.TexturePosition = new Rect (GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace); 
		
		
		Material ComicMat;
		Rect Position=new Rect();
		
		// Each comic sheet is 1024 wide and holds three strips stacked at y 0, 343 and 683. The
		// media ID picks the sheet and the strip; for example ID 7 gives mComic3 at y 343, height
		// 338, and IDs not listed fall back to the first strip of mComic1.
		switch(csGameManager.MediaID)
		{
		case 3:
			ComicMat = (Material)Resources.Load ("MotionComics/mComic1") as Material;
			Position=new Rect(0f,0f,1024f,342f);
			break;
		case 2:
			ComicMat = (Material)Resources.Load ("MotionComics/mComic2") as Material;
			Position=new Rect(0f,0f,1024f,342f);
			break;
		case 5:
			ComicMat = (Material)Resources.Load ("MotionComics/mComic2") as Material;
			Position=new Rect(0f,343f,1024f,338f);
			break;
		case 4:
			ComicMat = (Material)Resources.Load ("MotionComics/mComic2") as Material;
			Position=new Rect(0f,683f,1024f,341f);
			break;
		case 6 :
			ComicMat = (Material)Resources.Load ("MotionComics/mComic3") as Material;
			Position=new Rect(0f,0f,1024f,342f);
			break;
		case 7:
			ComicMat = (Material)Resources.Load ("MotionComics/mComic3") as Material;
			Position=new Rect(0f,343f,1024f,338f);
			break;
		case 8:
			ComicMat = (Material)Resources.Load ("MotionComics/mComic3") as Material;
			Position=new Rect(0f,683f,1024f,341f);
			break;
		case 9:
			ComicMat = (Material)Resources.Load ("MotionComics/mComic4") as Material;
			Position=new Rect(0f,0f,1024f,342f);
			break;
		case 10:
			ComicMat = (Material)Resources.Load ("MotionComics/mComic4") as Material;
			Position=new Rect(0f,343f,1024f,338f);
			break;
		case 11:
			ComicMat = (Material)Resources.Load ("MotionComics/mComic4") as Material;
			Position=new Rect(0f,683f,1024f,341f);
			break;
        default:
				ComicMat = (Material)Resources.Load ("MotionComics/mComic1") as Material;
			Position=new Rect(0f,0f,1024f,342f);
			break;
		}
		Image= new Sprite(ComicMat);
		SpriteCollection.PushBack(Layer_idx,Image);
		Image.TexturePosition=Position; 
		
		BGBottomStretch = new Sprite (mat);
		SpriteCollection.PushBack (Layer_idx, BGBottomStretch);
		BGBottomStretch.TexturePosition = new Rect (GUIAtlas.TitleAtlas_GRAPHIC_FrameCenter); 
		
		BGTopStretch = new Sprite (mat);
		SpriteCollection.PushBack (Layer_idx, BGTopStretch);
		BGTopStretch.TexturePosition = new Rect (GUIAtlas.TitleAtlas_GRAPHIC_FrameCenter); 
		
		BGBottom = new Sprite (mat);
		SpriteCollection.PushBack (Layer_idx, BGBottom);
		BGBottom.TexturePosition = new Rect (GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom); 
		
		BGTop = new Sprite (mat);
		SpriteCollection.PushBack (Layer_idx, BGTop);		
		BGTop.TexturePosition = new Rect (GUIAtlas.TitleAtlas_GRAPHIC_FrameTop); 
		
		Title = new Sprite(mat);
		SpriteCollection.PushBack(Layer_idx,Title);
		// The title text region comes from MediaMenu.GetRectForTitle for the same media ID.
		Title.TexturePosition=new Rect( MediaMenu.GetRectForTitle (csGameManager.MediaID) ); 

		ButtonBack = new Sprite (mat);
		SpriteCollection.PushBack (Layer_idx, ButtonBack);
		
	
		
		ButtonBack.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton );
		
		
		

		// Pan, fling and zoom are static, so without this reset the values from a previous visit
		// would carry over.
		TouchX = 0f;
		TouchY = 0f;
		
		TouchXAccel = 0f;
		TouchYAccel = 0f;
		ZoomLevel=1f;
		
		TimeStarted=Time.time;
		
		// Redraw parks the bars off screen, so the flag must start false to match.
		BarsLoaded=false;
		
		Redraw( Screen.width,  Screen.height);
		
		
		return Layer_idx;
	}
	 
	/// <summary>
	/// Places every sprite for the given screen size with the bars hidden: the top strips sit just
	/// above y 0 and the bottom ones just below screenHeight. The title is centred on y -40 and the
	/// back button is centred 70 units from the left edge and 70 units below the screen bottom, all
	/// scaled by AspectMod.
	/// </summary>
	public static void Redraw (int screenWidth, int screenHeight)
	{
		float W = screenWidth;
		float H = screenHeight;
		

		float CX = W * 0.5f;
		
		BG.ScreenPosition = new Rect (0f, 0f, screenWidth, screenHeight);
		
		// Stacks upward from the top edge: BGTop fills the frame-top height just above 0, and the
		// TH-high stretch strip sits directly above it.
		BGTopStretch.ScreenPosition = new Rect (0f, (TH + GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height) *-GUIAtlas.AspectMod.y,W, TH * GUIAtlas.AspectMod.y);
		BGBottomStretch.ScreenPosition = new Rect (0, H + GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom.height * GUIAtlas.AspectMod.y, W,  BH * GUIAtlas.AspectMod.y);		
		BGTop.ScreenPosition = new Rect (0f, GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height*-GUIAtlas.AspectMod.y, W,  GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height* GUIAtlas.AspectMod.y);		
		BGBottom.ScreenPosition = new Rect (0f, H,W,  GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom.height*GUIAtlas.AspectMod.y);
	 
	 	Title.ScreenPosition = new Rect (CX - Title.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, (-40f - Title.TexturePosition.height * 0.5f) * GUIAtlas.AspectMod.y, Title.TexturePosition.width * GUIAtlas.AspectMod.x, Title.TexturePosition.height * GUIAtlas.AspectMod.y);


		ButtonBack.ScreenPosition = new Rect ((70 - ButtonBack.TexturePosition.width * 0.5f) *ax, H + (70 - ButtonBack.TexturePosition.height*0.5f)*ay, ButtonBack.TexturePosition.width * GUIAtlas.AspectMod.x, ButtonBack.TexturePosition.height*GUIAtlas.AspectMod.y);
		
		UpdateImage();
	}

	/// <summary>
	/// Centres the panel on screen, shifted by TouchX and TouchY, and applies ZoomLevel as its
	/// Scale. Only the vertical offset includes ZoomLevel, and the TouchY set by a pinch cancels
	/// it: with height 342, ay 1 and zoom 1.5, TouchY is 85.5 and y is CY + 85.5 - 256.5 = CY -
	/// 171, the same as at zoom 1.
	/// </summary>
	public static void UpdateImage()
	{
		float CY = Screen.height * 0.5f;
		float CX = Screen.width * 0.5f;
		
		Image.ScreenPosition = new Rect (CX + TouchX - Image.TexturePosition.width * 0.5f *ax, CY + TouchY - Image.TexturePosition.height * 0.5f*ZoomLevel*ay, Image.TexturePosition.width *ax, Image.TexturePosition.height*ay);
		Image.Scale=ZoomLevel;
	}
	
	/// <summary>
	/// Slides each bar sprite over 0.2 s from its Redraw spot to on screen. For example, BGTop
	/// moves down by (frame-top height + TH)*ay, so its top lands at TH*ay, and the stretch strip
	/// above it then spans 0 to TH*ay. Does nothing if the bars are already loaded.
	/// </summary>
	public static void LoadBars()
	{
		if (!BarsLoaded)
		{
			BarsLoaded=true;
			// The title centre moves from -40 to +40, and the back button centre moves from H+70
			// to H-70, in aspect-scaled units.
			SelrolinGUIInterpolation.InterpolateGUI (	Title,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0, 0),
			                                   		new Vector3 (0f, 80*GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	);
			
			SelrolinGUIInterpolation.InterpolateGUI (	ButtonBack,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0, 0),
			                                   		new Vector3 (0f, -140f*GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	);
			
			
			SelrolinGUIInterpolation.InterpolateGUI (	BGTopStretch,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0, 0),
			                                   		new Vector3 (0f, (GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height+TH)*GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	);
			                                	
			                                	
			                                	
			 // BGBottom and its stretch strip move up by (frame-bottom height + BH)*ay, which
			 // leaves the stretch strip covering the last BH*ay pixels of the screen.
			 SelrolinGUIInterpolation.InterpolateGUI (	BGBottomStretch,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0, 0),
			                                   		new Vector3 (0, -(GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom.height+BH)*GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	);  
			                                	
			                                	                                       
			 SelrolinGUIInterpolation.InterpolateGUI (	BGTop,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0f, 0),
			                                   		new Vector3 (0f, (GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height+TH)*GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	) ;
			 SelrolinGUIInterpolation.InterpolateGUI (	BGBottom,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0, 0),
			                                   		new Vector3 (0, (GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom.height+BH)*-GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	);                                
		}
	}
	
	
	
	
	/// <summary>
	/// Runs the same six slides with every offset negated, so a LoadBars followed by this call
	/// returns each sprite to its Redraw position. Does nothing unless the bars are loaded.
	/// </summary>
	public static void UnloadBars()
	{
		if (BarsLoaded)
		{
			BarsLoaded=false;
			SelrolinGUIInterpolation.InterpolateGUI (	Title,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0, 0),
			                                   		new Vector3 (0f, -80*GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	);
			
			SelrolinGUIInterpolation.InterpolateGUI (	ButtonBack,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0, 0),
			                                   		new Vector3 (0f, 140f*GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	);
			
			
			SelrolinGUIInterpolation.InterpolateGUI (	BGTopStretch,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0, 0),
			                                   		new Vector3 (0f, (GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height+TH)*-GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	);
			 // The two minus signs give a positive offset, the reverse of the LoadBars move.
			 SelrolinGUIInterpolation.InterpolateGUI (	BGBottomStretch,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0, 0),
			                                   		new Vector3 (0, -(GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom.height+BH)*-GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	);                                                          
			 SelrolinGUIInterpolation.InterpolateGUI (	BGTop,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0, 0),
			                                   		new Vector3 (0f, (GUIAtlas.TitleAtlas_GRAPHIC_FrameTop.height+TH)*-GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	) ;
			 SelrolinGUIInterpolation.InterpolateGUI (	BGBottom,
			                                    	SelrolinGUIInterpolation.ModTypes.POSITION,
			                                   		SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			                                   		new Vector3 (0, 0, 0),
			                                   		new Vector3 (0, (GUIAtlas.TitleAtlas_GRAPHIC_FrameBottom.height+BH)*GUIAtlas.AspectMod.y, 0f),
			                                   		0.2f
			                                	);                                
		}
	}
	
	
	
	
	
	/// <summary>
	/// Sends the seconds since Setup to csGameManager.TrackEvent under the media-menu time label.
	/// </summary>
	public static void Close ()
	{
		
		csGameManager.TrackEvent( "Time Logged In Media Menu", (Time.time-TimeStarted), true );
		
	}		
	
	
	
	/// <summary>
	/// Starts the per-frame loop and resets startTime, so the intro timer starts over for this
	/// instance.
	/// </summary>
	void  Awake ()
	{
		startTime = 0f;
		StartCoroutine (CoroutineUpdate ());
	}
	
	/// <summary>
	/// Runs after each frame finishes rendering, for as long as the component lives: input first,
	/// then the intro timer. DoUpdate reads Image and ButtonBack, so Setup must have run first.
	/// </summary>
	IEnumerator CoroutineUpdate ()
	{
		while (true) {
			yield return new WaitForEndOfFrame ();
			DoUpdate ();
			HandleIntroAnimations ();
			
		}
	}
	
	private void DoUpdate ()
	{
		// Escape leaves for the media menu at once and skips the rest of this frame's input.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			csGameManager.DisplayMenu("MediaMenu");
			 return;   
        }
        
	    // The Menu key also ends this frame's handling, with no other effect.
	    if(Input.GetKeyDown(KeyCode.Menu))
	   { 
			return;
	    }
		
		
		bool update =false;
		
		// With two or more touches, only the first two are read, as a pinch; each finger's
		// previous spot is its position minus deltaPosition.
		if (Input.touchCount > 1) 
		{
			
			Touch TouchOne = Input.GetTouch(0);
			Touch TouchTwo = Input.GetTouch(1);
			
			Vector2 TouchOnePrevPos = TouchOne.position - TouchOne.deltaPosition;
			Vector2 TouchTwoPrevPos = TouchTwo.position - TouchTwo.deltaPosition;
			
			// Squared distances avoid a square root. For example, fingers going from 300 to 310
			// pixels apart give 96100 - 90000 = 6100, which raises the zoom by 0.0305.
			var sqrCurrentDist = (TouchOne.position - TouchTwo.position).sqrMagnitude;
			var sqrPrevDist = (TouchOnePrevPos - TouchTwoPrevPos).sqrMagnitude;
			var delta = sqrCurrentDist - sqrPrevDist;
			
			
			ZoomLevel+=delta*0.000005f;
			
			
			
			if(ZoomLevel<1f)ZoomLevel=1f;
			if(ZoomLevel>1.9f)ZoomLevel=1.9f;
			
			// Shifts the panel vertically in step with the zoom, and sets Tapped so that the
			// release does not toggle the bars.
			TouchY =(ZoomLevel-1f)*Image.TexturePosition.height*0.5f*GUIAtlas.AspectMod.y;
			update=true;
			Tapped=true;
		}
 
 
		
		
		
		// Mouse handling is skipped during a pinch, so mouseDownLastFrame keeps its value from
		// before the pinch. DoClick must run between sampling this frame and copying it into the
		// last-frame flag.
		if (!update) {
			
			mouseDownThisFrame = Input.GetKey (KeyCode.Mouse0);
			DoClick ();
			mouseDownLastFrame = mouseDownThisFrame;
		}
		
		// Each frame moves TouchX by a 6*deltaTime share of the pending TouchXAccel and removes
		// that share. At 60 fps the share is 10%, so 100 pending gives a 10-pixel move and leaves
		// 90.
		if(TouchXAccel!=0f)
		{
			float dif=TouchXAccel *Time.deltaTime*6f;
			TouchXAccel-=dif;
			TouchX-=dif;
			
			// max is zero or negative, and TouchX is held in [max, -max]. Zoom 1.5 with a panel
			// width of 1024 allows ±256; at zoom 1, TouchX is pinned to 0.
			float max=(ZoomLevel-1f) *Image.ScreenPosition.width*-0.5f;
			
			if(TouchX< max)TouchX=max;
			if(TouchX> -max)TouchX=-max;
			
			update=true;
			// A move of more than one pixel marks the gesture as a drag rather than a tap.
			if(Mathf.Abs(dif)>1f)Tapped=true;
		}
		
		
		
		
		if (update)
		{
			update=false;
			UpdateImage ();
		}
	}
	
	/// <summary>
	/// Works from the previous and current button flags that DoUpdate sets. Y is flipped so that
	/// points compare with ScreenPosition rects, which are measured from the top.
	/// </summary>
	public void DoClick ()
	{
		
		float mousex = Input.mousePosition.x;
		float mousey = Screen.height - Input.mousePosition.y;
		
		if (!mouseDownLastFrame && mouseDownThisFrame) {
			mouseHold = new Vector2 (mousex, mousey);
			mouseDown = new Vector2 (mousex, mousey);
		}
		
		// On release, the back button fires only when both the press and the release fall inside
		// it. Any other release that ends no pinch or fling toggles the bars.
		if (mouseDownLastFrame && !mouseDownThisFrame) {
			mouseUp =new Vector2 (mousex, mousey);
			
			bool backHit=false;
			if(ButtonBack.ScreenPosition.Contains(mouseDown))
			{
				if(ButtonBack.ScreenPosition.Contains(mouseUp))
				{
					// The coroutine is started by name, so the string must match the BackHit
					// method.
					StartCoroutine("BackHit");
					backHit=true;
				}
			}
			
			
			if(!backHit && Tapped==false)
			{
				if(BarsLoaded)
				{
					UnloadBars();
				}
				else
				{
					LoadBars();
				}
			}
			Tapped=false;
		}
		
		// While the button is held, each frame's horizontal movement adds to the fling. Moving the
		// finger right makes the value negative, which DoUpdate turns into a rising TouchX, so the
		// panel follows the finger.
		if (mouseDownLastFrame && mouseDownThisFrame) {
			// We have a drag.
			TouchXAccel += mouseHold.x- mousex;
		}
		
		// Updated on every call, so the next drag delta is measured from this frame.
		mouseHold = new Vector2 (mousex, mousey);
		
	}
	
	
	/// <summary>
	/// Plays a scale thump on the back button and the click sound, then opens the media menu after
	/// 0.4 s.
	/// </summary>
	private IEnumerator BackHit ()
	{
		
		SelrolinGUIInterpolation.InterpolateGUI (	ButtonBack,
		                                    	SelrolinGUIInterpolation.ModTypes.SCALE,
		                                   		SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,
		                                   		new Vector3 (1, 0, 0),
		                                   		new Vector3 (1, 0, 0),
		                                   		2);

		
		
		csGameManager.PlaySound (csGameManager.sClick, Vector3.zero);
		
		yield return new WaitForSeconds (0.4f);
		
		csGameManager.DisplayMenu("MediaMenu");
		
		
		
	}
	
	
	
	/// <summary>
	/// On its first call, while startTime is 0, records the real time; once 0.1 s has passed, it
	/// sets introStep1Done a single time.
	/// </summary>
	public void HandleIntroAnimations ()
	{
		
		if (startTime == 0f) {
			startTime = Time.realtimeSinceStartup;
		
		}
		 
		
	
		
		float nowTime = Time.realtimeSinceStartup;
		if (nowTime - startTime > 0.1f) { 
			if (introStep1Done == false) {
				 
				introStep1Done = true;
				
			}
		}
		
	}


   
	 
	   
    /// <summary>
    /// Maps media IDs 1 to 12 to title text regions in the title atlas; any other ID gives a
    /// zero-size rect.
    /// </summary>
    public static Rect GetRectForTitle(int id)
    {
		switch ( id )
		{
		case 1 :			return GUIAtlas.TitleAtlas_TEXT_IntroVideo;
		case 2 :			return GUIAtlas.TitleAtlas_TEXT_CritterConfinement;
		case 3 :			return GUIAtlas.TitleAtlas_TEXT_CrackInTheWall;
		case 4 :			return GUIAtlas.TitleAtlas_TEXT_TheHorror;
		case 5 :			return GUIAtlas.TitleAtlas_TEXT_CritterChemistry;
		case 6 :			return GUIAtlas.TitleAtlas_TEXT_OldSwitcheroo;
		case 7 :			return GUIAtlas.TitleAtlas_TEXT_CritterConveyor;
		case 8 :			return GUIAtlas.TitleAtlas_TEXT_SnackTime;
		case 9 :			return GUIAtlas.TitleAtlas_TEXT_CritterCaper;
		case 10 :			return GUIAtlas.TitleAtlas_TEXT_PerfectDisguise;
		case 11 :			return GUIAtlas.TitleAtlas_TEXT_GreatEscape;
		case 12 :			return GUIAtlas.TitleAtlas_TEXT_OutroVideo;
		default:			return new Rect(0,0,0,0);
		
		}
        
    }
    
   
}
