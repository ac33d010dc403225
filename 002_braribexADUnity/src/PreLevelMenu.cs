/*
 * Builds and animates the screen shown before a level starts: a framed background whose edge
 * pieces slide in and, when the current level has a first-time display string, a panel with a
 * heading, an illustration, a title and a description chosen from that string. Setup creates the
 * sprites in a new sprite-collection layer, stores them in static fields and ends by calling
 * Redraw, which lays them out for a screen size. Both read the same level entry from the game
 * manager. On Awake the component starts a coroutine that runs once per frame at end of frame,
 * timing the intro animations and watching for a mouse release. A release after two seconds shows
 * a dimmed loading overlay, and the next pass loads the scene named "Level" plus the current level
 * number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PreLevelMenu:MonoBehaviour {
  /// <summary>
  /// The sprites are static so that the static Setup and Redraw can share them with the per-frame
  /// instance code below.
  /// </summary>
  public static Sprite Title1;
  public static Sprite Title2;
  public static Sprite Title3;
  public static Sprite IllusImage;
  public static Sprite TapToContinue;
  public static Sprite BG;
  public static Sprite BGTop;
  public static Sprite BGBottom;
  public static Sprite BGTopStretch;
  public static Sprite BGBottomStretch;
  public static Sprite Loading;
  public static Sprite LoadingBG;
  public static Sprite PanelCoverBL;
  public static Sprite PanelCoverBC;
  public static Sprite PanelCoverBR;
  public static Sprite PanelCoverBD;
  public static Sprite PanelCoverLD;
  /// <summary>
  /// Nine-slice panel that is created only when the level has a first-time display string; it
  /// starts fully transparent and is faded in by intro step 2.
  /// </summary>
  public static GUIPanel MainPanel;
  public static Sprite TitleText;
  public static Sprite DescriptionText;
  /// <summary>
  /// Press and release positions, stored with a top-left origin because DoClick flips the y axis.
  /// </summary>
  protected Vector2 mouseDown;
  protected Vector2 mouseUp;
  /// <summary>
  /// Button state from the previous and current frame; comparing the two finds the single frame
  /// where a press or a release happens.
  /// </summary>
  protected bool mouseDownLastFrame;
  protected bool mouseDownThisFrame;
  /// <summary>
  /// Each flag makes its timed step in HandleIntroAnimations fire once. The numbers do not follow
  /// time order: steps 1, 2, 6, 3, 7, 8, 4 and 5 fire at 0.1, 0.3, 0.5, 0.6, 0.7, 0.8, 1.8 and 2.0
  /// seconds.
  /// </summary>
  protected bool introStep1Done;
  protected bool introStep2Done;
  protected bool introStep3Done;
  protected bool introStep4Done;
  protected bool introStep5Done;
  protected bool introStep6Done;
  protected bool introStep7Done;
  protected bool introStep8Done;
  /// <summary>
  /// Zero means the intro clock has not started yet; the first call to HandleIntroAnimations stamps
  /// it.
  /// </summary>
  protected float startTime;
  /// <summary>
  /// Set by intro step 5 at two seconds; a mouse release is ignored until then.
  /// </summary>
  protected bool ReadyToContinue;
  /// <summary>
  /// Once true, each coroutine pass loads the level instead of updating input and animations.
  /// </summary>
  protected bool isLoadingLevel;
  /// <summary>
  /// Returns the hash of the new sprite layer. Every sprite made here is pushed into that layer and
  /// kept in a static field for Redraw and the intro code.
  /// </summary>
  public static int Setup() {
    int spriteCollectionHash = SpriteCollection.AddLayer();
    // Text sprites come from an atlas whose path includes the current language, so headings and
    // descriptions follow the language setting. Graphics come from the generic atlas.
    Material loadingTextAtlasMaterial = Resources.Load("GUI/Materials/"+csGameManager.CurrentLanguage+"/mLoadingTextAtlas_"+csGameManager.CurrentLanguage) as Material;
    Material loadingGraphicsAtlasMaterial = Resources.Load("GUI/Materials/Generic/mLoadingGraphicsAtlas") as Material;
    Material tallyBackgroundMaterial=Resources.Load("GUI/Materials/Backgrounds/mTallyBG") as Material;
    BG=new Sprite(tallyBackgroundMaterial);
    SpriteCollection.PushBack(spriteCollectionHash, BG);
    // The tally background takes the whole 1024 by 1024 texture and is stretched to the screen in
    // Redraw.
    BG.TexturePosition=new Rect(0f,0f,1024f,1024f);
    //ALLL THE VISUALS
    BGBottomStretch=new Sprite(loadingTextAtlasMaterial);
    SpriteCollection.PushBack(spriteCollectionHash, BGBottomStretch);
    BGBottomStretch.TexturePosition=new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameCenter);
    BGTopStretch=new Sprite(loadingTextAtlasMaterial);
    SpriteCollection.PushBack(spriteCollectionHash, BGTopStretch);
    BGTopStretch.TexturePosition=new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameCenter);
    BGBottom=new Sprite(loadingTextAtlasMaterial);
    SpriteCollection.PushBack(spriteCollectionHash, BGBottom);
    BGBottom.TexturePosition=new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom);
    BGTop=new Sprite(loadingTextAtlasMaterial);
    SpriteCollection.PushBack(spriteCollectionHash, BGTop);
    BGTop.TexturePosition=new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop);

    // This lookup is repeated in Redraw and in the coroutine, so all three see the same level only
    // while the game manager's current zone, chapter and index stay unchanged.
    int index=csGameManager.GetAdjustedIndex();
    LevelData levelData=csGameManager.Zones[csGameManager.CurrentZone].Chapters[csGameManager.CurrentChapter].Levels[index];
    if (levelData.FirstTimeDisplay != null) {
      String underscore = "_";
      char[] charSeparators = underscore.ToCharArray();
      // The string is split on underscores. contents[0] picks the heading word and contents[1]
      // picks the title, description and illustration; for example "Enemy_Ghost" gives the enemy
      // heading and the ghost title, description and illustration. At least one underscore is
      // required because contents[1] is read unconditionally.
      String[] contents=levelData.FirstTimeDisplay.Split(charSeparators);
      MainPanel=new GUIPanel(spriteCollectionHash, loadingGraphicsAtlasMaterial,GUIAtlas.LoadingGraphicsAtlas_9SLICE_Standard);
      // Panel size is 550 by 290 design units, scaled separately on each axis by the aspect
      // modifier.
      MainPanel.SetSize(new Vector2(550*GUIAtlas.AspectMod.x, 290*GUIAtlas.AspectMod.y));
      MainPanel.SetAlpha(0);

      // Dark nine-slice pieces drawn over the panel: left, centre and right bottom corners, plus
      // two copies of the centre slice that Redraw stretches into a fill and a thin line. All
      // start at alpha 0 and fade in at intro step 2.
      PanelCoverBL=new Sprite(loadingGraphicsAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, PanelCoverBL);
      PanelCoverBL.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BL"];
      PanelCoverBL.Alpha=0;
      PanelCoverBC=new Sprite(loadingGraphicsAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, PanelCoverBC);
      PanelCoverBC.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BC"];
      PanelCoverBC.Alpha=0;
      PanelCoverBR=new Sprite(loadingGraphicsAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, PanelCoverBR);
      PanelCoverBR.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BR"];
      PanelCoverBR.Alpha=0;
      PanelCoverBD=new Sprite(loadingGraphicsAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, PanelCoverBD);
      PanelCoverBD.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["CC"];
      PanelCoverBD.Alpha=0;
      PanelCoverLD=new Sprite(loadingGraphicsAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, PanelCoverLD);
      PanelCoverLD.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["CC"];
      PanelCoverLD.Alpha=0;

      IllusImage=new Sprite(loadingGraphicsAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, IllusImage);
      IllusImage.Alpha=0;

      // The texture regions for these two are set below from contents[1]. Their alpha is zeroed in
      // Redraw, not here.
      TitleText=new Sprite(loadingTextAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, TitleText);
      DescriptionText=new Sprite(loadingTextAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, DescriptionText);

      // Three heading sprites laid side by side: a fixed first word, a category word and an
      // exclamation mark. Scale 0 keeps them invisible until the intro scales them from 10 down to
      // 1.
      Title1=new Sprite(loadingTextAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, Title1);
      Title1.TexturePosition=GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingNew;
      Title1.Scale=0;
      Title2=new Sprite(loadingTextAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, Title2);
      Title2.Scale=0;
      Title3=new Sprite(loadingTextAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, Title3);
      Title3.TexturePosition=GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingExclamationMark;
      Title3.Scale=0;
      TapToContinue=new Sprite(loadingTextAtlasMaterial);
      SpriteCollection.PushBack(spriteCollectionHash, TapToContinue);

      TapToContinue.TexturePosition=GUIAtlas.LoadingTextAtlas_TEXT_DarkOrangeTapToContinue;
      TapToContinue.Alpha=0;
      // "Obstacle" and "Trap" both use the trap heading. Any other category leaves Title2's
      // texture region unset here.
      switch (contents[0]) {
      case "Challenge":
        Title2.TexturePosition=GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingChallenge;
        break;
      case "Enemy":
        Title2.TexturePosition=GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingEnemy;
        break;
      case "Obstacle":
        Title2.TexturePosition=GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingTrap;
        break;
      case "Pickup":
        Title2.TexturePosition=GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingItem;
        break;
      case "Trap":
        Title2.TexturePosition=GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingTrap;
        break;
      }
      // These lookups lowercase the key, so they match regardless of case. The illustration switch
      // below is case-sensitive, so a key such as "ghost" gets a title and description but no
      // illustration region.
      TitleText.TexturePosition=GetRectForTitle(contents[1]);
      DescriptionText.TexturePosition=GetRectForDescription(contents[1]);
      // "Bully" uses the clobber illustration, as GetRectForTitle does for its title.
      switch (contents[1]) {
      case "Sneaky":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_SneakyIllustration;
        break;
      case "Ghost":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_GhostIllustration;
        break;
      case "Speedy":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_SpeedyIllustration;
        break;
      case "Flash":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_FlashIllustration;
        break;
      case "Rampage":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_RampageIllustration;
        break;
      case "Bully":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_ClobberIllustration;
        break;
      case "Greedy":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_GreedyIllustration;
        break;
      case "OozePit":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_OozePitIllustration;
        break;
      case "WelkScientist":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_ScientistIllustration;
        break;
      case "SwitchesAndDoors":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_SwitchesDoorsIllustration;
        break;
      case "Risky":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_RiskyIllustration;
        break;
      case "Gaseous":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_GaseousIllustration;
        break;
      case "Heroic":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_HeroicIllustration;
        break;
      case "Firepit":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_FirePitIllustration;
        break;
      case "TCB3":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_TCBIllustration;
        break;
      case "Showoff":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_ShowOffIllustration;
        break;
      case "WelkUniform":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_WelkHatIllustration;
        break;
      case "Clever":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CleverIllustration;
        break;
      case "Guardamaton":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_GuardamatonIllustration;
        break;
      case "LaserGrid":
        IllusImage.TexturePosition=GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_LaserIllustration;
        break;
      }
    }
    // The loading overlay is built whether or not the level has a first-time display. It stays
    // hidden until DoClick raises its alpha.
    LoadingBG=new Sprite(loadingGraphicsAtlasMaterial);
    SpriteCollection.PushBack(spriteCollectionHash, LoadingBG);
    LoadingBG.TexturePosition=new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlackSpace);
    LoadingBG.Alpha=0;
    Loading=new Sprite(loadingTextAtlasMaterial);
    SpriteCollection.PushBack(spriteCollectionHash, Loading);
    Loading.TexturePosition=new Rect(GUIAtlas.LoadingTextAtlas_TEXT_WhiteStrokedLoading);
    Loading.Alpha=0;
    // Lays everything out for the current screen. Redraw only reads the stored sprites and level
    // data, so it can be called again with other dimensions.
    Redraw(Screen.width, Screen.height);
    return spriteCollectionHash;
  }
  /// <summary>
  /// Works in screen pixels with a top-left origin, where y grows downward. Design distances are
  /// multiplied by the aspect modifier per axis.
  /// </summary>
  public static void Redraw(int screenWidth, int screenHeight) {

    int index=csGameManager.GetAdjustedIndex();
    LevelData levelData=csGameManager.Zones[csGameManager.CurrentZone].Chapters[csGameManager.CurrentChapter].Levels[index];

    float sw=screenWidth;
    float sh=screenHeight;
    float cX=sw*0.5f;
    float cY=sh*0.5f;
    float aX=GUIAtlas.AspectMod.x;
    float aY=GUIAtlas.AspectMod.y;
    BG.ScreenPosition=new Rect(0f,0f,sw,sh);
    // The frame pieces start off screen, and intro step 1 slides them in. For example, with a top
    // frame 40 high and aY of 1, BGTop sits at y -40 and BGTopStretch at y -136 with height 96,
    // directly above it. BGBottom starts at y sh and BGBottomStretch directly below it.
    BGTopStretch.ScreenPosition=new Rect(0f, (96+GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height)*-aY, sw, 96f*aY);
    BGBottomStretch.ScreenPosition=new Rect(0f, sh+GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height*(aY), sw, 74f*aY);
    BGTop.ScreenPosition=new Rect(0f, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height*-aY, sw, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height*aY);
    BGBottom.ScreenPosition=new Rect(0f, sh, sw, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height*aY);
    float titleWidth1=Title1.TexturePosition.width*aX;
    float titleWidth2=Title2.TexturePosition.width*aX;
    float titleWidth3=Title3.TexturePosition.width*aX;
    // The row is centred on the sum of the three widths, but the 10 and 5 pixel gaps added below
    // are not part of that sum and are not scaled. For example, widths 100, 80 and 20 with cX 400
    // put the titles at x 300, 410 and 495.
    float titlesWidth=titleWidth1+titleWidth2+titleWidth3;
    if (levelData.FirstTimeDisplay != null) {
      Title1.ScreenPosition=new Rect(cX-titlesWidth*0.5f, 60f*aY, titleWidth1, Title1.TexturePosition.height*aY);
      Title2.ScreenPosition=new Rect(cX-titlesWidth*0.5f+titleWidth1+10, 60f*aY, titleWidth2, Title2.TexturePosition.height*aY);
      Title3.ScreenPosition=new Rect(cX-titlesWidth*0.5f+titleWidth1+titleWidth2+5, 60f*aY, titleWidth3, Title3.TexturePosition.height*aY);
      // Shifts the illustration 20 design units below the screen centre.
      float iMS=20*aX;
      MainPanel.SetPosition(new Vector2(cX, cY-10*aY));
	  // The bottom strip sits 68 units below centre: the left corner ends at cX-216, the centre
	  // piece spans 433 units from there, and the right corner starts at cX+217. The dark fill
	  // covers 136 units upward from cY-68, and the 5-unit line sits at cY-80.
	  PanelCoverBR.ScreenPosition=new Rect(cX+217*aX, cY+68*aY, PanelCoverBR.TexturePosition.width*aX, PanelCoverBR.TexturePosition.height*aY);
      PanelCoverBL.ScreenPosition=new Rect(cX-(216+PanelCoverBL.TexturePosition.width)*aX, cY+68*aY, PanelCoverBL.TexturePosition.width*aX, PanelCoverBL.TexturePosition.height*aY);
      PanelCoverBC.ScreenPosition=new Rect(cX-216*aX, cY+68*aY, 433*aX, PanelCoverBL.TexturePosition.height*aY);
      PanelCoverBD.ScreenPosition=new Rect(cX-(213+PanelCoverBL.TexturePosition.width)*aX, cY-68*aY, (428+(PanelCoverBL.TexturePosition.width*2))*aX, 136*aY);
      PanelCoverLD.ScreenPosition=new Rect(cX-(213+PanelCoverBL.TexturePosition.width)*aX, cY-80*aY, (428+(PanelCoverBL.TexturePosition.width*2))*aX, 5*aY);
      // The title is centred horizontally 120 units above centre, and the description 140 units
      // below it.
      TitleText.ScreenPosition=new Rect(cX-(TitleText.TexturePosition.width*0.5f)*aX, cY-120*aY, TitleText.TexturePosition.width*aX, TitleText.TexturePosition.height*aY);
      DescriptionText.ScreenPosition=new Rect(cX-(DescriptionText.TexturePosition.width*0.5f)*aX, cY+140*aY, DescriptionText.TexturePosition.width*aX, DescriptionText.TexturePosition.height*aY);
      // These are hidden on every Redraw. Only intro step 6 sets them back to 1, and that step
      // runs once.
      TitleText.Alpha=0;
      DescriptionText.Alpha=0;
      IllusImage.ScreenPosition=new Rect(cX-IllusImage.TexturePosition.width*aX*0.5f, cY-IllusImage.TexturePosition.height*aY*0.5f+iMS, IllusImage.TexturePosition.width*aX, IllusImage.TexturePosition.height*aY);
    }
    // The tap prompt is centred horizontally, with its top edge 64 design units above the bottom
    // of the screen.
    TapToContinue.ScreenPosition=new Rect(cX-TapToContinue.TexturePosition.width*aX*0.5f, sh-64*aY, TapToContinue.TexturePosition.width*aX, TapToContinue.TexturePosition.height*aY);
    LoadingBG.ScreenPosition=new Rect(0, 0, (float)screenWidth, (float)screenHeight);
    // The overlay fills the screen, and the loading text is centred on both axes.
    Loading.ScreenPosition=new Rect(cX - Loading.TexturePosition.width * aX * .5f, cY - Loading.TexturePosition.height * .5f * aY, Loading.TexturePosition.width * aX, Loading.TexturePosition.height * aY);
  }

  public static void Close() {
  }

  /// <summary>
  /// Resetting startTime to 0 makes the first animation pass stamp the clock. The coroutine loops
  /// for as long as the component runs it.
  /// </summary>
  void Awake() {
    startTime=0;
    ReadyToContinue = false;
    StartCoroutine(CoroutineUpdate());
  }
  
  /// <summary>
  /// Each pass waits for the end of the frame, so input and animation are handled after that frame
  /// has rendered.
  /// </summary>
  IEnumerator CoroutineUpdate() {
    while (true) {
      yield return new WaitForEndOfFrame();
      // When a release has set this flag, the overlay made visible in DoClick is drawn during the
      // following frame before this pass loads the scene.
      if (isLoadingLevel) {
        int index = csGameManager.GetAdjustedIndex();
        LevelData levelData = csGameManager.Zones[csGameManager.CurrentZone].Chapters[csGameManager.CurrentChapter].Levels[index];
        if (levelData.FirstTimeDisplay != null) {
          // Levels with a first-time display also switch the menu to "NONE" before loading. Both
          // branches load the same scene name, for example "Level7" when the current level is 7.
          csGameManager.DisplayMenu("NONE");
          Application.LoadLevel("Level"+csGameManager.CurrentLevel);
        } else {
          Application.LoadLevel("Level"+csGameManager.CurrentLevel);
        }
      } else {
        DoUpdate();
        HandleIntroAnimations();
      }
    }
  }
  /// <summary>
  /// The order matters: sample the button, let DoClick compare it with the previous frame, then
  /// store it. Storing first would make both values equal, so no press or release would ever be
  /// seen.
  /// </summary>
  void DoUpdate() {
    mouseDownThisFrame=Input.GetKey(KeyCode.Mouse0);
    DoClick();
    mouseDownLastFrame=mouseDownThisFrame;
  }
  /// <summary>
  /// Mouse y is flipped to a top-left origin to match the sprite screen positions. A release only
  /// starts loading once ReadyToContinue is set; earlier releases are recorded and ignored.
  /// </summary>
  public void DoClick() {
    float mouseX=Input.mousePosition.x;
    float mouseY=Screen.height - Input.mousePosition.y;
    if (!mouseDownLastFrame && mouseDownThisFrame) {
      mouseDown=new Vector2(mouseX, mouseY);
    }
    if (mouseDownLastFrame && !mouseDownThisFrame) {
      mouseUp=new Vector2(mouseX, mouseY);
      if (ReadyToContinue == true) {
        isLoadingLevel=true;
        // Dims the screen to 85 percent black and shows the loading text for the frame rendered
        // before the load.
        LoadingBG.Alpha=0.85f;
        Loading.Alpha=1;
      }
    }
  }
  /// <summary>
  /// Uses real time since startup, so the timing does not depend on Time.timeScale. Each step
  /// checks its own flag and therefore fires once even though this runs every frame. If a frame
  /// takes long, several steps can fire in the same pass.
  /// </summary>
  public void HandleIntroAnimations() {
    // Zero is the not-started marker, so the clock begins on the first call rather than in Awake.
    if (startTime == 0) {
      startTime=Time.realtimeSinceStartup;
    }
    float t=Time.realtimeSinceStartup-startTime;
    if (t>0.1f && !introStep1Done) {
      introStep1Done=true;
      // Step 1 eases the four frame pieces into view over 0.2 seconds.
      SelrolinGUIInterpolation.InterpolateGUI(BGTopStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, 124*GUIAtlas.AspectMod.y, 0), 0.2f);
      SelrolinGUIInterpolation.InterpolateGUI(BGBottomStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0,-104*GUIAtlas.AspectMod.y, 0), 0.2f);
      SelrolinGUIInterpolation.InterpolateGUI(BGTop, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height+96)*(GUIAtlas.AspectMod.y), 0), 0.2f);
      SelrolinGUIInterpolation.InterpolateGUI(BGBottom, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height+74)*(-GUIAtlas.AspectMod.y), 0), 0.2f);
    }
    if (t>0.3f && !introStep2Done) {
      introStep2Done=true;
      // Step 2 fades the panel to 0.6 alpha and the dark cover pieces to full alpha over 0.3
      // seconds.
      MainPanel.AnimateAlpha(0.6f, 0.3f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
      SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBL, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1.0f, 0, 0), 0.3f);
      SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBC, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1.0f, 0, 0), 0.3f);
      SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBR, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1.0f, 0, 0), 0.3f);
      SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1.0f, 0, 0), 0.3f);
      SelrolinGUIInterpolation.InterpolateGUI(PanelCoverLD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1.0f, 0, 0), 0.3f);
    }
    if (t>0.5f && !introStep6Done) {
      introStep6Done=true;
      // Step 6 shows the title, description and illustration at once, without a fade.
      TitleText.Alpha=1;
      DescriptionText.Alpha=1;
      IllusImage.Alpha=1;
    }
    if (t>0.6f && !introStep3Done) {
      introStep3Done=true;
      // Steps 3, 7 and 8 scale each heading word from 10 down to 1 over 0.2 seconds, starting 0.1
      // seconds apart.
      SelrolinGUIInterpolation.InterpolateGUI(Title1, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(10, 0, 0), new Vector3(1, 0, 0), 0.2f);
    }
    if (t>0.7f && !introStep7Done) {
      introStep7Done=true;
      SelrolinGUIInterpolation.InterpolateGUI(Title2, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(10, 0, 0), new Vector3(1, 0, 0), 0.2f);
    }
    if (t>0.8f && !introStep8Done) {
      introStep8Done=true;
      SelrolinGUIInterpolation.InterpolateGUI(Title3, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(10, 0, 0), new Vector3(1, 0, 0), 0.2f);
    }
    if (t>1.8f && !introStep4Done) {
      introStep4Done=true;
      // The tap prompt fades in from 1.8 seconds, and step 5 accepts input at 2.0, right as the
      // fade ends.
      SelrolinGUIInterpolation.InterpolateGUI(TapToContinue, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1.0f, 0, 0), 0.2f);
    }
    if (t>2.0f && !introStep5Done) {
      introStep5Done=true;
      ReadyToContinue=true;
    }
  }
  /// <summary>
  /// Lowercases the key, so matching ignores case. "bully" returns the clobber title. An unknown
  /// key returns a zero-size rectangle, which leaves the sprite with no visible area.
  /// </summary>
  public static Rect GetRectForTitle(String s) { 
    switch (s.ToLower()) {
    case "sneaky":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackSneaky);
    case "ghost":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackGhost);
    case "speedy":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackSpeedy);
    case "flash":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackFlash);
    case "rampage":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackRampage);
    case "bully":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackClobber);
    case "greedy":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackGreedy);
    case "oozepit":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackOozePits);
    case "welkscientist":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackWelkScientist);
    case "switchesanddoors":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackSwitchesAndDoors);
    case "risky":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackRisky);
    case "gaseous":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackGaseous);
    case "heroic":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackHeroic);
    case "firepit":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackFirePits);
    case "tcb3":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackTCB);
    case "showoff":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackShowoff);
    case "welkuniform":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackWelkUniform);
    case "clever":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackClever);
    case "guardamaton":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackGuardamaton);
    case "lasergrid":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_BlackLaserGrid);
    }
    return new Rect(0, 0, 0, 0);
  }
  /// <summary>
  /// Same keys as GetRectForTitle. "bully" and "clever" share one description, and an unknown key
  /// returns a zero-size rectangle.
  /// </summary>
  public static Rect GetRectForDescription(String s) { 
    switch (s.ToLower()) {
    case "sneaky":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyEscapeWithoutBeingDetected);
    case "ghost":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyBecomeInvisibleEnemies);
    case "speedy":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyEscapeBeforeTimerExpires);
    case "flash":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyIncreaseYourSpeed);
    case "rampage":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyDominateYourEnemies);
    case "bully":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyKnockOutAllCaptors);
    case "greedy":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyCollectAllItems);
    case "oozepit":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyBewareOfOoze);
    case "welkscientist":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyAlertAllGuards);
    case "switchesanddoors":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyStepOnSwitches);
    case "risky":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyEscapeWithoutItems);
    case "gaseous":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyNoxiousFumesDazeEnemies);
    case "heroic":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyRescueAllCritters);
    case "firepit":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyFlamesTorchMuck);
    case "tcb3":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyTestControlBots);
    case "showoff":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyAlertAllCaptors);
    case "welkuniform":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyBlendWithYourEnemies);
    case "clever":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyKnockOutAllCaptors);
    case "guardamaton":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyProgrammedSeekDestroy);
    case "lasergrid":
      return new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyApproachWithCaution);
    }
    return new Rect(0, 0, 0, 0);
  }
}
