/*
 * Builds and runs a horizontally scrolling chapter picker: one card per chapter, an extra social
 * page to the left of the first card, a row of page dots and a challenge total. Setup creates
 * every sprite on one new layer, fills the per-chapter dictionaries and records lock state. Redraw
 * then places everything from the shared scroll offset TouchX. Each frame a coroutine runs
 * DoUpdate, which reads the mouse through DoClick, drags or eases TouchX toward a page, and
 * redraws only while something moves. A tap on the centred, unlocked card or on a button starts a
 * coroutine that animates it, waits 0.4 s, then changes menu or loads a level.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ChapterSelect : MonoBehaviour
{
    /// <summary>
    /// Back button in the top-left corner; a tap on it runs BackHit.
    /// </summary>
    public static Sprite	ButtonBack;
	/// <summary>
	/// Highlighted page dot drawn over the inactive dot of activePage.
	/// </summary>
	public static Sprite	ImgActivePage;

    /// <summary>
    /// Loading text and its full-screen dark backdrop both start at alpha 0; GotoLevelSelect and
    /// PurchaseChapter raise their alpha.
    /// </summary>
    public static Sprite Loading;
    public static Sprite LoadingBG;

    public static Sprite TitleWelk;
    public static Sprite TitleTower;

    /// <summary>
    /// Star icon and text for the total challenge count in the bottom-right corner, filled in once
    /// by Setup.
    /// </summary>
    public static Sprite    ChallengeCountImg;
    public static TextLabel ChallengeCountText;

    /// <summary>
    /// Sprites of the extra page at index -1, which is drawn one page width left of chapter 0.
    /// </summary>
    public static Sprite    FacebookLikeButton;
    public static Sprite    FreeCrystalsAmount;
    public static Sprite    GetFreeCrystals;
    public static Sprite    LikeUs;

    /// <summary>
    /// Set by ShowPurchaseDialogue; the alert callbacks clear it unless CannotSkipDialogue is set.
    /// </summary>
    public static bool		ShowingErrorPanel;
	public static bool		IsMakingPurchase;
    public static bool      CannotSkipDialogue;
    /// <summary>
    /// Pointer positions in GUI space, with y measured down from the top. mouseHold is rewritten at
    /// the end of every DoClick, so during a drag it holds the previous frame's position.
    /// </summary>
    protected Vector2		mouseDown;
	protected Vector2		mouseUp;
	protected Vector2		mouseHold;
	/// <summary>
	/// Button state of the previous and current frame; DoClick compares the two to find press and
	/// release edges.
	/// </summary>
	protected bool			mouseDownLastFrame;
	protected bool			mouseDownThisFrame;

    /// <summary>
    /// Fraction of the screen width between the centres of neighbouring pages. At a width of 1000
    /// the page step tMod is 570 px.
    /// </summary>
    public static float     dMod	                        = 0.57f;

    /// <summary>
    /// activePage is the page nearest the centre, Round(-TouchX / tMod). Tap handling compares
    /// chapter indices against it.
    /// </summary>
    public static float     activeZone;
    public static float     activeChapter;
    public static float     activePage;
	/// <summary>
	/// Starts at -1 in Setup and rises by one for each chapter, so it ends as the chapter count
	/// minus one (6 for seven chapters). It sets the scroll limit and the layout of the page dots.
	/// </summary>
	public static float		lastChapter;


    /// <summary>
    /// Horizontal scroll offset in pixels. Page i is centred when TouchX equals -i * tMod, and the
    /// social page when it equals +tMod.
    /// </summary>
    public static float     TouchX;
    /// <summary>
    /// Direction of the last drag: +1 when the pointer moved left (TouchX fell), -1 when it moved
    /// right. The snap logic in DoUpdate uses it to choose which page to settle on.
    /// </summary>
    public static float     TouchXAccel;
    /// <summary>
    /// tChange of the previous frame; DoUpdate skips Redraw when it is unchanged and nothing is
    /// held.
    /// </summary>
    public static float     lastDistance;
    public static bool      Holding;
    /// <summary>
    /// Seconds the button has been held. It separates taps (under 1 s) from drags, and drags only
    /// start scrolling after 0.05 s.
    /// </summary>
    public static float     HoldCounter;

    /// <summary>
    /// While set, the update coroutine calls LoadLevel(LevelToLoad) instead of DoUpdate.
    /// </summary>
    public static bool      isLoadingLevel;
    public static int       LevelToLoad;
    /// <summary>
    /// Time.time at Setup; Close reports the elapsed time as the time spent in this menu.
    /// </summary>
    public static float     TimeStarted;

    public static ChapterSelect         ChapterSelectInstance;
    
    /// <summary>
    /// Per-chapter sprites keyed by chapter index, or by zone index for ZoneBGSprites. Chapter 6
    /// has entries only in ChapterNameSprites, ChapterTextSprites, InactivePageSprites and
    /// ChapterLocks. Its card is made from the GH_ sprites instead.
    /// </summary>
    public static Dictionary<int, Sprite>		ZoneBGSprites;
	
    public static Dictionary<int, Sprite>		ChapterCtnrSprites;
    public static Dictionary<int, Sprite>		ChapterCBarSprites;
    public static Dictionary<int, Sprite>		ChapterLogoSprites;
    public static Dictionary<int, Sprite>		ChapterNameSprites;
    public static Dictionary<int, TextLabel>        ChapterTextSprites;
    public static Dictionary<int, Sprite>		ChapterStarSprites;

    /// <summary>
    /// Holds one dark dot per chapter plus key -1 for the social page.
    /// </summary>
    public static Dictionary<int, Sprite>		InactivePageSprites;

    /// <summary>
    /// Chain, lock and modal sprites exist only for chapters whose ChapterLocks entry is true.
    /// Redraw and DoClick read them only after checking that flag.
    /// </summary>
    public static Dictionary<int, Sprite>		LeftChainSprites;
    public static Dictionary<int, Sprite>		RightChainSprites;
    public static Dictionary<int, Sprite>		ChapterLockSprites;
	public static Dictionary<int, bool>			ChapterLocks;
    public static Dictionary<int, GUIPanel>     ChapterModals;

    /// <summary>
    /// Pieces of the chapter 6 card: the background, three part overlays (P1 to P3) and three item
    /// icons (I1 to I3). They show progress through GHP1, GHP2 and GHP3.
    /// </summary>
    public static Sprite GH_BG;
    public static Sprite GH_P1;
    public static Sprite GH_P2;
    public static Sprite GH_P3;
    public static Sprite GH_I1;
    public static Sprite GH_I2;
    public static Sprite GH_I3;

    /// <summary>
    /// Chapter and zone picked by the last tap, read by GotoLevelSelect and PurchaseChapter.
    /// isTapped is set when either coroutine starts and no method here clears it, so after that
    /// this instance ignores further taps.
    /// </summary>
    protected int		cIndex;
	protected int       zIndex;
	protected bool		isTapped;
	

    /// <summary>
    /// Layer id returned by Setup; ShowPurchaseDialogue pushes its overlay onto the same layer.
    /// </summary>
    public static int           mLoadingLayer;
    public static Material      mTitleAtlas;

    /// <summary>
    /// Stays false until the first press, so the easing code in DoUpdate leaves the starting
    /// position alone until the user touches the screen.
    /// </summary>
    public static bool HasTouched;

    /// <summary>
    /// Builds every sprite of the menu on a fresh layer and returns that layer's id. It also resets
    /// scrolling so the current chapter is centred and finishes with one Redraw. The dictionaries
    /// are recreated here, so every call starts them empty. A call needs csGameManager's zones,
    /// level data and language to be loaded.
    /// </summary>
    public static int Setup()
    {
        HasTouched = false;

        Material    BGMat       = Resources.Load("GUI/Materials/Backgrounds/mStoreBG") as Material;
        Material    MapItemsMat = Resources.Load("GUI/Materials/Generic/mChapterAtlas") as Material;

        // The atlases depend on the current language; the title atlas is also kept in mTitleAtlas
        // for later overlays.
        Material    SocialMat   = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mLiteAtlas_" + csGameManager.CurrentLanguage) as Material;
        mTitleAtlas             = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mTitleAtlas_" + csGameManager.CurrentLanguage) as Material;

        // Cleared so a new menu instance does not go on loading the level picked last time.
        isLoadingLevel = false;

        int BG = SpriteCollection.AddLayer();
        mLoadingLayer = BG;

        ZoneBGSprites                   = new Dictionary<int, Sprite>();

        ChapterCtnrSprites              =   new Dictionary<int, Sprite>();
        ChapterCBarSprites              =   new Dictionary<int, Sprite>();
        ChapterLogoSprites              =   new Dictionary<int, Sprite>();
        ChapterNameSprites              =   new Dictionary<int, Sprite>();
        ChapterTextSprites              =   new Dictionary<int, TextLabel>();
        ChapterStarSprites              =   new Dictionary<int, Sprite>();

        InactivePageSprites             =   new Dictionary<int, Sprite>();

        LeftChainSprites                =   new Dictionary<int, Sprite>();
        RightChainSprites               =   new Dictionary<int, Sprite>();
        ChapterLockSprites              =   new Dictionary<int, Sprite>();
        ChapterModals                   =   new Dictionary<int, GUIPanel>();
        ChapterLocks                    =   new Dictionary<int, bool>();
		
		lastChapter                     = -1;

        Sprite agbButton;
        Sprite agbButtonCtnr;
        Sprite agbCButton;
        Sprite agbClock;
        Sprite agbCLine;
        Sprite agbCPts;
        Sprite agbInactive;
        
        TextLabel agbCText;

        GUIPanel agbCModal;

        // Sum of the "A" values over the chapters handled by the final else branch below; it
        // becomes the total in ChallengeCountText.
        int totalChallengesCompleted1 = 0;
        foreach (ZoneData tmpZd in csGameManager.Zones)
        {
            // One full-screen background per zone, taken from the 1024 x 1024 region of the store
            // background material.
            agbButton                   =   new Sprite(BGMat);
            SpriteCollection.PushBack(BG, agbButton);

            agbButton.TexturePosition   =   new Rect(0, 0, 1024, 1024);

            ZoneBGSprites.Add(tmpZd.Index, agbButton);
            
            foreach (ChapterData tmpCd in tmpZd.Chapters)
            {
                // Chapter 6 gets a composite card and is never locked. Its `continue` skips the
                // generic card sprites, so it has no container, logo, bar or star entries. Any
                // code that indexes those dictionaries must leave index 6 out.
                if (tmpCd.Index == 6)
                {
                    ChapterLocks.Add(tmpCd.Index, false);

                    GH_BG = new Sprite(MapItemsMat);
                    SpriteCollection.PushBack(BG, GH_BG);

                    GH_P1 = new Sprite(MapItemsMat);
                    SpriteCollection.PushBack(BG, GH_P1);
                    GH_P1.TexturePosition =   GUIAtlas.ChapterAtlas_GRAPHIC_BrokenGrassHill1;

                    GH_P2 = new Sprite(MapItemsMat);
                    SpriteCollection.PushBack(BG, GH_P2);
                    GH_P2.TexturePosition =   GUIAtlas.ChapterAtlas_GRAPHIC_BrokenGrassHill2;

                    GH_P3 = new Sprite(MapItemsMat);
                    SpriteCollection.PushBack(BG, GH_P3);
                    GH_P3.TexturePosition =   GUIAtlas.ChapterAtlas_GRAPHIC_BrokenGrassHill3;

                    GH_I1 = new Sprite(MapItemsMat);
                    SpriteCollection.PushBack(BG, GH_I1);

                    GH_I2 = new Sprite(MapItemsMat);
                    SpriteCollection.PushBack(BG, GH_I2);
                    GH_I2.TexturePosition =   GUIAtlas.ChapterAtlas_GRAPHIC_TeddyBearDimmed;

                    GH_I3 = new Sprite(MapItemsMat);
                    SpriteCollection.PushBack(BG, GH_I3);
                    GH_I3.TexturePosition =   GUIAtlas.ChapterAtlas_GRAPHIC_CrayonDimmed;


                    agbCLine                   =   new Sprite(mTitleAtlas);
                    SpriteCollection.PushBack(BG, agbCLine);

                    ChapterNameSprites.Add(tmpCd.Index, agbCLine);


                    agbCText   =   new TextLabel(BG, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
                    ChapterTextSprites.Add(tmpCd.Index, agbCText);

                    // With all three parts the full card shows and every overlay is hidden. The
                    // label then shows the butterfly total and the name sprite is given its
                    // region. Otherwise the name sprite keeps no texture region and the label no
                    // text.
                    if (csGameManager.GHP1 && csGameManager.GHP2 && csGameManager.GHP3)
                    {
                        GH_BG.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ChapterButtonGrassyHill;
                        GH_P1.Alpha = 0.0f;
                        GH_P2.Alpha = 0.0f;
                        GH_P3.Alpha = 0.0f;
                        GH_I1.Alpha = 0.0f;
                        GH_I2.Alpha = 0.0f;
                        GH_I3.Alpha = 0.0f;

                        agbCText.SetText(csGameManager.TotalButterfliesCollected.ToString());
                        agbCLine.TexturePosition = tmpCd.guiTextRect;
                    }
                    else
                    {
                        // Dimmed card: each part overlay is at full alpha when its flag is set and
                        // at 0.2 when it is not. The item icon stays at full alpha and switches
                        // between its normal and dimmed art.
                        GH_BG.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ChapterButtonGrassyHillDimmed;
                        
                        if (csGameManager.GHP1)
                        {
                            GH_I1.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_Blocks;
                            GH_P1.Alpha =   1.0f;
                            GH_I1.Alpha =   1.0f;
                        }
                        else
                        {
                            GH_I1.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_BlocksDimmed;
                            GH_P1.Alpha =   0.2f;
                            GH_I1.Alpha =   1.0f;
                        }

                        if (csGameManager.GHP2)
                        {
                            GH_I2.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_TeddyBear;
                            GH_P2.Alpha =   1.0f;
                            GH_I2.Alpha =   1.0f;
                        }
                        else
                        {
                            GH_I2.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_TeddyBearDimmed;
                            GH_P2.Alpha =   0.2f;
                            GH_I2.Alpha =   1.0f;
                        }

                        if (csGameManager.GHP3)
                        {
                            GH_I3.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_Crayon;
                            GH_P3.Alpha = 1.0f;
                            GH_I3.Alpha = 1.0f;
                        }
                        else
                        {
                            GH_I3.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_CrayonDimmed;
                            GH_P3.Alpha = 0.2f;
                            GH_I3.Alpha = 1.0f;
                        }
                        
                    }

                    // lastChapter must grow here too, because the `continue` skips the increment
                    // at the bottom of the loop.
                    lastChapter++;
                    continue;
                }

                agbButtonCtnr               =   new Sprite(MapItemsMat);
                SpriteCollection.PushBack(BG, agbButtonCtnr);

                agbButtonCtnr.TexturePosition   =   GUIAtlas.ChapterAtlas_GRAPHIC_ChapterIconBG;
                ChapterCtnrSprites.Add(tmpCd.Index, agbButtonCtnr);

                // Chapters 2 and 3 take their logo from the language-specific lite atlas and
                // chapter 4 takes its name the same way. All other chapters use the chapter and
                // title atlases.
                if (tmpCd.Index == 2 || tmpCd.Index == 3)
                {
                    agbButton = new Sprite(SocialMat);
                }
                else
                {
                    agbButton = new Sprite(MapItemsMat);
                }

                SpriteCollection.PushBack(BG, agbButton);

                agbButton.TexturePosition   =   tmpCd.guiLogoRect;

                ChapterLogoSprites.Add(tmpCd.Index, agbButton);


                agbCButton                   =   new Sprite(MapItemsMat);
                SpriteCollection.PushBack(BG, agbCButton);

                agbCButton.TexturePosition   =   GUIAtlas.ChapterAtlas_GRAPHIC_ChapterCompletionPanel;

                ChapterCBarSprites.Add(tmpCd.Index, agbCButton);


                if (tmpCd.Index == 4)
                {
                    agbCLine                   =   new Sprite(SocialMat);
                }
                else
                {
                    agbCLine                   =   new Sprite(mTitleAtlas);
                }
                SpriteCollection.PushBack(BG, agbCLine);

                agbCLine.TexturePosition    =   tmpCd.guiTextRect;

                ChapterNameSprites.Add(tmpCd.Index, agbCLine);


                agbCText   =   new TextLabel(BG, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
                ChapterTextSprites.Add(tmpCd.Index, agbCText);

                agbCPts                   =   new Sprite(MapItemsMat);
                SpriteCollection.PushBack(BG, agbCPts);

                agbCPts.TexturePosition    =   GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar;

                ChapterStarSprites.Add(tmpCd.Index, agbCPts);


                // Read on every pass of the loop, though only chapters 2 and 3 use it.
                int AchievementCount = csGameManager.GetAchievementCount();

                // Lock rule: without AllLevelsArePlayable, chapter 2 needs 36 achievements and
                // chapter 3 needs 72 ((Index - 1) * 36). All other chapters are always open.
                bool isLocked = true;
                
                if (csGameManager.AllLevelsArePlayable)
                {
                	isLocked = false;
                }
                else if (tmpCd.Index == 2 || tmpCd.Index == 3)
                {
                    if (AchievementCount >= (tmpCd.Index - 1) * 36)
                        isLocked = false;
                }
                else
                {
                    isLocked    =   false;
                }

                // ChapterLocks is filled for every chapter, so the lookups in Redraw and DoClick
                // always find a key.
                ChapterLocks.Add(tmpCd.Index, isLocked);

                if (isLocked)
                {
                    // The dimmer panel is sized in atlas pixels (314 x 316) scaled by AspectMod,
                    // like the other sprites.
                    agbCModal   =   new GUIPanel(BG, MapItemsMat, GUIAtlas.ChapterAtlas_9SLICE_ChapterLockedDimmer);
                    agbCModal.SetSize(new Vector2(314 * GUIAtlas.AspectMod.x, 316 * GUIAtlas.AspectMod.y));

                    ChapterModals.Add(tmpCd.Index, agbCModal);

                    agbClock                   =   new Sprite(MapItemsMat);
                    SpriteCollection.PushBack(BG, agbClock);

                    agbClock.TexturePosition    =   GUIAtlas.ChapterAtlas_GRAPHIC_LockedChapterChainLeft;

                    LeftChainSprites.Add(tmpCd.Index, agbClock);


                    agbClock                   =   new Sprite(MapItemsMat);
                    SpriteCollection.PushBack(BG, agbClock);

                    agbClock.TexturePosition    =   GUIAtlas.ChapterAtlas_GRAPHIC_LockedChapterChainRight;

                    RightChainSprites.Add(tmpCd.Index, agbClock);


                    agbClock                   =   new Sprite(MapItemsMat);
                    SpriteCollection.PushBack(BG, agbClock);

                    agbClock.TexturePosition    =   GUIAtlas.ChapterAtlas_GRAPHIC_LevelLockedSquareButton;

                    ChapterLockSprites.Add(tmpCd.Index, agbClock);
                    

                    // A locked chapter's label shows its requirement in grey, for example "   36S
                    // U" for chapter 2. The star and completion bar are hidden.
                    agbCText.FontMaterial =   mTitleAtlas;
                    agbCText.FontMap      =   GUIAtlas.TitleAtlas_NUMBERS_Grey;
                    agbCText.SetText("   " + (tmpCd.Index - 1) * 36 + "S U");
                    agbCPts.Alpha               =   0.0f;
                    agbCButton.Alpha            =   0.0f;
                }
                else if (tmpCd.Index == 0)
                {
                    agbCPts.Alpha               =   0.0f;
                }
                else if (tmpCd.Index == 5)
                {
                    // The bonus chapter counts levels from L133 on in order and stops at the first
                    // whose "C" value is 0. If L133 and L134 are non-zero and L135 is 0, the label
                    // reads "2/15".
                    agbButtonCtnr.TexturePosition   =   GUIAtlas.ChapterAtlas_GRAPHIC_ChapterButtonBonusLevels;
                    agbCPts.Alpha               =   0.0f;
                    
                    int completedCount = 0;
                    for (int i = 1; i <= 15; ++i)
                    {
                        if (csGameManager.LevelData["L" + (i+132).ToString()]["C"] == 0)
                            break;
                        
                        ++completedCount;
                    }
                    agbCText.SetText(completedCount + "/15");

                    
                }
                else
                {
                    // Regular chapters add up the "A" value of each of their levels, keyed "L" +
                    // (level index + 1), over three per level. With 12 levels scoring 20 in total
                    // the label reads "20/36", and the 20 goes into the overall total.
                    int chapterCount = 0;
                    
                    foreach (LevelData tmpLd in tmpCd.Levels)
                    {
                        chapterCount += csGameManager.LevelData["L" + (tmpLd.Index + 1)]["A"];
                    }
                    
                    agbCText.SetText( chapterCount + "/" + (tmpCd.Levels.Count * 3));
                    totalChallengesCompleted1 += chapterCount;
                }
                lastChapter++;
            }
        }
        
        // A second pass after all cards exist creates one dark page dot per chapter.
        foreach (ZoneData tmpZd in csGameManager.Zones)
        {
            foreach (ChapterData tmpCd in tmpZd.Chapters)
            {
                agbInactive                 =   new Sprite(mTitleAtlas);
                SpriteCollection.PushBack(BG, agbInactive);

                agbInactive.TexturePosition =   GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack;
                InactivePageSprites.Add(tmpCd.Index, agbInactive);
            }
        }
        
        // Sprites of the social page; Redraw chooses which of them are placed.
        Material SMat = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mSocialAtlas_" + csGameManager.CurrentLanguage) as Material;
        FacebookLikeButton             =   new Sprite(SMat);
        SpriteCollection.PushBack(BG, FacebookLikeButton);

        FacebookLikeButton.TexturePosition =   GUIAtlas.SocialAtlas_Graphic_FacebookLikeButton;

        FreeCrystalsAmount             =   new Sprite(SMat);
        SpriteCollection.PushBack(BG, FreeCrystalsAmount);

        FreeCrystalsAmount.TexturePosition =   GUIAtlas.SocialAtlas_Text_Crystalsxfifty;

        GetFreeCrystals                =   new Sprite(SMat);
        SpriteCollection.PushBack(BG, GetFreeCrystals);

        GetFreeCrystals.TexturePosition    =   GUIAtlas.SocialAtlas_Text_GetFreeCrystals;

        LikeUs             =   new Sprite(SMat);
        SpriteCollection.PushBack(BG, LikeUs);

        LikeUs.TexturePosition =   GUIAtlas.SocialAtlas_Text_LikeUs;


        agbInactive                 =   new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(BG, agbInactive);

        agbInactive.TexturePosition =   GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack;
        // The extra dot, keyed -1, belongs to the social page left of chapter 0.
        InactivePageSprites.Add(-1, agbInactive);
        
        ChallengeCountImg             =   new Sprite(MapItemsMat);
        SpriteCollection.PushBack(BG, ChallengeCountImg);

        ChallengeCountImg.TexturePosition   =   GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar;

        ChallengeCountText = new TextLabel(BG, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
        ChallengeCountText.Kerning = -2;
        // The denominator is fixed at 396. Locked chapters and chapters 0, 5 and 6 add nothing to
        // the numerator.
        ChallengeCountText.SetText(totalChallengesCompleted1 + "/396");

        ButtonBack             =   new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(BG, ButtonBack);

        ButtonBack.TexturePosition =   GUIAtlas.TitleAtlas_GRAPHIC_BackButton;


        ImgActivePage                  =   new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(BG, ImgActivePage);

        ImgActivePage.TexturePosition  =   GUIAtlas.TitleAtlas_GRAPHIC_PageDotLight;


        TitleWelk                  =   new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(BG, TitleWelk);

        TitleWelk.TexturePosition  =   GUIAtlas.TitleAtlas_TEXT_WelkTitle;


        TitleTower                  =   new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(BG, TitleTower);

        TitleTower.TexturePosition  =   GUIAtlas.TitleAtlas_TEXT_TowerTitle;

        // Overlay pushed after the rest of the menu; it stays invisible until a level load or a
        // dialogue raises its alpha.
        LoadingBG                   =   new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(BG, LoadingBG);
        
        LoadingBG.TexturePosition   =   GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace;
        LoadingBG.Alpha             =   0.0f;
        


        Loading                  =   new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(BG, Loading);

        Loading.TexturePosition   =   GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading;
        Loading.Alpha             =   0.0f;

        HoldCounter     =   0;

        lastDistance    =   0;

        // Starts centred on the game's current chapter, clamped at 0, so the social page is never
        // the first page shown. With chapter 2 and a width of 1000, TouchX is -1140.
        activePage      =   csGameManager.CurrentChapter;

        if (activePage < 0)
            activePage = 0;

        TouchX          =   activePage * -Screen.width * dMod;

        TimeStarted      =   Time.time;

        TouchXAccel     =   0;
        Holding         =   false;

        Redraw(Screen.width, Screen.height);
        
        return BG;
    }

    /// <summary>
    /// Moves the static scroll state back to the first chapter without recreating any sprites.
    /// </summary>
    public static void ResetPositions()
    {
        activeZone      =   0;
        activeChapter   =   0;
        activePage      =   0;
        TouchX          =   0;
    }

    /// <summary>
    /// Recomputes every sprite rectangle from TouchX and the screen size. Card elements sit at
    /// TouchX + tMod * index + centerWidth, so they all slide together. Atlas sizes are scaled by
    /// GUIAtlas.AspectMod. It must run after Setup, because it indexes the dictionaries and sprites
    /// that Setup fills.
    /// </summary>
    public static void Redraw(int screenWidth, int screenHeight)
    {
        float width             =  screenWidth;
        float height            =  screenHeight;
        

        float centerWidth       =  width  * 0.5f;
        float centerHeight      =  height * 0.5f;

        float tMod              =  width  * dMod;
        
        float xm                =   GUIAtlas.AspectMod.x;
        float ym                =   GUIAtlas.AspectMod.y;

        foreach (ZoneData tmpZd in csGameManager.Zones)
        {
            // Every zone background covers the whole screen.
            ZoneBGSprites[tmpZd.Index].ScreenPosition   =   new Rect(0, 0, screenWidth, screenHeight);
            
            foreach (ChapterData tmpCd in tmpZd.Chapters)
            {
                if (tmpCd.Index == 6)
                {
                    // Example: width 1000, TouchX -3420 and tMod 570 put the chapter 6 card centre
                    // at -3420 + 3420 + 500 = 500, the middle of the screen. The part and item
                    // offsets are atlas pixels scaled by xm and ym.
                    GH_BG.ScreenPosition = new Rect(TouchX + tMod * tmpCd.Index + centerWidth - GH_BG.TexturePosition.width * xm * 0.5f
                                                  ,   centerHeight - (GH_BG.TexturePosition.height - 45) * ym * 0.5f
                                                  ,   GH_BG.TexturePosition.width * xm, GH_BG.TexturePosition.height * ym);

                    GH_P1.ScreenPosition = new Rect(TouchX + tMod * tmpCd.Index + centerWidth - (172) * xm
                                                  ,   centerHeight - (GH_P1.TexturePosition.height - 35) * ym * 0.5f
                                                  ,   GH_P1.TexturePosition.width * xm, GH_P1.TexturePosition.height * ym);

                    GH_P2.ScreenPosition = new Rect(TouchX + tMod * tmpCd.Index + centerWidth -   (21) * xm
                                                  ,   centerHeight - (GH_P2.TexturePosition.height - 19) * ym * 0.5f
                                                  ,   GH_P2.TexturePosition.width * xm, GH_P2.TexturePosition.height * ym);

                    GH_P3.ScreenPosition = new Rect(TouchX + tMod * tmpCd.Index + centerWidth - (146) * xm
                                                  ,   centerHeight +  (26) * ym
                                                  ,   GH_P3.TexturePosition.width * xm, GH_P3.TexturePosition.height * ym);

                    GH_I1.ScreenPosition = new Rect(TouchX + tMod * tmpCd.Index + centerWidth - (140) * xm
                                                  ,   centerHeight - (GH_I1.TexturePosition.height + 33) * ym * 0.5f
                                                  ,   GH_I1.TexturePosition.width * xm, GH_I1.TexturePosition.height * ym);

                    GH_I2.ScreenPosition = new Rect(TouchX + tMod * tmpCd.Index + centerWidth + (40) * xm
                                                  ,   centerHeight - (GH_I2.TexturePosition.height + 33) * ym * 0.5f
                                                  ,   GH_I2.TexturePosition.width * xm, GH_I2.TexturePosition.height * ym);

                    GH_I3.ScreenPosition = new Rect(TouchX + tMod * tmpCd.Index + centerWidth - (40) * xm
                                                  ,   centerHeight + (48) * ym
                                                  ,   GH_I3.TexturePosition.width * xm, GH_I3.TexturePosition.height * ym);



                    ChapterNameSprites[tmpCd.Index].ScreenPosition      =   new Rect(TouchX + tMod * tmpCd.Index + centerWidth - tmpCd.guiTextRect.width * 0.5f * xm
                                                                        ,   centerHeight - (235) * ym * 0.5f
                                                                        ,   tmpCd.guiTextRect.width * xm, tmpCd.guiTextRect.height * ym);

                    // For chapter 6 the label's right edge sits at the card centre, because the
                    // full TotalWidth is subtracted.
                    ChapterTextSprites[tmpCd.Index].SetPosition(new Rect(TouchX + tMod * tmpCd.Index + centerWidth - ChapterTextSprites[tmpCd.Index].TotalWidth * xm
                                                                    , centerHeight - ((ChapterTextSprites[tmpCd.Index].TotalHeight- 255) * ym * 0.5f), 0, 0));

                    // Page dots are 40 * xm apart and the 12 * xm term centres each 24-pixel dot.
                    // The order runs backwards: with lastChapter 6, chapter 0 gets factor -2.5 and
                    // sits 88 * xm right of centre, while chapter 6 gets 3.5 and sits 152 * xm
                    // left of it.
                    InactivePageSprites[tmpCd.Index].ScreenPosition     =   new Rect(centerWidth - ((tmpCd.Index - lastChapter * 0.5f + 0.5f) * 40 * xm) - 12 * xm
                                                                            ,   centerHeight + 220 * GUIAtlas.AspectY
                                                                            ,   24  * xm, 24    * ym);

                    continue;
                }

                // The container is offset by half its atlas width but always drawn 345 x 345 atlas
                // pixels, scaled.
                ChapterCtnrSprites[tmpCd.Index].ScreenPosition      =   new Rect(TouchX + tMod * tmpCd.Index + centerWidth - ChapterCtnrSprites[tmpCd.Index].TexturePosition.width * xm * 0.5f
                                                                        ,   centerHeight - (ChapterCtnrSprites[tmpCd.Index].TexturePosition.height - 45) * ym * 0.5f
                                                                        ,   345 * xm, 345 * ym);
                // Chapter 0 has its own logo and label offsets. Chapters 1 to 4 get the completion
                // bar, with a higher logo for chapter 2. Chapter 5 places only its label. Any
                // other index places only the common sprites below.
                if (tmpCd.Index == 0)
                {
                    ChapterLogoSprites[tmpCd.Index].ScreenPosition      =   new Rect(TouchX + tMod * tmpCd.Index + centerWidth  - (tmpCd.guiLogoRect.width * 0.5f - 4) * xm
                                                                        ,   centerHeight - (tmpCd.guiLogoRect.height - 110) * ym * 0.5f
                                                                        ,   tmpCd.guiLogoRect.width * xm, tmpCd.guiLogoRect.height * ym);
                    ChapterTextSprites[tmpCd.Index].SetPosition(new Rect(TouchX + tMod * tmpCd.Index + centerWidth - 70 * xm
                                                                    , centerHeight - ((ChapterTextSprites[tmpCd.Index].TotalHeight- 265) * ym * 0.5f), 0, 0));
                }
                else if (tmpCd.Index <= 4)
                {
                    ChapterCBarSprites[tmpCd.Index].ScreenPosition      =   new Rect(TouchX + tMod * tmpCd.Index + centerWidth   - ChapterCBarSprites[tmpCd.Index].TexturePosition.width * 0.5f * xm
                                                                        ,   centerHeight - (ChapterCBarSprites[tmpCd.Index].TexturePosition.height - 270) * ym * 0.5f
                                                                        ,   ChapterCBarSprites[tmpCd.Index].TexturePosition.width * xm, ChapterCBarSprites[tmpCd.Index].TexturePosition.height * ym);
                    
                    if (tmpCd.Index == 2)
                    {
                        ChapterLogoSprites[tmpCd.Index].ScreenPosition      =   new Rect(TouchX + tMod * tmpCd.Index + centerWidth  - tmpCd.guiLogoRect.width * 0.5f  * xm
                                                                            ,   centerHeight - (tmpCd.guiLogoRect.height - 65) * ym * 0.5f
                                                                            ,   tmpCd.guiLogoRect.width  * xm, tmpCd.guiLogoRect.height * ym );
                    }
                    else
                    {
                        ChapterLogoSprites[tmpCd.Index].ScreenPosition      =   new Rect(TouchX + tMod * tmpCd.Index + centerWidth  - tmpCd.guiLogoRect.width * 0.5f  * xm
                                                                            ,   centerHeight - (tmpCd.guiLogoRect.height - 45) * ym * 0.5f
                                                                            ,   tmpCd.guiLogoRect.width  * xm, tmpCd.guiLogoRect.height * ym );
                    }

                    ChapterTextSprites[tmpCd.Index].SetPosition(new Rect(TouchX + tMod * tmpCd.Index + centerWidth - (ChapterTextSprites[tmpCd.Index].TotalWidth * 0.5f + 20) * xm
                                                                    , centerHeight - ((ChapterTextSprites[tmpCd.Index].TotalHeight -270) * ym * 0.5f), 0, 0));
                }
                else if (tmpCd.Index == 5)
                {
                    ChapterTextSprites[tmpCd.Index].SetPosition(new Rect(TouchX + tMod * tmpCd.Index + centerWidth - 70 * xm
                                                                    , centerHeight - ((ChapterTextSprites[tmpCd.Index].TotalHeight- 265) * ym * 0.5f), 0, 0));
                }
                ChapterNameSprites[tmpCd.Index].ScreenPosition      =   new Rect(TouchX + tMod * tmpCd.Index + centerWidth  - tmpCd.guiTextRect.width * 0.5f  * xm
                                                                    ,   centerHeight - (235) * ym * 0.5f
                                                                    ,   tmpCd.guiTextRect.width  * xm, tmpCd.guiTextRect.height * ym );

                ChapterStarSprites[tmpCd.Index].ScreenPosition      =   new Rect(TouchX + tMod * tmpCd.Index + centerWidth + 60 * xm
                                                                    ,   centerHeight - (ChapterStarSprites[tmpCd.Index].TexturePosition.height - 270) * ym * 0.5f
                                                                    ,   45  * xm, 42    * ym);

                // Lock decorations exist only for locked chapters. The flag check keeps the
                // lookups inside the dictionaries Setup filled.
                if (ChapterLocks[tmpCd.Index])
                {
                    ChapterModals[tmpCd.Index].SetPosition( new Vector2(TouchX + tMod * tmpCd.Index + centerWidth
                                                                    ,   centerHeight + 21 * ym));

                    LeftChainSprites[tmpCd.Index].ScreenPosition      =   new Rect(TouchX + tMod * tmpCd.Index + centerWidth  - 180  * xm
                                                                        ,   centerHeight
                                                                        ,   LeftChainSprites[tmpCd.Index].TexturePosition.width  * xm, LeftChainSprites[tmpCd.Index].TexturePosition.height * ym );

                    RightChainSprites[tmpCd.Index].ScreenPosition     =   new Rect(TouchX + tMod * tmpCd.Index + centerWidth  + 35   * xm
                                                                        ,   centerHeight
                                                                        ,   RightChainSprites[tmpCd.Index].TexturePosition.width  * xm, RightChainSprites[tmpCd.Index].TexturePosition.height * ym );

                    ChapterLockSprites[tmpCd.Index].ScreenPosition     =    new Rect(TouchX + tMod * tmpCd.Index + centerWidth  - ChapterLockSprites[tmpCd.Index].TexturePosition.width * 0.5f  * xm
                                                                            , centerHeight - (ChapterLockSprites[tmpCd.Index].TexturePosition.height * 0.5f - 20) * ym
                                                                            , ChapterLockSprites[tmpCd.Index].TexturePosition.width  * xm, ChapterLockSprites[tmpCd.Index].TexturePosition.height * ym);
                }
                
                InactivePageSprites[tmpCd.Index].ScreenPosition     =   new Rect(centerWidth - ((tmpCd.Index - lastChapter * 0.5f + 0.5f) * 40 * xm) - 12 * xm
                                                                        ,   centerHeight + 220 * GUIAtlas.AspectY
                                                                        ,   24  * xm, 24    * ym);
                
            }
        }

        // The social page is drawn one page width to the left (-tMod), so it is centred when
        // TouchX equals +tMod.
        FacebookLikeButton.ScreenPosition   =   new Rect(TouchX + -tMod + centerWidth - FacebookLikeButton.TexturePosition.width * xm * 0.5f
                                            ,   centerHeight - (FacebookLikeButton.TexturePosition.height + 45) * ym * 0.5f
                                            ,   FacebookLikeButton.TexturePosition.width * xm, FacebookLikeButton.TexturePosition.height * ym);
          
                                                  
        // Same dot formula with index -1. With lastChapter 6 the factor is -3.5, so this dot is
        // the rightmost of the row.
        InactivePageSprites[-1].ScreenPosition  =   new Rect(centerWidth - ((-lastChapter * 0.5f - 0.5f) * 40 * xm) - 12 * xm
                                                ,   centerHeight + 220 * GUIAtlas.AspectY
                                                ,   24  * xm, 24    * ym);

        
        // Once the reward has been claimed, the second text sprite switches to another region and
        // is the only social text placed. FreeCrystalsAmount and LikeUs keep whatever rectangles
        // they had.
        if (csGameManager.HasObtainedFreeCrystalsFromFacebook)
        {
            GetFreeCrystals.TexturePosition     =   GUIAtlas.SocialAtlas_Text_BeSocial;

            GetFreeCrystals.ScreenPosition   =   new Rect(TouchX + -tMod + centerWidth - GetFreeCrystals.TexturePosition.width * xm * 0.5f
                                             ,   centerHeight - (GetFreeCrystals.TexturePosition.height * 0.5f - 110) * ym
                                             ,   GetFreeCrystals.TexturePosition.width * xm, GetFreeCrystals.TexturePosition.height * ym);
        }
        else
        {
            FreeCrystalsAmount.ScreenPosition =   new Rect(TouchX + -tMod + centerWidth - FreeCrystalsAmount.TexturePosition.width * xm * 0.5f
                                              ,   centerHeight - (FreeCrystalsAmount.TexturePosition.height * 0.5f - 150) * ym
                                              ,   FreeCrystalsAmount.TexturePosition.width * xm, FreeCrystalsAmount.TexturePosition.height * ym);

            GetFreeCrystals.ScreenPosition   =   new Rect(TouchX + -tMod + centerWidth - GetFreeCrystals.TexturePosition.width * xm * 0.5f
                                             ,   centerHeight - (GetFreeCrystals.TexturePosition.height * 0.5f - 110) * ym
                                             ,   GetFreeCrystals.TexturePosition.width * xm, GetFreeCrystals.TexturePosition.height * ym);

            LikeUs.ScreenPosition    =   new Rect(TouchX + -tMod  + centerWidth - LikeUs.TexturePosition.width * xm * 0.5f
                                     ,   centerHeight - (LikeUs.TexturePosition.height * 0.5f + 150) * ym
                                     ,   LikeUs.TexturePosition.width * xm, LikeUs.TexturePosition.height * ym);
        }
        
        // The star's centre sits 30 * xm in from the right edge and 30 * ym up from the bottom.
        // The text ends (TotalWidth + 10) * xm to its left, so longer text grows leftward.
        ChallengeCountImg.ScreenPosition    =   new Rect(width  - 30 * xm - ChallengeCountImg.TexturePosition.width  * xm * 0.5f
                                            ,   height     - 30 * ym - ChallengeCountImg.TexturePosition.height * ym * 0.5f
                                            ,   ChallengeCountImg.TexturePosition.width * xm, ChallengeCountImg.TexturePosition.height * ym);
        
        ChallengeCountText.SetPosition(new Rect(ChallengeCountImg.ScreenPosition.x  - (ChallengeCountText.TotalWidth + 10) * xm
                                    ,   height - 26  * ym - ChallengeCountText.TotalHeight * ym * 0.5f, 0, 0));
        
        // Uses the same dot formula as the inactive dots, with activePage as the index, so the
        // light dot covers the dot of the centred page. It is 26 high instead of 24.
        ImgActivePage.ScreenPosition        =   new Rect(centerWidth - ((activePage - lastChapter * 0.5f + 0.5f) * 40 * xm) - 12 * xm
                                            ,   centerHeight + 220 * GUIAtlas.AspectY
                                            ,   24  * xm, 26    * ym);
        
        ButtonBack.ScreenPosition           =   new Rect((65 - ButtonBack.TexturePosition.width * 0.5f) * xm, 0.2f
                                            ,   ButtonBack.TexturePosition.width * xm, ButtonBack.TexturePosition.height * ym);

        // The two titles sit on either side of the centre line with a 20 * xm gap each way.
        TitleWelk.ScreenPosition            =   new Rect(centerWidth - (TitleWelk.TexturePosition.width + 20) * xm, 15 * ym
                                            ,   TitleWelk.TexturePosition.width * xm, TitleWelk.TexturePosition.height * ym);

        TitleTower.ScreenPosition            =      new Rect(centerWidth + 20 * xm, 15 * ym
                                             ,   TitleTower.TexturePosition.width * xm, TitleTower.TexturePosition.height * ym);

        LoadingBG.ScreenPosition            =   new Rect(0, 0, screenWidth, screenHeight);
        
        Loading.ScreenPosition              =   new Rect(centerWidth  - Loading.TexturePosition.width * xm * 0.5f
                                            ,   centerHeight - Loading.TexturePosition.height * ym * 0.5f
                                            ,   Loading.TexturePosition.width * xm, Loading.TexturePosition.height * ym);
    }

    /// <summary>
    /// Reports the seconds since Setup as an analytics event.
    /// </summary>
    public static void Close()
    {
        csGameManager.TrackEvent("Time Logged In Chapter Select",Time.time - TimeStarted, true);
    }
    
    /// <summary>
    /// The update loop starts in Awake and runs for the life of the component.
    /// </summary>
    void Awake()
    {
        StartCoroutine(CoroutineUpdate());
    }

    void Start()
    {
        ChapterSelectInstance = this;

        if (csGameManager.ProductionAPI == csGameManager.ProductionAPIs.MOBAGE)
        {
        }
    }
    
    /// <summary>
    /// Runs after each frame has rendered. While a level load is pending it calls LoadLevel again
    /// on each pass instead of handling input.
    /// </summary>
    IEnumerator CoroutineUpdate()
    {
        while(true)
        {
            yield return new WaitForEndOfFrame();
            
            if (isLoadingLevel)
            {
                csGameManager.LoadLevel(LevelToLoad);
            }
            else
            {
                DoUpdate();
            }
        }
    }

    /// <summary>
    /// Per-frame input handling: keys, then the pointer through DoClick, then easing toward a page,
    /// then working out which page and zone are centred. It redraws only when held or still moving.
    /// </summary>
    void DoUpdate()
    {
        // Escape leaves for the start menu right away and skips this frame's scrolling.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            csGameManager.DisplayMenu("StartMenu");
            return;
        }

        if (Input.GetKeyDown(KeyCode.Menu))
        {
            return;
        }

        float	tMod	        =   Screen.width * dMod;
        
        float   moveScale       =   0;

        if (moveScale != 0)
        {
            TouchX -= moveScale;
            
            if (TouchX > tMod * 1.48f)
            {
                TouchX = tMod * 1.48f;
            }

            if (TouchX < (lastChapter+ 1 - 0.52f) * tMod * -1)
            {
                TouchX = (lastChapter+ 1 - 0.52f) * tMod * -1;
            }

            if (moveScale > 0)
            {
                TouchXAccel = 1;
            }
            else if (moveScale < 0)
            {
                TouchXAccel = -1;
            }
            Holding     = true;
        }
        else
        {
            Holding     =   false;
            // The current button state must be read before DoClick and stored as last-frame state
            // after it. DoClick detects presses and releases by comparing the two.
            mouseDownThisFrame       =  Input.GetKey(KeyCode.Mouse0);
            DoClick();
            mouseDownLastFrame       =  mouseDownThisFrame;
        }

        float	tChange = 0;
        
        // Works out tChange, the signed distance still to travel. TouchX then moves by tChange *
        // deltaTime * 5 per frame, about 8% of the gap at 60 fps. No easing happens before the
        // first touch.
        if (HasTouched)
        {
            // Right of page 0, toward the social page at +tMod. Beyond 1.1 * tMod it pulls back,
            // within 0.1 * tMod of it it settles there, and after a leftward drag it heads back
            // toward page 0.
            if (TouchX > 0)
            {
                tChange     =   TouchX;

                if (tChange > tMod * 1.1f)
                    tChange =   tMod - tChange;

                if (tChange > tMod * 0.9f)
                    tChange =   tMod - tChange;
                else if (TouchXAccel > 0)
                    tChange =   -(tMod - tChange);
            }
            else
            {
                // Distance past the nearest page boundary on the right. For TouchX -1300 and tMod
                // 570 this is 160, so TouchX eases up to -1140 (page 2).
                tChange     =   -TouchX % tMod;

                // After a leftward drag past 10% of a page, the target becomes the next page
                // instead. In the -1300 example tChange becomes -410 and TouchX eases down to
                // -1710 (page 3). This does not apply past the last page.
                if (tChange > tMod * 0.1f && TouchXAccel > 0 && TouchX > lastChapter * -tMod)
                    tChange =   (tMod - tChange) * -1;

                // Within 10% of the next page during a rightward drag it finishes onto that page.
                // For TouchX -1660, 1660 % 570 = 520 > 513, so tChange becomes -50.
                if (tChange > tMod * 0.9f && TouchXAccel < 0)
                    tChange =   (tMod - tChange) * -1;
            }
        }
        
		// With tMod 570 and TouchX -1300, activePage is Round(2.28) = 2. activeChapter divides by
		// the full screen width, so it is a different quantity.
		activePage		=	Mathf.Round(-TouchX     / tMod);
        activeChapter   =   Mathf.Floor(-TouchX / Screen.width);
        
        int tIndex      =   0;
        int zoneCount   =   0;
        // Picks the first zone whose running chapter total exceeds activeChapter. If none does,
        // activeZone stays 0.
        foreach (ZoneData tmpZd in csGameManager.Zones)
        {
            zoneCount += tmpZd.Chapters.Count;
            
            if (zoneCount > activeChapter)
            {
                tIndex = tmpZd.Index;
                break;
            }
        }

        activeZone      =   tIndex;

        if (!Holding && HasTouched)
        {
            TouchX      +=  tChange * Time.deltaTime * 5;

            // Once less than a pixel remains, TouchX snaps exactly onto the nearest page multiple
            // so the easing stops.
            if (Mathf.Abs(tChange) < 1)
                TouchX  =   Mathf.Round(TouchX / tMod) * tMod;
        }

		// Redraw runs only while dragging or while tChange differs from the last frame, so a
		// settled menu is not relaid out every frame.
		if (Holding || tChange != lastDistance)
		{
            Redraw(Screen.width, Screen.height);
        }
        
        lastDistance	=	tChange;
    }

    /// <summary>
    /// Turns pointer edges into taps and drags. A tap is a release under 1 s of hold whose x is
    /// within 15 px of the previous frame's position. A drag is a hold of more than 0.05 s, during
    /// which TouchX follows the pointer by its per-frame movement.
    /// </summary>
    public void DoClick()
    {
        float	xPos    = Input.mousePosition.x;
        // Input.mousePosition counts y up from the bottom, while sprite rectangles count down from
        // the top, so y is flipped before any Contains test.
        float	yPos    = Screen.height - Input.mousePosition.y;

        if (!mouseDownLastFrame && mouseDownThisFrame)
        {
            mouseHold   =   new Vector2(xPos, yPos);
            mouseDown   =   new Vector2(xPos, yPos);

            HasTouched  =   true;
        }

        // Nothing reacts while a level is loading or after a card or purchase coroutine has set
        // isTapped.
        if (!isLoadingLevel && !isTapped)
        {
            if(mouseDownLastFrame && !mouseDownThisFrame)
            {
                mouseUp   =   new Vector2(xPos, yPos);

                if (HoldCounter < 1.0f)
                {
                    // A chapter opens only if it is unlocked, is the centred page, and both the
                    // press and release points fall inside its card. Chapter 6 is tested against
                    // its GH_BG card, because it has no container sprite.
                    if (xPos - 15 <= mouseHold.x && xPos + 15 >= mouseHold.x)
                    {
                        foreach (ZoneData tmpZd in csGameManager.Zones)
                        {
                            foreach (ChapterData tmpCd in tmpZd.Chapters)
                            {
                                if (!ChapterLocks[tmpCd.Index] && tmpCd.Index == activePage)
                                {
                                    if (tmpCd.Index == 6)
                                    {
                                        if (GH_BG.ScreenPosition.Contains(mouseDown)
                                        &&  GH_BG.ScreenPosition.Contains(mouseUp))
                                        {
                                            // Chapter 6 also needs all three parts collected,
                                            // unless every level is playable.
                                            if (csGameManager.AllLevelsArePlayable || 
                                                    (csGameManager.GHP1 && csGameManager.GHP2 && csGameManager.GHP3))
                                            {
                                                cIndex = tmpCd.Index;
                                                zIndex = tmpZd.Index;
                                                StartCoroutine("GotoLevelSelect");
                                            }
                                        }
                                    }
                                    else if (ChapterCtnrSprites[tmpCd.Index].ScreenPosition.Contains(mouseDown)
                                    &&  ChapterCtnrSprites[tmpCd.Index].ScreenPosition.Contains(mouseUp))
                                    {
                                        cIndex = tmpCd.Index;
                                        zIndex = tmpZd.Index;
                                        StartCoroutine("GotoLevelSelect");
                                    }
                                }
                            }
                        }

                        
                    }

                    // The like and back buttons use the same press-and-release-inside test as the
                    // chapter cards, whatever page is centred.
                    if (FacebookLikeButton.ScreenPosition .Contains(mouseDown)
                    &&  FacebookLikeButton.ScreenPosition .Contains(mouseUp))
                    {
                        StartCoroutine("FacebookLikeButtonHit");
                    }

                    if (ButtonBack.ScreenPosition   .Contains(mouseDown)
                    &&  ButtonBack.ScreenPosition   .Contains(mouseUp))
                    {
                        StartCoroutine("BackHit");
                    }
                }
            }

            // While held, scrolling starts only after 0.05 s, so a quick tap does not nudge the
            // pages. The clamps allow 0.48 of a page of overscroll at each end: up to 1.48 * tMod
            // and down to -(lastChapter + 0.48) * tMod.
            if(mouseDownLastFrame && mouseDownThisFrame)
            {
                if (HoldCounter > 0.05)
                {

                    float	            tMod            =   Screen.width * dMod;
                    float               moveScale       =   mouseHold.x - xPos;

                    TouchX              -=  moveScale;
                    
                    if (TouchX > tMod * 1.48f)
                    {
                        TouchX = tMod * 1.48f;
                    }

                    if (TouchX < (lastChapter + 1 - 0.52f) * tMod * -1)
                    {
                        TouchX = (lastChapter + 1 - 0.52f) * tMod * -1;
                    }

                    if (moveScale > 0)
                    {
                        TouchXAccel = 1;
                    }
                    else if (moveScale < 0)
                    {
                        TouchXAccel = -1;
                    }
                    Holding     =   true;
                }

                // Hold time only accumulates while the button stays down. Any other frame resets
                // it and clears Holding, which lets the snap logic take over.
                HoldCounter     += Time.deltaTime;
            }
            else
            {
                HoldCounter     = 0;
                Holding         =   false;
            }
        }

        // Saved every frame, so the tap test and drag delta both compare with the previous frame's
        // position.
        mouseHold       =   new Vector2(xPos, yPos);
    }

    /// <summary>
    /// Animates the picked card, dims the screen, waits 0.4 s, stores a purchase flag and current
    /// chapter for chapter 2 or 3, and rebuilds this menu. The animation uses cIndex, while the
    /// chapter unlocked comes from theChapter.
    /// </summary>
    IEnumerator PurchaseChapter(int theChapter)
    {
        isTapped = true;
        
        if (cIndex != 5)
        {
            SelrolinGUIInterpolation.InterpolateGUI( ChapterCtnrSprites[cIndex],   SelrolinGUIInterpolation.ModTypes.SCALE,
                                                SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
                                                new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);
            
            SelrolinGUIInterpolation.InterpolateGUI( ChapterLogoSprites[cIndex],   SelrolinGUIInterpolation.ModTypes.SCALE,
                                                SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
                                                new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);
            
            SelrolinGUIInterpolation.InterpolateGUI( ChapterNameSprites[cIndex],   SelrolinGUIInterpolation.ModTypes.SCALE,
                                                SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
                                                new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);

            SelrolinGUIInterpolation.InterpolateGUI( ChapterStarSprites[cIndex],   SelrolinGUIInterpolation.ModTypes.SCALE,
                                                SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
                                                new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);
        }

        csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);

        LoadingBG.Alpha     =   0.85f;
        yield return new WaitForSeconds(0.4f);
        
        // Only chapters 2 and 3 are handled; any other value is logged and nothing is stored.
        switch (theChapter)
        {
            case 2:
                PreviewLabs.PlayerPrefs.SetInt("CHP2", 1);
                csGameManager.CurrentChapter = 2;
                break;
            case 3:
                PreviewLabs.PlayerPrefs.SetInt("CHP3", 1);
                csGameManager.CurrentChapter = 3;
                break;
            default:
                Debug.Log("Purchasing Unknown Chapter [" + theChapter + "]");
                break;
        }

        // Showing "NONE" and then this menu again rebuilds it through Setup, so the new lock state
        // is applied.
        csGameManager.DisplayMenu("NONE");
        csGameManager.DisplayMenu("ChapterSelect");
    }

    /// <summary>
    /// Plays the button thump and click, then waits 0.4 s before acting. The first time, it grants
    /// 50 crystals, saves that they were given and rebuilds the menu so Redraw shows the other
    /// text. Both paths then open an external page.
    /// </summary>
    IEnumerator FacebookLikeButtonHit()
    {
        SelrolinGUIInterpolation.InterpolateGUI( FacebookLikeButton,   SelrolinGUIInterpolation.ModTypes.SCALE,
                                            SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
                                            new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);
                    csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);

        yield return new WaitForSeconds(0.4f);

        if (csGameManager.HasObtainedFreeCrystalsFromFacebook)
        {
            Application.OpenURL("http://www.game-studio.example/facebook.php");
        }
        else
        {
            csGameManager.PlayerCrystalsEarned += 50;

            csGameManager.HasObtainedFreeCrystalsFromFacebook = true;
            // Saved to prefs so the reward is not granted again in later sessions.
            PreviewLabs.PlayerPrefs.SetInt("FFBC", 1);

            csGameManager.TrackEvent("userLikedUsOnFacebook");

            csGameManager.DisplayMenu("NONE");
            csGameManager.DisplayMenu("ChapterSelect");

            Application.OpenURL("http://www.game-studio.example/like.html");
        }
    }

    /// <summary>
    /// Lets the thump and click play for 0.4 s before the start menu replaces this one.
    /// </summary>
    IEnumerator BackHit()
    {
        SelrolinGUIInterpolation.InterpolateGUI( ButtonBack,   SelrolinGUIInterpolation.ModTypes.SCALE,
                                            SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
                                            new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);
                    csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);

        yield return new WaitForSeconds(0.4f);
        
        csGameManager.DisplayMenu("StartMenu");
    }

    /// <summary>
    /// Opens the chapter in cIndex after a 0.4 s animation delay. Chapters 0 and 6 start level 1
    /// directly through the isLoadingLevel path with the loading overlay shown. Other chapters go
    /// to the level select menu.
    /// </summary>
    IEnumerator GotoLevelSelect()
	{
        isTapped = true;

        // Chapter 6 is skipped because it has no container, logo or star entries; indexing them
        // would throw.
        if (cIndex != 6)
        {
            SelrolinGUIInterpolation.InterpolateGUI( ChapterCtnrSprites[cIndex],   SelrolinGUIInterpolation.ModTypes.SCALE,
                                                SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
                                                new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);
            
            SelrolinGUIInterpolation.InterpolateGUI( ChapterLogoSprites[cIndex],   SelrolinGUIInterpolation.ModTypes.SCALE,
                                                SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
                                                new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);
            
            SelrolinGUIInterpolation.InterpolateGUI( ChapterNameSprites[cIndex],   SelrolinGUIInterpolation.ModTypes.SCALE,
                                                SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
                                                new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);

            SelrolinGUIInterpolation.InterpolateGUI( ChapterStarSprites[cIndex],   SelrolinGUIInterpolation.ModTypes.SCALE,
                                                SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
                                                new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);
        }




        csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);

        yield return new WaitForSeconds(0.4f);
        

        if (cIndex == 0)
        {
            csGameManager.CurrentZone       =   0;
            csGameManager.CurrentChapter    =   0;
            csGameManager.CurrentLevel      =   1;
            // Chapter 0 also resets the prologue level to 1.
            csGameManager.CurrentPrologueLevel = 1;

            LoadingBG.Alpha     =   0.85f;

            Loading.Alpha       =   1.0f;

            isLoadingLevel      =   true;
            LevelToLoad         =   1;
        }
        else if (cIndex == 6)
        {
            csGameManager.CurrentZone       =   0;
            csGameManager.CurrentChapter    =   6;
            csGameManager.CurrentLevel      =   1;

            LoadingBG.Alpha     =   0.85f;

            Loading.Alpha       =   1.0f;

            isLoadingLevel      =   true;
            LevelToLoad         =   1;
        }
        else
        {
            // Level select is reset before it opens, so it starts from its first position.
            LevelSelect.ResetPositions();

            csGameManager.CurrentZone       =   0;
            csGameManager.CurrentChapter    =   cIndex;
            
            csGameManager.DisplayMenu("LevelSelect");
        }
	}


    /// <summary>
    /// Both alert callbacks hide the dialogue backdrop and clear ShowingErrorPanel, unless the
    /// dialogue was opened as not skippable.
    /// </summary>
    void AlertButtonClicked(string text)
    {
        if (!CannotSkipDialogue)
        {
            ShowingErrorPanel = false;

            if (LoadingBG != null)
                LoadingBG.Alpha = 0;
        }
    }

    void AlertButtonCanceled()
    {
        if (!CannotSkipDialogue)
        {
            ShowingErrorPanel = false;

            if (LoadingBG != null)
                LoadingBG.Alpha = 0;
        }
    }

    /// <summary>
    /// Opens a skippable dialogue backdrop.
    /// </summary>
    public static void ShowPurchaseDialogue(string title, string msg)
    {
        ShowPurchaseDialogue(title, msg, false);
    }

    /// <summary>
    /// Marks a dialogue as showing and puts a new 85% black full-screen sprite on the menu's layer.
    /// Any earlier LoadingBG is first taken off that layer, so repeated calls do not stack
    /// overlays. It needs Setup to have run so that mLoadingLayer and mTitleAtlas are set.
    /// </summary>
    public static void ShowPurchaseDialogue(string title, string msg, bool notSkippable)
    {
        ShowingErrorPanel = true;
        CannotSkipDialogue = notSkippable;

        if (LoadingBG != null)
            SpriteCollection.Remove(mLoadingLayer, LoadingBG);
        
        LoadingBG   =   null;
        
        if (LoadingBG == null)
        {
            LoadingBG                   =   new Sprite(mTitleAtlas);
            SpriteCollection.PushBack(mLoadingLayer, LoadingBG);
        }


        LoadingBG.TexturePosition   =   GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace;
        // The screen size is read directly here, because this runs outside Redraw.
        LoadingBG.ScreenPosition    =   new Rect(0, 0, Screen.width, Screen.height);
        LoadingBG.Alpha             =   0.85f;
    }
}
