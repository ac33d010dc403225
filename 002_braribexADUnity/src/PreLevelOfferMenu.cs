using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Menu shown before a level that pauses the game until the player taps.
/// </summary>
public class PreLevelOfferMenu : MonoBehaviour
{
    ///<summary>Global variable for the help background image.</summary>
    public static Sprite BGCenter;

    ///<summary>Global variable for the top help background image.</summary>
    public static Sprite BGTop;

    ///<summary>Global variable for the bottom help background image.</summary>
    public static Sprite BGBottom;

    ///<summary>Global variable for the top stretch help background image.</summary>
    public static Sprite BGTopStretch;

    ///<summary> Global variable for the bottom help background image.</summary>
    public static Sprite BGBottomStretch;

    /// <summary>
    /// Global variable for the tap to unpause text
    /// </summary>
    public static Sprite TapToUnpause;
    
    /// <summary>
    /// Global variable for the panel image.
    /// </summary>
    public static Sprite Image;
    
    /// <summary>
    /// Global variable for the panel text.
    /// </summary>
    public static Sprite Text;
    
    
    /// <summary>
    /// Global variable for the frame panel.
    /// </summary>
    public static GUIPanel MainPanel;
      
    
    ///<summary>This variable is for storing the mouse down vector for a click.</summary>
    protected Vector2 mouseDown = new Vector2();
    ///<summary>This variable is for storing the mouse up vector for a click.</summary>
    protected Vector2 mouseUp = new Vector2();
    ///<summary>This variable is for storing the if the mouse button was pressed last frame.</summary>
    protected bool mouseDownLastFrame = false;
    ///<summary>This variable is for storing the if the mouse button was pressed this frame.</summary>
    protected bool mouseDownThisFrame = false;
    
    protected bool animationStep1Done = false;
    protected bool animationStep2Done = false;
    protected bool animationStep3Done = false;
    protected bool IsReadyToClick = false;
    
    protected float startTime = 0;
    
