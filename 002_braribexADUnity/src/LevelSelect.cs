/*
 * Builds and runs a paged level-selection screen for the current zone and chapter. The static
 * Setup creates one sprite layer holding every element: a button and its star or crystal sprites
 * for each level, a page dot for each page, and the arrows, titles, counters and loading overlay.
 * Redraw then places them all, moving every level element sideways by TouchX. The MonoBehaviour
 * instance calls DoUpdate once per frame. It turns mouse presses, releases and drags into taps,
 * menu changes and horizontal scrolling, and eases TouchX onto a whole page. Setup must run before
 * the instance's first update, because the update and its coroutines read only the static sprites
 * and dictionaries that Setup fills.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class LevelSelect : MonoBehaviour
{
	public static Sprite ButtonStore;
	public static Sprite ButtonBack
	=	null;

	public static TextLabel redStoneText;
	public static Sprite ImgActivePage;
	public static Sprite Background;
	public static Sprite Name;
	public static Sprite ChallengeCountImg;
	public static Sprite TitleWelk;
	public static Sprite TitleTower;
	public static Sprite Loading;
	public static Sprite LoadingBG;
	public static Sprite ArrowLeft;
	public static Sprite ArrowRight;
	public static TextLabel ChallengeCountText;
	public static TextLabel DescriptionText;
	
	/// <summary>
	/// Press position, release position and previous-frame position, in screen coordinates with y
	/// measured from the top (see DoClick).
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected Vector2 mouseHold;
	/// <summary>
	/// The previous and current frame's Mouse0 state. DoClick compares them to detect press and
	/// release edges.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// Set by GotoLevel once its tap animation ends. While it is true, CoroutineUpdate stops
	/// handling input and requests LevelToLoad on every frame.
	/// </summary>
	public static bool isLoadingLevel;
	public static int LevelToLoad;
	
	/// <summary>
	/// activePage is the page index in the range 0..lastPage, held as a float so it can enter the
	/// layout arithmetic directly.
	/// </summary>
	public static float activePage = 0;
	public static float lastPage;
	
	public static ZoneData Zone;
	public static ChapterData Chapter;
	
	/// <summary>
	/// TouchX is the horizontal scroll offset in screen pixels. Page p rests at TouchX = -p *
	/// Screen.width. TouchXAccel holds the sign of the last drag and is used to decide which page
	/// to snap to.
	/// </summary>
	public static float TouchX;
	public static float TouchXAccel;
	public static float lastDistance;
	
	/// <summary>
	/// Holding is true while a drag moves TouchX. HoldCounter is the number of seconds the button
	/// has been held down, and gates both dragging and taps.
	/// </summary>
	public static bool Holding = false;
	public static float HoldCounter = 0f;
	public static float TimeStarted;
	
	/// <summary>
	/// These dictionaries are keyed by the adjusted level index from
	/// csGameManager.GetAdjustedIndex. The one exception is InactivePageSprites, which is keyed by
	/// page number. A level has an entry in either the unlocked or the locked dictionary, never
	/// both.
	/// </summary>
	public static Dictionary<int,Sprite> LevelUnlockedSprites;
	public static Dictionary<int,Sprite> LevelLockedSprites;
	public static Dictionary<int,Sprite> LevelStar1Sprites;
	public static Dictionary<int,Sprite> LevelStar2Sprites;
	public static Dictionary<int,Sprite> LevelStar3Sprites;
	public static Dictionary<int,Sprite> LevelPageSprites;
	public static Dictionary<int,TextLabel> LevelTextSprites;
	public static Dictionary<int,Sprite> InactivePageSprites;
	
	/// <summary>
	/// lIndex is the raw LevelData.Index of the tapped level, and aIndex is its adjusted index.
	/// GotoLevel reads both.
	/// </summary>
	protected int lIndex;
	protected int aIndex;
	
	/// <summary>
	/// Once a level tap starts GotoLevel, this flag blocks any further level taps.
	/// </summary>
	protected bool isTapped = false;
	
	/// <summary>
	/// Shifting is true while LeftHit or RightHit is animating. During that time the snap easing in
	/// DoUpdate and the drag handling in DoClick are both paused.
	/// </summary>
	protected bool Shifting = false;
	
	/// <summary>
	/// Creates every sprite on a new layer and resets the static state that survives from an
	/// earlier visit. It then opens on the page that holds the adjusted current level, draws once
	/// and returns the layer index.
	/// </summary>
	public static int Setup()
	{
		int layerIndex = SpriteCollection.AddLayer();
		
		Material MatBG = Resources.Load("GUI/Materials/Backgrounds/mStoreBG") as Material;
		Material ChapterMaterial = Resources.Load("GUI/Materials/Generic/mChapterAtlas") as Material;
		Material TitleMaterial = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mTitleAtlas_" + csGameManager.CurrentLanguage) as Material;
        Material msgMaterial = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mLiteAtlas_" + csGameManager.CurrentLanguage) as Material;

        LevelPageSprites = new Dictionary<int, Sprite>();
		LevelUnlockedSprites = new Dictionary<int, Sprite>();
		LevelLockedSprites = new Dictionary<int, Sprite>();
		LevelStar1Sprites = new Dictionary<int, Sprite>();
		LevelStar2Sprites = new Dictionary<int, Sprite>();
		LevelStar3Sprites = new Dictionary<int, Sprite>();
		LevelTextSprites = new Dictionary<int, TextLabel>();
		InactivePageSprites = new Dictionary<int, Sprite>();
		
		Zone = csGameManager.Zones[csGameManager.CurrentZone];
		Chapter = Zone.Chapters[csGameManager.CurrentChapter];
		// The screen holds twelve levels per page. For example, 30 levels give ceil(2.5) - 1 = 2,
		// so pages 0 to 2. A chapter of 12 or fewer levels gives 0, which skips the page dots and
		// arrows later.
		lastPage = Mathf.Ceil(Chapter.Levels.Count / 12.0f) - 1.0f;
		
		Background = new Sprite(MatBG);
		SpriteCollection.PushBack(layerIndex, Background);
		Background.TexturePosition = new Rect(0.0f, 0.0f, 1024.0f, 1024.0f); //where are we cutting on the atlas file?

		ArrowRight = new Sprite(ChapterMaterial);
		SpriteCollection.PushBack(layerIndex, ArrowRight);
		ArrowRight.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ArrowRight;

		ArrowLeft = new Sprite(ChapterMaterial);
		SpriteCollection.PushBack(layerIndex, ArrowLeft);
		ArrowLeft.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ArrowLeft;
		
		// Chapter index 4 takes its name graphic from the lite atlas material. Every other chapter
		// uses the title atlas. Both cut the same guiTextRect.
		if (Chapter.Index == 4) {
			Name = new Sprite(msgMaterial);
		} else {
			Name = new Sprite(TitleMaterial);
		}
		SpriteCollection.PushBack(layerIndex, Name);
		Name.TexturePosition = Chapter.guiTextRect;
		
		int starsEarned = 0;
		foreach (LevelData level in Chapter.Levels) {
			// aIdx is the slot on the grid and the number shown on the button. level.Index is what
			// is later passed to the loader, as index + 1.
			int aIdx = csGameManager.GetAdjustedIndex(level.Index+1);
			
			bool unlocked = false;
			if (csGameManager.AllLevelsArePlayable) {
				unlocked = true;
			}
			// Regular levels, those below 132, unlock in three cases: all levels are playable, the
			// level is in the first adjusted slot, or the LevelData entry keyed "L" + level.Index
			// has A > 0. The star display below reads the entry keyed level.Index + 1 instead.
			if (level.Index < 132) {
				if (aIdx == 0) {
					unlocked = true;
				}
				if (csGameManager.LevelData.ContainsKey("L"+level.Index) == true && csGameManager.LevelData["L"+level.Index]["A"]>0 ) {
					unlocked = true;
				}
			} else {
				// Levels from 132 up unlock by achievement count. Level 132 needs 25, level 133
				// needs 50, and so on in steps of 25.
				int achievementCount = csGameManager.GetAchievementCount();
				if (achievementCount >= (level.Index-131) * 25) {
					unlocked = true;
				}
			}
			
			if (unlocked == true) {
				int levelNumber = level.Index + 1;
				Sprite newSprite;
				
				if (level.Index < 132) {
					newSprite = new Sprite(ChapterMaterial);
					SpriteCollection.PushBack(layerIndex, newSprite);
					newSprite.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_LevelSquareButton;
					LevelUnlockedSprites.Add(aIdx, newSprite);

					Sprite newstar1 = new Sprite(ChapterMaterial);
					SpriteCollection.PushBack(layerIndex, newstar1);
					// The three stars turn blue for A >= 1, 2 and 3, so A = 2 gives two blue stars
					// and one dark one. Each blue star adds to starsEarned, which feeds the
					// counter text.
					if (csGameManager.LevelData["L"+levelNumber]["A"] >= 1) {
						newstar1.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue;

						starsEarned++;
					} else {
						newstar1.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark;
					}
					LevelStar1Sprites.Add(aIdx, newstar1);

					Sprite newstar2 = new Sprite(ChapterMaterial);
					SpriteCollection.PushBack(layerIndex, newstar2);
					if (csGameManager.LevelData["L"+levelNumber]["A"] >= 2) {
						newstar2.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue;
						starsEarned++;
					} else {
						newstar2.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark;
					}
					LevelStar2Sprites.Add(aIdx, newstar2);

					Sprite newstar3 = new Sprite(ChapterMaterial);
					SpriteCollection.PushBack(layerIndex, newstar3);
					if (csGameManager.LevelData["L"+levelNumber]["A"] >= 3) {
						newstar3.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue;
						starsEarned++;
					} else {
						newstar3.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark;
					}
					LevelStar3Sprites.Add(aIdx, newstar3);
				} else {
					newSprite = new Sprite(ChapterMaterial);
					SpriteCollection.PushBack(layerIndex, newSprite);
					newSprite.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_BonusLevelIcons;
					LevelUnlockedSprites.Add(aIdx, newSprite);
					
					// Bonus levels get a single enlarged crystal, stored in LevelStar1Sprites, and
					// only once A > 0. They have no star2 or star3 entries.
					if (csGameManager.LevelData["L"+levelNumber]["A"] > 0) {
						Sprite newstar1 = new Sprite(ChapterMaterial);
						SpriteCollection.PushBack(layerIndex, newstar1);
						newstar1.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_MediumRedCrystal;
						newstar1.Scale = 1.25f;
						LevelStar1Sprites.Add(aIdx,newstar1);
					}
				}
				
				TextLabel textSprite = new TextLabel(layerIndex, TitleMaterial, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
				textSprite.SetText(string.Empty + (aIdx+1));
				LevelTextSprites.Add(aIdx,textSprite);
			} else {
				// Locked levels get only the locked button. They have no stars and no number
				// label, and DoClick never hit-tests them.
				Sprite newSprite = new Sprite(ChapterMaterial);
				SpriteCollection.PushBack(layerIndex, newSprite);
				newSprite.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_LevelLockedSquareButton;
				LevelLockedSprites.Add(aIdx, newSprite);
			}
		}
		
		ChallengeCountImg = new Sprite(ChapterMaterial);
		SpriteCollection.PushBack(layerIndex, ChallengeCountImg);
		ChallengeCountImg.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar;

		DescriptionText = new TextLabel(layerIndex, TitleMaterial, GUIAtlas.TitleAtlas_NUMBERS_Grey);


		if (Chapter.Index == 5) {
			// This is the number of achievements left before the next multiple of 25. For example,
			// 60 achievements gives 60 % 25 = 10, so 15 remain.
			int daysTillNextBonus = (25 - (csGameManager.GetAchievementCount() %25));

			if (daysTillNextBonus == 0) {
				daysTillNextBonus = 25;
			}

			DescriptionText.SetText(daysTillNextBonus+"S N");


			ChallengeCountText = new TextLabel(layerIndex, TitleMaterial, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
			ChallengeCountText.Kerning = -2.0f;
			ChallengeCountText.SetText(csGameManager.GetAchievementCount() + "/" + 396);
		} else {
			ChallengeCountText = new TextLabel(layerIndex, TitleMaterial, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
			ChallengeCountText.Kerning = -2.0f;
			// Outside chapter 5, the counter shows stars earned out of three per level.
			ChallengeCountText.SetText(starsEarned + "/" + Chapter.Levels.Count*3);
		}

		redStoneText = new TextLabel(layerIndex, TitleMaterial, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
		redStoneText.Kerning = -2.0f;
		redStoneText.SetText("Stone1234");
		
		// Page dots are created for pages 0..lastPage only when there is more than one page.
		// Redraw relies on these keys existing under the same condition.
		if (lastPage > 0) {
			for (int i = 0; i <= lastPage; i++) {
				Sprite newSprite = new Sprite(TitleMaterial);
				SpriteCollection.PushBack(layerIndex, newSprite);
				newSprite.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack;

				InactivePageSprites.Add(i, newSprite);
			}
			
			ImgActivePage = new Sprite(TitleMaterial);
			SpriteCollection.PushBack(layerIndex, ImgActivePage);
			ImgActivePage.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_PageDotLight;
		}		

		ButtonBack = new Sprite(TitleMaterial);
		SpriteCollection.PushBack(layerIndex, ButtonBack);
		ButtonBack.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BackButton;
		
		// The store button reuses the back-button graphic. Redraw places it at the top right.
		ButtonStore = new Sprite(TitleMaterial);
		SpriteCollection.PushBack(layerIndex, ButtonStore);
		ButtonStore.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BackButton;
		
		// Title of game
		TitleWelk = new Sprite(TitleMaterial);
		SpriteCollection.PushBack(layerIndex, TitleWelk);
		TitleWelk.TexturePosition =GUIAtlas.TitleAtlas_TEXT_WelkTitle;
		
		TitleTower = new Sprite(TitleMaterial);
		SpriteCollection.PushBack(layerIndex, TitleTower);
		TitleTower.TexturePosition = GUIAtlas.TitleAtlas_TEXT_TowerTitle;
		
		LoadingBG = new Sprite(TitleMaterial);
		SpriteCollection.PushBack(layerIndex, LoadingBG);
		LoadingBG.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace;
		// The loading overlay starts fully transparent. GotoLevel makes it visible just before the
		// level load is requested.
		LoadingBG.Alpha = 0.0f;
		
		Loading = new Sprite(TitleMaterial);
		SpriteCollection.PushBack(layerIndex, Loading);
		Loading.TexturePosition = GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading;
		Loading.Alpha = 0f;
		
		lastDistance = 0;
		
		HoldCounter = 0f;
		
		isLoadingLevel = false;
		LevelToLoad = 1;
		
		// Opens on the page that holds the adjusted current level. For example, index 14 gives
		// floor(14/12) = page 1 and TouchX = -Screen.width. The clamp catches a negative index.
		int activeLevelToGet = csGameManager.GetAdjustedIndex();
		
		activePage = Mathf.Floor(activeLevelToGet / 12f);
		if (activePage < 0) {
			activePage = 0;
		}
		TouchX = activePage * -Screen.width;

		TimeStarted = Time.time;
		
		TouchXAccel = 0.0f;
		Holding = false;
		
		Redraw(Screen.width, Screen.height);
		
		return layerIndex;
	}
	
	public static void ResetPositions()
	{
		csGameManager.CurrentLevel = 0;
	}
	/// <summary>
	/// Recomputes every screen rectangle from the screen size and GUIAtlas.AspectMod. Layout
	/// constants are in unscaled units and are multiplied by AspectMod. Only level elements add
	/// TouchX, so only they scroll.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float w = screenWidth;
		float h = screenHeight;
		
		float w2 = w * 0.5f;
		float h2 = h * 0.5f;
		
		float xmod = GUIAtlas.AspectMod.x;
		float ymod = GUIAtlas.AspectMod.y;
		
		// The level grid is 4 columns by 3 rows. X * Y = 12 must match the per-page count used for
		// lastPage and activePage.
		float X = 4.0f;
		float Y = 3.0f;
		
		Background.ScreenPosition = new Rect(0.0f, 0.0f, screenWidth, screenHeight);
		LoadingBG.ScreenPosition = new Rect(0.0f, 0.0f, screenWidth, screenHeight);
		
		Loading.ScreenPosition = new Rect(w2 - Loading.TexturePosition.width * GUIAtlas.AspectMod.x * 0.5f, h2 - Loading.TexturePosition.height * GUIAtlas.AspectMod.y * 0.5f, Loading.TexturePosition.width * GUIAtlas.AspectMod.x, Loading.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		Name.ScreenPosition = new Rect(w2 - Name.TexturePosition.width * GUIAtlas.AspectMod.x * 0.5f, h2 - 165.0f * GUIAtlas.AspectY - Name.TexturePosition.height * GUIAtlas.AspectMod.y * 0.5f, Name.TexturePosition.width * GUIAtlas.AspectMod.x, Name.TexturePosition.height * GUIAtlas.AspectMod.y);

		ChallengeCountImg.ScreenPosition = new Rect(w - 30.0f * GUIAtlas.AspectMod.x - ChallengeCountImg.TexturePosition.width * GUIAtlas.AspectMod.x * 0.5f, h - 30.0f * GUIAtlas.AspectMod.y - ChallengeCountImg.TexturePosition.height * GUIAtlas.AspectMod.y * 0.5f, ChallengeCountImg.TexturePosition.width * GUIAtlas.AspectMod.x, ChallengeCountImg.TexturePosition.height * GUIAtlas.AspectMod.y);

		ChallengeCountText.SetPosition(new Rect(ChallengeCountImg.ScreenPosition.x - (ChallengeCountText.TotalWidth + 10.0f) * GUIAtlas.AspectMod.x, h - 26.0f * GUIAtlas.AspectMod.y - ChallengeCountText.TotalHeight * GUIAtlas.AspectMod.y * 0.5f, 0, 0));

		redStoneText.SetPosition(new Rect(0.0f, h - 30.0f * GUIAtlas.AspectMod.y - ChallengeCountImg.TexturePosition.height * GUIAtlas.AspectMod.y * 0.5f, 0, 0));

		if (Chapter.Index == 5) {
			DescriptionText.SetPosition(new Rect(w2 - (DescriptionText.TotalWidth - 10.0f) * 0.5f * GUIAtlas.AspectMod.x, h - 65.0f * GUIAtlas.AspectY - DescriptionText.TotalHeight * GUIAtlas.AspectMod.y * 0.5f, 0, 0));
		}
		
		ButtonBack.ScreenPosition = new Rect((65.0f - ButtonBack.TexturePosition.width * 0.5f) * xmod, 0.5f, ButtonBack.TexturePosition.width * xmod, ButtonBack.TexturePosition.height * ymod);
		
		ButtonStore.ScreenPosition = new Rect(w - ButtonBack.TexturePosition.width * xmod, 0.5f, ButtonBack.TexturePosition.width * xmod, ButtonBack.TexturePosition.height * ymod);
		
		// Title of Game Redraws
		TitleWelk.ScreenPosition = new Rect(w2 - (TitleWelk.TexturePosition.width + 20.0f) * xmod, 15.0f * ymod, TitleWelk.TexturePosition.width * xmod, TitleWelk.TexturePosition.height * ymod);
		
		TitleTower.ScreenPosition = new Rect(w2 + 20.0f * xmod, 15.0f * ymod
        , TitleTower.TexturePosition.width * xmod, TitleTower.TexturePosition.height * ymod);
		
		foreach (LevelData level in Chapter.Levels) {
			Vector2 loc = new Vector2();
			
			int aIdx = csGameManager.GetAdjustedIndex(level.Index + 1);
			
			float index = aIdx;
			
			// The page is floor(index / 12), and each page is one screen width over. The column,
			// index % 4, steps 141 units around the centre. For index 13, the page is 1 and the
			// column is 1, so x is one page width plus centre + 141 - 53 - 211.5.
			loc.x 	= (w / GUIAtlas.AspectMod.x) * Mathf.Floor(index / (X * Y)) + (w / GUIAtlas.AspectMod.x * 0.5f) + index % X * 141.0f - 53.0f - (X - 1.0f) * 0.5f * 141.0f;
			// The row is floor((index % 12) / 4), and rows step 112 units around a point 50 units
			// below mid-screen. For index 13 the row is 0, giving an offset of (0 - 1.5) * 112 =
			// -168.
			loc.y 	= (h / GUIAtlas.AspectMod.y * 0.5f) + 50.0f + (Mathf.Floor(index % (X * Y) / X) - Y * 0.5f) * 112.0f;

			if (LevelUnlockedSprites.ContainsKey(aIdx)) {
				LevelUnlockedSprites[aIdx].ScreenPosition = new Rect(TouchX + loc.x * GUIAtlas.AspectMod.x, loc.y * GUIAtlas.AspectMod.y, 106.0f * GUIAtlas.AspectMod.x, 105.0f * GUIAtlas.AspectMod.y);
			}
			
			if (LevelLockedSprites.ContainsKey(aIdx)) {
				LevelLockedSprites[aIdx].ScreenPosition = new Rect(TouchX + loc.x * GUIAtlas.AspectMod.x, loc.y * GUIAtlas.AspectMod.y, 106.0f * GUIAtlas.AspectMod.x, 105.0f * GUIAtlas.AspectMod.y);
			}
			
			if (level.Index < 132) {
				
				if (LevelStar1Sprites.ContainsKey(aIdx)) {
					LevelStar1Sprites[aIdx].ScreenPosition = new Rect(TouchX + (loc.x + 29.0f - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width * 0.5f) * GUIAtlas.AspectMod.x, (loc.y + 61.0f) * GUIAtlas.AspectMod.y, 21.0f * GUIAtlas.AspectMod.x, 20.0f * GUIAtlas.AspectMod.y);
				}
				
				if (LevelStar2Sprites.ContainsKey(aIdx)) {
					LevelStar2Sprites[aIdx].ScreenPosition = new Rect(TouchX + (loc.x + 51.0f - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width * 0.5f ) * GUIAtlas.AspectMod.x, (loc.y + 61.0f) * GUIAtlas.AspectMod.y, 21.0f * GUIAtlas.AspectMod.x, 20.0f * GUIAtlas.AspectMod.y);
				}
				
				if (LevelStar3Sprites.ContainsKey(aIdx)) {
					LevelStar3Sprites[aIdx].ScreenPosition = new Rect(TouchX + (loc.x + 73.0f - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width * 0.5f ) * GUIAtlas.AspectMod.x, (loc.y + 61.0f) * GUIAtlas.AspectMod.y, 21.0f * GUIAtlas.AspectMod.x, 20.0f * GUIAtlas.AspectMod.y);
				}
				if (LevelTextSprites.ContainsKey(aIdx)) {
					LevelTextSprites[aIdx].SetPosition(new Rect(TouchX + (loc.x + 48.0f - LevelTextSprites[aIdx].TotalWidth * 0.5f + 4.0f) * GUIAtlas.AspectMod.x, (loc.y + 10.0f) * GUIAtlas.AspectMod.y, 0, 0));
				}
				
			} else {
				// On bonus levels the single crystal, held in the star1 slot, is centred lower on
				// the button and keeps its atlas size. The number label also sits lower than on
				// regular levels.
				if (LevelStar1Sprites.ContainsKey(aIdx)) {
					LevelStar1Sprites[aIdx].ScreenPosition = new Rect(TouchX + (loc.x + 55.0f - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width * 0.5f) * GUIAtlas.AspectMod.x, (loc.y + 97.0f - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.height * 0.5f) * GUIAtlas.AspectMod.y, GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width * GUIAtlas.AspectMod.x, GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.height * GUIAtlas.AspectMod.y);
				}
				
				if (LevelTextSprites.ContainsKey(aIdx)) {
					LevelTextSprites[aIdx].SetPosition(new Rect(TouchX + (loc.x + 48.0f - LevelTextSprites[aIdx].TotalWidth * 0.5f + 4.0f) * GUIAtlas.AspectMod.x, (loc.y + 33.0f) * GUIAtlas.AspectMod.y, 0, 0));
				}
			}
		}
		
		if (lastPage > 0) {
			// Chapter 5 has no page dots. Dot i sits (i - lastPage / 2) * 40 units left of centre,
			// so with lastPage = 2, dot 0 is 40 units right of centre and dot 2 is 40 units left.
			// The light dot uses activePage in the same formula.
			if (csGameManager.Zones[csGameManager.CurrentZone].Chapters[csGameManager.CurrentChapter].Index != 5) {
				for (int i = 0; i <= lastPage; i++) {
					InactivePageSprites[i].ScreenPosition = new Rect(w2 - (i - lastPage * 0.5f) * 40.0f * xmod - 12.0f * xmod, h2 + 220.0f * GUIAtlas.AspectY, 24.0f * xmod, 24.0f * ymod);
				}
				ImgActivePage.ScreenPosition = new Rect(w2 - (activePage - lastPage * 0.5f) * 40.0f * xmod - 12.0f * xmod, h2 + 220.0f * GUIAtlas.AspectY, 24.0f * xmod, 26.0f * ymod);
			}
			
			if (activePage > 0) {
				ArrowLeft.ScreenPosition = new Rect(40.0f * xmod, h2 + 25.0f * GUIAtlas.AspectY, ArrowLeft.TexturePosition.width * xmod, ArrowLeft.TexturePosition.height * ymod);
			} else {
				// A zero-size rect hides the arrow and also makes Rect.Contains false, so the
				// hidden arrow cannot be clicked.
				ArrowLeft.ScreenPosition = new Rect(0, 0, 0, 0);
			}
			
			if (activePage < lastPage) {
				ArrowRight.ScreenPosition = new Rect(w - 80.0f * xmod, h2 + 25.0f * GUIAtlas.AspectY, ArrowRight.TexturePosition.width * xmod, ArrowRight.TexturePosition.height * ymod);
			} else {
				ArrowRight.ScreenPosition = new Rect(0, 0, 0, 0);
			}
		}
	}
	
	/// <summary>
	/// Reports the seconds spent on this screen since Setup recorded TimeStarted.
	/// </summary>
	public static void Close()
	{
		csGameManager.TrackEvent("Time Logged In Level Select", Time.time - TimeStarted, true);
	}
	
	private void Awake()
	{
		StartCoroutine(CoroutineUpdate());
	}
	
	private void Start()
	{
		StartCoroutine(ArrowBounceLoop());
	}
	
	/// <summary>
	/// Runs once per frame after rendering. When isLoadingLevel is set, the coroutine stops calling
	/// DoUpdate and instead requests the load of LevelToLoad on every following frame.
	/// </summary>
	private IEnumerator CoroutineUpdate()
	{
		while (true) {
			yield return new WaitForEndOfFrame();
			if (isLoadingLevel == true) {
				csGameManager.LoadLevel(LevelToLoad);
			} else {
				DoUpdate();
			}
		}
	}
	
	/// <summary>
	/// Handles Escape and Menu, lets DoClick handle input and drags, then eases TouchX toward a
	/// page boundary and redraws when anything has moved.
	/// </summary>
	private void DoUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			csGameManager.DisplayMenu("ChapterSelect");
			return;
		}
		
		if (Input.GetKeyDown(KeyCode.Menu)) {
			return;
		}
		
		float w = Screen.width;
		
		// dt is always 0 here, so control always takes the else branch.
		float dt = 0;
		
		if (Mathf.Abs(dt) > 0.0f) {
			TouchX -= dt;
			if (TouchX > w * 0.48f) {
				TouchX = w * 0.48f;
			}
			if (TouchX < (lastPage + 1 - 0.52f) * w * -1) {
				TouchX = (lastPage + 1 - 0.52f) * w * -1; 
			}
			
			if (dt > 0.0f) {
				TouchXAccel = 1.0f;
			} else if (dt < 0.0f) {
				TouchXAccel = -1.0f;
			}
			
			Holding = true;
		} else {
			Holding = false;
			// mouseDownLastFrame is updated only after DoClick, so DoClick sees this frame's and
			// the previous frame's button states and can detect the edges.
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			mouseDownLastFrame = mouseDownThisFrame;
		}
		
		// distance is how far TouchX lies past the page to its left. With w = 1000 and TouchX =
		// -1300 it is 300, and by default TouchX eases back to -1000. When TouchX is positive,
		// C#'s % gives a negative result: 300 gives -300, which pulls TouchX back to 0.
		float distance = -TouchX % w;
		// After a leftward drag that went more than 20% into the next page, and while not already
		// on the last page, the target becomes the next page instead. In the same example distance
		// becomes -700, which moves TouchX toward -2000.
		if (distance > w * 0.2f && TouchXAccel > 0.0f && TouchX > lastPage * -w) {
			distance = (w - distance) * -1.0f;
		}
		// After a rightward drag that moved less than 20% back from the next page, TouchX returns
		// to that page. A distance of 900 becomes -100.
		if (distance > w * 0.8f && TouchXAccel < 0.0f) {
			distance = (w - distance) * -1.0f;
		}
		
		activePage = Mathf.Round(Mathf.Abs(TouchX) / w);
		
		if (!Holding && !Shifting) {
			// Each frame closes a fraction 5 * deltaTime of the gap, about 8% at 60 fps, so the
			// motion slows as it arrives. Once the gap is under one pixel, TouchX is snapped to an
			// exact multiple of w.
			TouchX += distance * Time.deltaTime * 5.0f;
			
			if (Mathf.Abs(distance) < 1.0f) {
				TouchX = Mathf.Round((TouchX) / w) * w;
			}
		}
		
		// Redraws only while dragging or while the easing is still moving. The easing also runs
		// during LeftHit and RightHit, because they change TouchX and so change distance.
		if (Holding || distance != lastDistance) {
			Redraw(Screen.width, Screen.height);
		}
		lastDistance = distance;
	}

	/// <summary>
	/// Moves TouchX right, toward the previous page. The speed starts at 800 px/s and grows by 5%
	/// each frame until the total travel exceeds 95% of the width. The snap in DoUpdate then
	/// finishes the move. TouchX is not clamped here.
	/// </summary>
	private IEnumerator LeftHit()
	{
		Debug.Log("Shifting Left");
		Shifting = true;
		float Total = 0.0f;
		float spd = 800.0f;
		float w2 = Screen.width * 0.95f;
		
		while (Shifting) {
			spd *= 1.05f;
			float amt = Time.deltaTime * spd;
			TouchX += amt;
			Total += amt;
			
			if (Total > w2) {
				Shifting = false;
			}
			yield return null;
		}
		Debug.Log("Shift Left Complete");
	}
	
	/// <summary>
	/// The mirror of LeftHit, moving toward the next page, except that it stops after a full screen
	/// width of travel.
	/// </summary>
	private IEnumerator RightHit()
	{
		Debug.Log("Shifting Right");
		Shifting = true;
		float Total = 0.0f;
		float spd = 800.0f;
		float w2 = Screen.width;
		
		while (Shifting) {
			spd *= 1.05f;
			float amt = Time.deltaTime * spd;
			TouchX -= amt;
			Total += amt;
			
			if (Total > w2) {
				Shifting = false;
			}
			yield return null;
		}
		Debug.Log("Shift Right Complete");
	}
		
	/// <summary>
	/// Plays the button pulse and the click sound, then waits 0.4 s so they can be seen and heard
	/// before the menu changes.
	/// </summary>
	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 2.0f);
		
		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);

		yield return new WaitForSeconds(0.4f);

		csGameManager.DisplayMenu("ChapterSelect");
	}

	private IEnumerator StoreHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonStore, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 2.0f);
		
		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
		
		yield return new WaitForSeconds(0.4f);

		Debug.Log("Store");
		// Set before the menu switch so the store returns to this screen.
		StoreMenu.ReturnToLevelSelectMenu = true;
		csGameManager.DisplayMenu("StoreMenu");
	}



	
	/// <summary>
	/// Pulses the tapped level's sprites and plays the click. After 0.4 s it shows the loading
	/// overlay and hands LevelToLoad = lIndex + 1 to CoroutineUpdate. isTapped is set first so that
	/// further taps during the wait are ignored.
	/// </summary>
	private IEnumerator GotoLevel()
	{
		isTapped = true;

		if (LevelUnlockedSprites.ContainsKey(aIndex)) {
			SelrolinGUIInterpolation.InterpolateGUI(LevelUnlockedSprites[aIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 2.0f);
		}
		
		if (LevelLockedSprites.ContainsKey(aIndex)) {
			SelrolinGUIInterpolation.InterpolateGUI(LevelLockedSprites[aIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 2.0f);
		}
		
		// Bonus levels skip the star1 pulse, so their crystal does not animate.
		if (lIndex < 132) {
			if (LevelStar1Sprites.ContainsKey(aIndex)) {
				SelrolinGUIInterpolation.InterpolateGUI(LevelStar1Sprites[aIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 2.0f);
			}
		}
			
		if (LevelStar2Sprites.ContainsKey(aIndex)) {
			SelrolinGUIInterpolation.InterpolateGUI(LevelStar2Sprites[aIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 2.0f);
		}
		
		if (LevelStar3Sprites.ContainsKey(aIndex)) {
			SelrolinGUIInterpolation.InterpolateGUI(LevelStar3Sprites[aIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 2.0f);
		}
		
		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
		
		yield return new WaitForSeconds(0.4f);
		
		LoadingBG.Alpha = 0.85f;
		Loading.Alpha = 1f;

		isLoadingLevel = true;
		LevelToLoad = lIndex + 1;
		
	}
	
	/// <summary>
	/// Started from Start. Every 0.5 s it pulses the right arrow and then the left one,
	/// alternately, for as long as this object runs.
	/// </summary>
	private IEnumerator ArrowBounceLoop()
	{
		while (true) {
			yield return new WaitForSeconds(0.5f);
			
			SelrolinGUIInterpolation.InterpolateGUI(ArrowRight, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1.0f);
			
			yield return new WaitForSeconds(0.5f);
			
			SelrolinGUIInterpolation.InterpolateGUI(ArrowLeft, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1.0f);
		}
	}
	
	/// <summary>
	/// Detects press and release edges, hit-tests taps and applies drag scrolling. A tap needs both
	/// the press and the release inside the same rectangle.
	/// </summary>
	public void DoClick()
	{
		float touchX = Input.mousePosition.x;
		// Unity's mouse y counts from the bottom. It is flipped so it matches sprite rectangles
		// that count from the top.
		float touchY = Screen.height - Input.mousePosition.y;
		
		if (mouseDownLastFrame == false && mouseDownThisFrame == true) {
			mouseHold = new Vector2(touchX, touchY);
			mouseDown = new Vector2(touchX, touchY);
		}
		
		if (mouseDownLastFrame == true && mouseDownThisFrame == false) {
			mouseUp = new Vector2(touchX, touchY);
			
			if (isLoadingLevel == false && isTapped == false) {
				// A release counts as a level tap if the button was held for less than 1 s, or if
				// x did not change in the final frame. HoldCounter has not yet been reset at this
				// point.
				if (touchX == mouseHold.x || HoldCounter < 1.0f) {
					foreach (LevelData level in Chapter.Levels) {
						int aIdx = csGameManager.GetAdjustedIndex(level.Index + 1);
						
						if (LevelUnlockedSprites.ContainsKey(aIdx)) {
							if (LevelUnlockedSprites[aIdx].ScreenPosition.Contains(mouseDown)) {
								if (LevelUnlockedSprites[aIdx].ScreenPosition.Contains(mouseUp)) {
									Debug.Log("level.Index: " + level.Index);
									lIndex = level.Index;
									aIndex = aIdx;
									StartCoroutine("GotoLevel");
								}
							}
						}
					}
				}
			}
			
			if (ButtonBack.ScreenPosition.Contains(mouseDown)) {
				if (ButtonBack.ScreenPosition.Contains(mouseUp)) {
					StartCoroutine("BackHit");
				}
			}
			
			if (ButtonStore.ScreenPosition.Contains(mouseDown)) {
				if (ButtonStore.ScreenPosition.Contains(mouseUp)) {
					StartCoroutine("StoreHit");
				}
			}
			
			if (ArrowLeft.ScreenPosition.Contains(mouseDown)) {
				if (ArrowLeft.ScreenPosition.Contains(mouseUp)) {
					StartCoroutine("LeftHit");
				}
			}
			
			if (ArrowRight.ScreenPosition.Contains(mouseDown)) {
				if (ArrowRight.ScreenPosition.Contains(mouseUp)) {
					StartCoroutine("RightHit");
				}
			}
		}
		
		// Drag: after 0.05 s held, TouchX follows the per-frame x movement. It is clamped to the
		// range from -(lastPage + 0.48) * w to 0.48 * w, so with lastPage = 2 and w = 1000 that is
		// -2480 to 480. The sign of the movement is stored for the snap.
		if (mouseDownLastFrame == true && mouseDownThisFrame == true && Shifting == false) {
			if (HoldCounter > 0.05f) {
				float w = Screen.width;
				
				float dt = mouseHold.x - touchX;
				
				TouchX -= dt;
				if (TouchX > w * 0.48f) {
					TouchX = w * 0.48f;
				}
				if (TouchX < (lastPage + 1 - 0.52f) * w * -1) {
					TouchX = (lastPage + 1 - 0.52f) * w * -1; 
				}
				
				if (dt > 0.0f) {
					TouchXAccel = 1.0f;
				} else if (dt < 0.0f) {
					TouchXAccel = -1.0f;
				}
				
				Holding = true;
			}
			
			HoldCounter += Time.deltaTime;
		} else {
			// HoldCounter also resets while Shifting, even when the button is still held.
			HoldCounter = 0f;
			
			if (Holding == true) {
				Holding = false;
			}
		}
		
		// Stored every frame, so the next frame's drag uses only the movement since this one.
		mouseHold = new Vector2(touchX, touchY);
	}
}