    /// <summary>
    /// Setup and display the help menus.
    /// </summary>
    public static int Setup()
    {
        int csLayer = SpriteCollection.AddLayer();
        

        // Pause the game
        Time.timeScale = 0.00000000000000001f; 
        csGameManager.GameplayActive = false;

        // Create the help atlas
        Material helpAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mHelpAtlas_" + csGameManager.CurrentLanguage) as Material;

        // Create the background center black space
        BGCenter = new Sprite(helpAtlas);
        SpriteCollection.PushBack(csLayer, BGCenter);
        BGCenter.TexturePosition = new Rect(GUIAtlas.HelpAtlas_GRAPHIC_BlackSpace); 
        
        
        // Create the background bottom frame stretch 1 and 2
        BGBottomStretch= new Sprite(helpAtlas);
        SpriteCollection.PushBack(csLayer, BGBottomStretch);
        BGBottomStretch.TexturePosition = new Rect(GUIAtlas.HelpAtlas_GRAPHIC_FrameCenter);
        BGTopStretch = new Sprite(helpAtlas);
        SpriteCollection.PushBack(csLayer, BGTopStretch);
        BGTopStretch.TexturePosition = new Rect(GUIAtlas.HelpAtlas_GRAPHIC_FrameCenter);
        
        
        // Create the bottom frame
        BGBottom = new Sprite(helpAtlas);
        SpriteCollection.PushBack(csLayer, BGBottom);
        BGBottom.TexturePosition = new Rect(GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom);
        
        
        // Create the top frame
        BGTop= new Sprite(helpAtlas);
        SpriteCollection.PushBack(csLayer, BGTop);
        BGTop.TexturePosition = new Rect(GUIAtlas.HelpAtlas_GRAPHIC_FrameTop);
        

        // Create the tap to continue text
        TapToUnpause = new Sprite(helpAtlas); 
        SpriteCollection.PushBack(csLayer, TapToUnpause);
        TapToUnpause.TexturePosition = new Rect(GUIAtlas.HelpAtlas_TEXT_TapToContinue);
        TapToUnpause.Alpha = 0;
        
        
        // Create the frame panel image.
        MainPanel = new GUIPanel(csLayer, helpAtlas, GUIAtlas.HelpAtlas_9SLICE_Standard);
        MainPanel.SetAlpha(0);
        
        // Create the panel image.
        Image = new Sprite(helpAtlas);
        SpriteCollection.PushBack(csLayer, Image);
        Image.TexturePosition = new Rect(GUIAtlas.HelpAtlas_GRAPHIC_HavingTroubleIllustration);
        Image.Alpha = 0;
        
        
        // Create the panel text.
        Text = new Sprite(helpAtlas);
        SpriteCollection.PushBack(csLayer, Text);
        Text.TexturePosition = new Rect(GUIAtlas.HelpAtlas_TEXT_SpecialPickupsLastEntireLevel);
        Text.Alpha = 0;
        
        
        // Lower the volume
        if (!csGameManager.IsMuted)
        {
            AudioListener.volume = 0.4f;
        }
        // Update the GUI's screen position
        Redraw(Screen.width, Screen.height); 
        
        
        // Fade in the menu ///////////////////////////////////////////
        SelrolinGUIInterpolation.InterpolateGUI(BGCenter, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(0.7f, 0, 0), 0.2f);
        
        return csLayer;
    }
    
    
    public static void Redraw(int screenWidth, int screenHeight)
    {
        // Width and height of the screen
        float width = screenWidth;
        float height = screenHeight;
        
        
        // Screen middle
        float sw = width * 0.5f;
        float sh = height * 0.5f;
        
        
        // Aspect ratio
        float xAsp = GUIAtlas.AspectMod.x;
        float yAsp = GUIAtlas.AspectMod.y;
        
        
        // Draw the top stretch bar
        BGTopStretch.ScreenPosition = new Rect(0, (100 + GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height) * -yAsp, width, 100 * yAsp);
        
        
        // Draw the bottom stretch bar
        BGBottomStretch.ScreenPosition = new Rect(0, height + GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height * yAsp, width, 74 * yAsp);
        
        
        // Draw the top border
        BGTop.ScreenPosition = new Rect (0, GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height * -yAsp, width, GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height * yAsp);
        
        
        // Draw the bottom border
        BGBottom.ScreenPosition = new Rect (0, height, width, GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height * yAsp);
        
        
        // Draw the backgrond
        BGCenter.ScreenPosition = new Rect(0, 0, width, height);
        
        
        // Draw the tap to continue text
        TapToUnpause.ScreenPosition = new Rect(sw - TapToUnpause.TexturePosition.width * xAsp * 0.5f, height - 60 * yAsp, TapToUnpause.TexturePosition.width * xAsp, TapToUnpause.TexturePosition.height * yAsp);
       
        
        // Draw the menu panel
        MainPanel.SetSize(new Vector2(631 * GUIAtlas.AspectMod.x, 385 * GUIAtlas.AspectMod.y));
        MainPanel.SetPosition(new Vector2(sw, sh));
       
        
        // Draw the panel image
        Image.ScreenPosition = new Rect(sw - Image.TexturePosition.width * 0.5f * xAsp, sh - (Image.TexturePosition.height * 0.5f + 40) * yAsp, Image.TexturePosition.width * xAsp, Image.TexturePosition.height * yAsp);


        // Draw the panel text
        Text.ScreenPosition = new Rect(sw - Text.TexturePosition.width * 0.5f * xAsp, sh - (Text.TexturePosition.height * 0.5f - 110) * yAsp, Text.TexturePosition.width * xAsp, Text.TexturePosition.height * yAsp);
    }

    
    /// <summary>
    /// Cleanup the menu.
    /// </summary>
    public static void Close()
    {
        // Unmute
        if (!csGameManager.IsMuted)
        {
            AudioListener.volume = 1.0f;
        }
    }
    
    
	private void Awake()
    {
	    startTime = 0;
	    StartCoroutine(CoroutineUpdate());
	    IsReadyToClick = false;
	 }
	
    
    IEnumerator CoroutineUpdate()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            DoUpdate();
            HandleIntroAnimations();
        }
    }
    
    
	private void DoUpdate() 
	{
	    // Determine if the mouse button is pressed this frame
        mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);

        // Check for click
        DoClick();

		// Set the last frame conditionals
		mouseDownLastFrame = mouseDownThisFrame;
	}
	
	
	public void DoClick()
    {
        // Convert the mouse position (0, 0 in bottom left) to gui position (0, 0 in top left)
        float mouseX = Input.mousePosition.x;
        float mouseY = Screen.height - Input.mousePosition.y;


        // If the mouse is newly clicked this frame, store the new mouse coordinates 
        if (mouseDownLastFrame == false && mouseDownThisFrame == true)
        {
            mouseDown = new Vector2(mouseX, mouseY);
        }


        // If the mouse is newly released this frame, store the new mouse coordinates 
        if (mouseDownLastFrame == true && mouseDownThisFrame == false)
        {
            mouseUp = new Vector2(mouseX, mouseY);
            // Unpause the game
            if (IsReadyToClick)
            {                
                ReturnToGame();
            }
        }
    }

    
    public void ReturnToGame()
    {
         // Play a click sound
        csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
        
        csGameManager.GameplayActive = true;
        Time.timeScale = csGameManager.GameTimeScale;
        
        ChapterData chapter = csGameManager.Zones[csGameManager.CurrentZone].Chapters[csGameManager.CurrentChapter];
        if (chapter.Index.ToString() == "0")
        {
            csGameManager.DisplayMenu("PrologueHUD");
            PrologueHUD.Redraw(Screen.width, Screen.height);
        }
        else
        {
            csGameManager.DisplayMenu("HUD");
             HUD.Redraw(Screen.width, Screen.height);
            
        }
    }
    
   
    
    
   public void HandleIntroAnimations()
   {
        if (startTime == 0)
        {
            startTime = Time.realtimeSinceStartup;
        }
        
        float ts = Time.realtimeSinceStartup - startTime;
        
        
        if (ts > 0.1f && animationStep1Done == false)
        {
            animationStep1Done = true;    
            
            SelrolinGUIInterpolation.InterpolateGUI(BGTopStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, 88 * GUIAtlas.AspectMod.y, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(BGBottomStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, -104 * GUIAtlas.AspectMod.y, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(BGTop, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, (GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height + 60) * GUIAtlas.AspectMod.y, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(BGBottom, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, (GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height + 74) * -GUIAtlas.AspectMod.y, 0), 0.2f);
        }
        
        if (ts > 0.2f && animationStep2Done == false)
        {
            animationStep2Done = true;
            
            MainPanel.AnimateAlpha(1, 0.3f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
            
            SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
            SelrolinGUIInterpolation.InterpolateGUI(Text, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        }
        
        if (ts > 1f && animationStep3Done == false)
        {
            animationStep3Done = true;
            SelrolinGUIInterpolation.InterpolateGUI(TapToUnpause, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            IsReadyToClick = true;
        }
    }
}
