/*
 * Builds and runs a swipeable hat-customization carousel drawn as sprites on one SpriteCollection
 * layer. Static Setup loads language-specific atlas materials, orders the hats with unlocked ones
 * first, creates every sprite and label, and returns the layer id. Redraw and UpdateIcons then
 * place them using GUIAtlas.AspectMod scaling and the shared scroll offset TouchX. Once Awake
 * starts the coroutine, each end of frame DoUpdate reads the mouse, lets DoClick handle drags and
 * taps, and eases TouchX toward a page boundary. Taps equip hats, open a Yes/No purchase alert or
 * an out-of-crystals panel, and purchases write HAT keys to PreviewLabs.PlayerPrefs. Most state is
 * static, so Setup must have run before Redraw, UpdateIcons or the update loop touch it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PreviewLabs;
using UnityEngine.SceneManagement;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// The instance only drives the per-frame input loop and the coroutines; sprites and scroll state
/// are static, so Setup, Redraw and Close can be called without a reference to it.
/// </summary>
public class CustomizationMenu : MonoBehaviour
{
	public static Sprite BG;
	public static Sprite CenterPanel;
	public static Sprite ButtonBack;
	public static Sprite TitleText;
	public static Sprite LoadingBG;
	public static Sprite CurrencyContainer;
	public static Sprite StoreButton;
	
	/// <summary>
	/// Single border sprite that UpdateIcons moves over whichever card matches
	/// csGameManager.ActiveHat; if no card matches, it keeps its last position.
	/// </summary>
	public static Sprite EquippedBorder;

  //Purchase Prompt
  public static Sprite PP_TCB;
  public static Sprite PP_BuyButton;
  public static Sprite PP_CancelButton;
  /// <summary>
  /// Nine-slice backdrop of the out-of-crystals panel, kept at alpha 0 until
  /// DisplayPurchaseDialogue fades it in.
  /// </summary>
  public static GUIPanel PurchasePanel;
  public static Sprite PurchaseDialogue;

  public static TextLabel CurrencyCounter;
	
  /// <summary>
  /// Per-card sprites and labels keyed by hat id (1 to 17, plus 998 for the first card); Setup
  /// fills them and UpdateIcons positions them in OrderedSet order.
  /// </summary>
  public static Dictionary<int, TextLabel> Prices;
  public static Dictionary<int, Sprite> Containers;
	public static Dictionary<int, Sprite> Logos;
	public static Dictionary<int, Sprite> TypeIcons;
	public static Dictionary<int, Sprite> Titles;
	public static Dictionary<int, Sprite> Descriptions;
  public static Dictionary<int, Sprite> PriceContainers;
	
	/// <summary>
	/// Display order of card ids: 998 first, then unlocked hats in id order, then locked ones. A
	/// card's index in this list is its page number.
	/// </summary>
	public static List<int> OrderedSet;

	/// <summary>
	/// Number of hat ids looped over in Setup; with 998 prepended the pages run from 0 to
	/// TotalPages, so it is also the last page index used to bound scrolling.
	/// </summary>
	public static int TotalPages = 17;
	
	public static CustomizationMenu CustomizationMenuInstance;
	
	/// <summary>
	/// Index of the page nearest the center, recomputed in each update as round(|TouchX| / page
	/// width).
	/// </summary>
	public static float activePage = 0;
	
	/// <summary>
	/// Horizontal scroll offset in pixels; page n is centered when TouchX is -n * Screen.width *
	/// dMod, so it is 0 or negative apart from overscroll.
	/// </summary>
	public static float TouchX = 0f;
	/// <summary>
	/// Sign of the last drag: +1 when the finger moved left (toward higher pages), -1 when it moved
	/// right. DoUpdate uses it to pick which page to snap to.
	/// </summary>
	public static float TouchXAccel = 0f;
  /// <summary>
  /// Snap distance from the previous update; a change means the cards moved and must be laid out
  /// again.
  /// </summary>
  public static float lastDistance = 0f;
  public static bool Holding = false;
  /// <summary>
  /// Seconds the button has been held in the current press; a drag starts after 0.05 s, and a
  /// release counts as a tap only below 1 s.
  /// </summary>
  public static float HoldCounter = 0f;
  public static float LastHoldTime = 0f;

  /// <summary>
  /// Page width as a fraction of screen width: at 1000 px each card sits 300 px from its neighbour.
  /// </summary>
  public static float dMod = 0.3f;

	/// <summary>
	/// Layer id created by the last Setup.
	/// </summary>
	public static int mLoadingLayer;

	/// <summary>
	/// Time.time at Setup, used by Close to log how long the menu stayed open.
	/// </summary>
	public static float TimeStarted;
	
	protected bool introStep1Done = false;
	protected bool introStep2Done = false;
	protected bool introStep3Done = false;

	protected bool showingHelp = false;
	/// <summary>
	/// Real-time start of the intro timer; 0 means it has not started yet.
	/// </summary>
	protected float startTime;
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected Vector2 mouseHold;
	protected bool mouseDownLastFrame;
	protected bool mouseDownThisFrame;
	/// <summary>
	/// Set while an item, back or purchase coroutine runs, so further taps are ignored.
	/// </summary>
	protected bool isTapped;

	private static Material HUDAtlas;
	private static Material mCustomizationAtlas;

	/// <summary>
	/// Real time of the previous DoUpdate, so the easing step scales with frame time.
	/// </summary>
	protected float lastTime;


	/// <summary>
	/// True while a purchase alert or the out-of-crystals panel is up; DoClick then skips dragging
	/// and card taps and treats a tap as dismissing the panel.
	/// </summary>
	public static bool ActiveDialogue = false;
  /// <summary>
  /// When true, DoUpdate skips DoClick entirely, and alert callbacks without a pending purchase
  /// leave ActiveDialogue unchanged.
  /// </summary>
  public static bool CannotSkipDialogue = false;

  /// <summary>
  /// Hat id awaiting a Yes/No answer, or -1 when no purchase alert is pending.
  /// </summary>
  public static int ConfirmationId = -1;
	
	
//////////////   GUI Essentials   ////////////////////////////////////////////////
	
	
  public static int Setup()
  {
    // Removes the existing layers before AddLayer creates the one this menu draws on.
    SpriteCollection.RemoveLayers();

    // Both atlas materials are loaded per language from a path built from
    // csGameManager.CurrentLanguage; the sprites for hats 16 and 17 use the HUD one.
    HUDAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mHUDAtlas_" + csGameManager.CurrentLanguage) as Material;
    mCustomizationAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mCustomizationAtlas_" + csGameManager.CurrentLanguage) as Material;

		// Every sprite and label below is pushed onto this one layer; its id is kept in
		// mLoadingLayer and returned to the caller.
		int AWL = SpriteCollection.AddLayer();
		mLoadingLayer = AWL;
    ActiveDialogue = false;
	  CannotSkipDialogue = false;

    BG = new Sprite(mCustomizationAtlas);
    SpriteCollection.PushBack(AWL, BG);
    BG.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_Black);
    // Full-screen black rect at 60% alpha that dims what lies behind the menu.
    BG.Alpha = 0.6f;

    CenterPanel = new Sprite(mCustomizationAtlas);
    SpriteCollection.PushBack(AWL, CenterPanel);
    CenterPanel.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_DimmerSlice);

    TitleText = new Sprite(mCustomizationAtlas);
    SpriteCollection.PushBack(AWL, TitleText);
    TitleText.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_TEXT_HeadingCustomize);
	
  StoreButton = new Sprite(mCustomizationAtlas);
    SpriteCollection.PushBack(AWL, StoreButton);
    StoreButton.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_StoreButton);

    CurrencyContainer = new Sprite(mCustomizationAtlas);
    SpriteCollection.PushBack(AWL, CurrencyContainer);
    CurrencyContainer.TexturePosition = GUIAtlas.CustomizationAtlas_GRAPHIC_CurrencyContainer;

    CurrencyCounter = new TextLabel(AWL, mCustomizationAtlas, GUIAtlas.CustomizationAtlas_NUMBERS_CurrencyFont);
    CurrencyCounter.SetText("C " + csGameManager.PlayerCrystals.ToString());

	
  EquippedBorder = new Sprite(mCustomizationAtlas);
    SpriteCollection.PushBack(AWL, EquippedBorder);
    EquippedBorder.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemEquipped);
    EquippedBorder.Scale = 1.15f;

    Containers = new Dictionary<int, Sprite>();
		Logos = new Dictionary<int, Sprite>();
		TypeIcons = new Dictionary<int, Sprite>();
		Titles = new Dictionary<int, Sprite>();
		Descriptions = new Dictionary<int, Sprite>();
    PriceContainers = new Dictionary<int, Sprite>();
    Prices = new Dictionary<int, TextLabel>();
		
		int unlockedItems = 0;
		
		OrderedSet = new List<int>();
		// 998 is always the first card; tapping it removes the hat, and it is never offered for
		// purchase.
		OrderedSet.Add(998);
		
		// Two passes over ids 1 to TotalPages place unlocked hats (HAT key equal to 1) ahead of
		// locked ones, each group keeping id order. Example: with only hats 3 and 7 unlocked, the
		// order is 998, 3, 7, 1, 2, 4, 5 and so on.
		for(int i = 1; i <= TotalPages; i++)
		{
			if(PlayerPrefs.GetInt("HAT" + i) == 1)
			{
				unlockedItems++;
				OrderedSet.Add(i);
			}
		}
		
		for(int i = 1; i <= TotalPages; i++)
		{
			if(PlayerPrefs.GetInt("HAT" + i) != 1)
			{
				OrderedSet.Add(i);
			}
		}
		
		string orderString = "Hat Order: [ ";
		
		int iterator = 0;
		
		// Setup Container Images
		foreach(int j in OrderedSet)
		{
      string hatName = GetNameForHatId(j);
      
      // The index of the card whose name equals the active hat becomes the starting page; if no
      // card matches, activePage keeps its previous value. Card 998 maps to the name "Unknown".
      if(hatName == csGameManager.ActiveHat)
      {
        activePage = iterator;
      }
      iterator++;
			
			orderString += j + ", ";
			
			// Create the Sprite
      Sprite theContainer = new Sprite(mCustomizationAtlas);
			SpriteCollection.PushBack(AWL, theContainer);
			// Locked and owned cards get different backgrounds from
			// GetContainerRectForCustomization.
			theContainer.TexturePosition = GetContainerRectForCustomization(j);
			theContainer.Scale = 1.15f;
			
			// Add to the Containers Dictionary
			Containers.Add(j, theContainer);
			
			Sprite theLogo;
			Sprite theTitle;
			Sprite theDescription;
			// Hats 16 and 17 take their logo, title and description rects from the HUD atlas, so
			// those sprites must be built on HUDAtlas to sample the right texture.
			if(hatName == "Pirate" || hatName == "Goggles") {
				theLogo = new Sprite(HUDAtlas);
				theTitle = new Sprite(HUDAtlas);
				theDescription = new Sprite(HUDAtlas);
			} else {
				theLogo = new Sprite(mCustomizationAtlas);
				theTitle = new Sprite(mCustomizationAtlas);
				theDescription = new Sprite(mCustomizationAtlas);
			}
			
			// Setup Logos
			// Create the Sprite
			SpriteCollection.PushBack(AWL, theLogo);
			theLogo.TexturePosition = GetLogoRectForCustomization(j);
			theLogo.Scale = 1.15f;
			
			// Add to the Logos Dictionary
			Logos.Add(j, theLogo);
			
			//Setup TypeIcons
			// Create the Sprite
			Sprite theTypeIcon = new Sprite(mCustomizationAtlas);
			SpriteCollection.PushBack(AWL, theTypeIcon);
			// 998 falls to the default zero-size rect, so its type icon draws nothing.
			theTypeIcon.TexturePosition = GetTypeRectForCustomization(j);
			
			// Add to the TypeIcons Dictionary
			TypeIcons.Add(j, theTypeIcon);

			// Setup Title
			// Create the Sprite
			SpriteCollection.PushBack(AWL, theTitle);
			theTitle.TexturePosition = GetTitleRectForCustomization(j);
			
			// Add to the Titles Dictionary
			Titles.Add(j, theTitle);
			
			// Setup Descriptions
			// Create the Sprite
			SpriteCollection.PushBack(AWL, theDescription);
			theDescription.TexturePosition = GetDescriptionRectForCustomization(j);
			
			// Add to the Descriptions Dictionary
			Descriptions.Add(j, theDescription);
      
			// Setup PriceContainers
      // Create the Sprite
      Sprite thePriceContainer = new Sprite(mCustomizationAtlas);
      SpriteCollection.PushBack(AWL, thePriceContainer);
      thePriceContainer.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_CurrencyContainerSmall);

      // Add to the PriceContainers Dictionary
      PriceContainers.Add(j, thePriceContainer);

      // Setup Prices
      // Create the Label
      TextLabel thePrice = new TextLabel(AWL, mCustomizationAtlas, GUIAtlas.CustomizationAtlas_NUMBERS_CurrencyFont);
      // Tightens the spacing between the price digits by 2.
      thePrice.Kerning = -2f;
      thePrice.SetText(GetPriceForListing(j));

      // Add to the Prices Dictionary
      Prices.Add(j, thePrice);



      //Customization State Setup
      if (j == 999)
      {

      }
      else if (j == 998) //Blank if default
      {
        // Card 998 has no price, so its price container and label are hidden.
        thePriceContainer.Alpha = 0f;
        thePrice.SetAlpha(0f);
        theLogo.Alpha = 1f;
      }
			else if(PlayerPrefs.GetInt("HAT" + j) == 1) //Show if purchased
			{
				// Owned hats hide their price entirely, and the logo keeps full alpha.
				thePriceContainer.Alpha = 0f;
				thePrice.SetAlpha(0f);
			}
      else //Locked if not purchased
      {
        // Locked hats keep their price visible and dim the logo to 45% alpha.
        theLogo.Alpha = 0.45f;
      }
		}
		orderString += "]";
    // Logs the id order built above, for example "Hat Order: [ 998, 3, 7, 1, ... ]".
    Debug.Log(orderString);
 
		
		
    ButtonBack = new Sprite(mCustomizationAtlas);
    SpriteCollection.PushBack(AWL, ButtonBack);
    ButtonBack.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_BackButton);

    // Second full-screen black rect kept at alpha 0; the purchase coroutines and
    // DisplayPurchaseDialogue raise it to 0.85 to darken the menu under a dialogue.
    LoadingBG = new Sprite(mCustomizationAtlas);
    SpriteCollection.PushBack(AWL, LoadingBG);
    LoadingBG.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_Black);
    LoadingBG.Alpha = 0f;
	
    //Purchase Prompt
    PurchasePanel = new GUIPanel(AWL, HUDAtlas, GUIAtlas.HUDAtlas_9SLICE_Standard);
    // Panel size is 550 by 280 design units scaled by AspectMod, as is every other size here.
    PurchasePanel.SetSize(new Vector2(550 * GUIAtlas.AspectMod.x, 280 * GUIAtlas.AspectMod.y));
    PurchasePanel.SetAlpha(0f);

    PP_TCB = new Sprite(HUDAtlas);
    SpriteCollection.PushBack(AWL, PP_TCB);
    PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_OutofMoneyCritter);
    PP_TCB.Alpha = 0f;

    PP_BuyButton = new Sprite(HUDAtlas);
    SpriteCollection.PushBack(AWL, PP_BuyButton);
    PP_BuyButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_BuyMoreNowButton);
    // Buy and cancel buttons start at scale 0; DisplayPurchaseDialogue animates the buy button up
    // from 0 to 1.
    PP_BuyButton.Scale = 0f;

    PP_CancelButton = new Sprite(HUDAtlas);
    SpriteCollection.PushBack(AWL, PP_CancelButton);
    PP_CancelButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CancelPurchaseButton);
    PP_CancelButton.Scale = 0f;

    PurchaseDialogue = new Sprite(HUDAtlas);
    SpriteCollection.PushBack(AWL, PurchaseDialogue);
    PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_YouAreOutOfCrystals);
    PurchaseDialogue.Alpha = 0f;


    TimeStarted = Time.time;

    // Scrolls so the active hat's card is centered from the start. For example, page 3 on a 1000
    // px screen gives TouchX = 1000 * 0.3 * -3 = -900.
    TouchX = Screen.width * dMod * -activePage;

    Holding = false;

    Redraw(Screen.width, Screen.height); //Redraws GUI Element positions.

    return AWL;

  }
	
	
  /// <summary>
  /// Places the fixed elements from the screen size in pixels. Each size is the atlas rect size
  /// times GUIAtlas.AspectMod, and each offset is in design units times AspectMod. y grows
  /// downward, which matches DoClick's flipped mouse y.
  /// </summary>
  public static void Redraw(int screenWidth, int screenHeight)
  {
		float w = (float) screenWidth;
		float h = (float) screenHeight;
		float hw = w * 0.5f; // half width
		float hh = h * 0.5f; // half height
		
    float mx = GUIAtlas.AspectMod.x;
    float my = GUIAtlas.AspectMod.y;

    BG.ScreenPosition = new Rect(0f, 0f, (float) screenWidth, (float) screenHeight);
    LoadingBG.ScreenPosition = new Rect(0f, 0f, (float) screenWidth, (float) screenHeight);
    // The center panel spans the full width and is centered vertically, shifted up by 20 scaled
    // units.
    CenterPanel.ScreenPosition = new Rect(0, hh - (CenterPanel.TexturePosition.height * 0.5f + 20f) * my, screenWidth, CenterPanel.TexturePosition.height * my);
    // The store button sits flush in the bottom-right corner.
    StoreButton.ScreenPosition = new Rect(w - StoreButton.TexturePosition.width * mx, h - StoreButton.TexturePosition.height * my, StoreButton.TexturePosition.width * mx, StoreButton.TexturePosition.height * my);
    CurrencyContainer.ScreenPosition = new Rect(hw - CurrencyContainer.TexturePosition.width * 0.5f * mx, h - (CurrencyContainer.TexturePosition.height + 44f) * my, CurrencyContainer.TexturePosition.width * mx, CurrencyContainer.TexturePosition.height * my);
		TitleText.ScreenPosition = new Rect(hw - TitleText.TexturePosition.width * 0.5f * mx, hh - (TitleText.TexturePosition.height * 0.5f + 227f) * my, TitleText.TexturePosition.width * mx, TitleText.TexturePosition.height * my);
    // The back button is centered 65 units in from the left edge and 65 units up from the bottom.
    ButtonBack.ScreenPosition = new Rect((65f - ButtonBack.TexturePosition.width * 0.5f) * mx, h - (65f + ButtonBack.TexturePosition.height * 0.5f) * my, ButtonBack.TexturePosition.width * mx, ButtonBack.TexturePosition.height * my);
    
    //Purchase Prompt
    PurchasePanel.SetPosition(new Vector2(hw, hh - 5f * my));

    // The cards and the counter depend on TouchX and the crystal count, so they are refreshed
    // through methods that DoUpdate and the purchases also call.
    UpdateIcons();
    UpdateCurrencyCounter();
		
  }
	
	
	/// <summary>
	/// Lays out every card in OrderedSet order, with card i centered at hw + TouchX + i *
	/// Screen.width * dMod. Example: at width 1000 and TouchX -300, card 0 is at 200, card 1 at 500
	/// (centered) and card 2 at 800. All parts of a card share this x and differ only by fixed
	/// vertical offsets.
	/// </summary>
	public static void UpdateIcons()
	{
    float w = Screen.width;
		float mW = w * dMod;
    float h = Screen.height;
		float hw = w * 0.5f; // half width
		float hh = h * 0.5f; // half height

    float mx = GUIAtlas.AspectMod.x;
    float my = GUIAtlas.AspectMod.y;
		
    // Lifts the whole card stack by 35 units. Relative to that line, the price sits 98 below, the
    // title 102 above, the description 163 below, and the type icon 70 above and 83 to the right.
    float globalY = 35f;
		float ITER = 0f;
		foreach(int j in OrderedSet)
		{
      // ITER counts the cards, so each one sits one page width further right; the offset is
      // recomputed from TouchX on every call.
      float modifiableX = TouchX + mW * ITER;
			ITER++;
			
			// Setup Containers
      Containers[j].ScreenPosition = new Rect(modifiableX + hw - Containers[j].TexturePosition.width * mx * 0.5f, hh - (Containers[j].TexturePosition.height * 0.5f + globalY) * my, Containers[j].TexturePosition.width * mx, Containers[j].TexturePosition.height * my);
			
			// Setup Prices
      Prices[j].SetPosition(new Rect(modifiableX + hw - Prices[j].TotalWidth * 0.5f * mx, hh - (Prices[j].TotalHeight * 0.5f + globalY - 98f) * my, 0, 0));

      // Setup Price Containers
      PriceContainers[j].ScreenPosition = new Rect(modifiableX + hw - PriceContainers[j].TexturePosition.width * mx * 0.5f, hh - (PriceContainers[j].TexturePosition.height * 0.5f + globalY - 98f) * my, PriceContainers[j].TexturePosition.width * mx, PriceContainers[j].TexturePosition.height * my);

			// Setup Logos
			Logos[j].ScreenPosition = new Rect(modifiableX + hw - Logos[j].TexturePosition.width * mx * 0.5f, hh - (Logos[j].TexturePosition.height * 0.5f - 2f + globalY) * my, Logos[j].TexturePosition.width * mx, Logos[j].TexturePosition.height * my);

      //Setup TypeIcons
			TypeIcons[j].ScreenPosition = new Rect(modifiableX + hw - (TypeIcons[j].TexturePosition.width * 0.5f - 83f) * mx, hh - (TypeIcons[j].TexturePosition.height * 0.5f + 70f + globalY) * my, TypeIcons[j].TexturePosition.width * mx, TypeIcons[j].TexturePosition.height * my);

			//Setup Title
			Titles[j].ScreenPosition = new Rect(modifiableX + hw - Titles[j].TexturePosition.width * mx * 0.5f, hh - (Titles[j].TexturePosition.height * 0.5f + globalY + 102f) * my, Titles[j].TexturePosition.width * mx, Titles[j].TexturePosition.height * my);
			
			//Setup Descriptions
			Descriptions[j].ScreenPosition = new Rect(modifiableX + hw - Descriptions[j].TexturePosition.width * mx * 0.5f , hh - (Descriptions[j].TexturePosition.height * 0.5f + globalY - 163f) * my, Descriptions[j].TexturePosition.width * mx, Descriptions[j].TexturePosition.height * my);


			
			//Setup Extras
			if(csGameManager.ActiveHat == GetNameForHatId(j))
      {
				// The border is placed over the card whose name equals the active hat; with no
				// match it is not moved.
				EquippedBorder.ScreenPosition = new Rect(modifiableX + hw - EquippedBorder.TexturePosition.width * mx * 0.5f, hh - (EquippedBorder.TexturePosition.height * 0.5f + globalY) * my, EquippedBorder.TexturePosition.width * mx, EquippedBorder.TexturePosition.height * my);
			}
		}
	}

  /// <summary>
  /// Rewrites the crystal count and re-centers the label, since its width changes with the number
  /// of digits.
  /// </summary>
  public static void UpdateCurrencyCounter()
  {
    // Update the Currency Counter Text
    CurrencyCounter.SetText("C " + csGameManager.PlayerCrystals.ToString());
    CurrencyCounter.SetPosition(new Rect(Screen.width * 0.5f - CurrencyCounter.TotalWidth * 0.5f * GUIAtlas.AspectMod.x, Screen.height - (CurrencyCounter.TotalHeight + 51f) * GUIAtlas.AspectMod.y, 0, 0));
    
  }
 	
 	/// <summary>
 	/// Tears down the menu: it clears the overlay reference, removes the sprite layers and logs the
 	/// seconds since Setup as a "Time Logged In Store" event. The alert callbacks check LoadingBG
 	/// for null because of this.
 	/// </summary>
 	public static void Close()
  {
    LoadingBG = null; // We don't need to explicitly destroy, since the entire Atlas gets Destroyed... right?
		
		// clear all layers
    SpriteCollection.RemoveLayers();
    
    // Record Time Shopping in Log
    csGameManager.TrackEvent("Time Logged In Store", Time.time - TimeStarted, true);

    Debug.Log("CustomizationMenu was closed");

    if(CustomizationMenu.CustomizationMenuInstance != null)
    {
			Debug.Log("Unregistering from Currency Update event");
     
    }
  }
	
	/// <summary>
	/// Sends the carousel back to the first card; Setup overwrites activePage when a card matches
	/// the active hat.
	/// </summary>
	public static void ResetPositions()
	{
		activePage = 0;
    TouchX = 0;
	}
	
 	/// <summary>
 	/// Registers the instance and starts the per-frame loop; a startTime of 0 tells
 	/// HandleIntroAnimations to take its start time on its first call.
 	/// </summary>
 	void Awake()
  {
    CustomizationMenuInstance = this;
    startTime = 0;
    lastTime = Time.realtimeSinceStartup;
    StartCoroutine(CoroutineUpdate());
  }

  void Start()
  {
  }
	
	void Destroy()
	{
		
    Debug.Log("CustomizationMenu Instance was destroyed");
	}

	/// <summary>
	/// Plays a pop: the counter grows to scale 2 while fading out over 0.5 s, then after 0.6 s of
	/// real time it snaps back to scale 1 and full alpha, already showing the new value.
	/// </summary>
	IEnumerator AnimateCurrencyCounter()
	{
		CurrencyCounter.AnimateScale(2f, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
		CurrencyCounter.AnimateAlpha(0f, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
		
		float startT = Time.realtimeSinceStartup;
		float timer = Time.realtimeSinceStartup - startT;
		
		while(timer < 0.6f)
		{
			timer = Time.realtimeSinceStartup - startT;
			yield return null;
		}
		
		CurrencyCounter.SetScale(1f);
		CurrencyCounter.SetAlpha(1f);
	}
	
	/// <summary>
	/// Handles an alert answer by its button text. With a purchase pending, "Yes" starts
	/// PurchaseItem for ConfirmationId and "No" clears it; other alerts are dismissed unless
	/// CannotSkipDialogue is set.
	/// </summary>
	void AlertButtonClicked(string text)
  {
    //Being used for the purchase prompt
    if (CustomizationMenu.ConfirmationId != -1)
    {
      if (text == "Yes")
      {
        StartCoroutine(PurchaseItem(CustomizationMenu.ConfirmationId));
      }
      else if (text == "No")
      {
        CustomizationMenu.ConfirmationId = -1;
      }
    }
    else if (!CustomizationMenu.CannotSkipDialogue)
    {
      ActiveDialogue = false;
      if (LoadingBG != null)
        LoadingBG.Alpha = 0;
    }
  }

  /// <summary>
  /// Same dismissal as a non-purchase answer; ConfirmationId is left unchanged.
  /// </summary>
  void AlertButtonCanceled()
  {
    if (!CustomizationMenu.CannotSkipDialogue)
    {
      ActiveDialogue = false;
      if (LoadingBG != null)
        LoadingBG.Alpha = 0;
    }
  }
  /// <summary>
  /// WaitForEndOfFrame makes each pass run after the frame is rendered; the loop never exits on its
  /// own and ends only when the coroutine is stopped with its component.
  /// </summary>
  private IEnumerator CoroutineUpdate()
  {
    while (true)
    {
		  yield return new WaitForEndOfFrame();
	  
      DoUpdate();
      HandleIntroAnimations();
    }
  }

  /// <summary>
  /// Handles the exit keys, passes input to DoClick, then eases TouchX toward a page boundary while
  /// the finger is up. modTX is the distance past the previous boundary, and the target page
  /// depends on the drag direction.
  /// </summary>
  void DoUpdate()
  {
    // Check input for exits
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      // Escape returns to the pause menu and skips this frame's input handling and snapping.
      csGameManager.DisplayMenu("PauseMenu");
      return;
    }

    if (Input.GetKeyDown(KeyCode.Menu))
    {
      return;
    }

	  // The left button state is sampled once here; mouseDownLastFrame is overwritten only after
	  // DoClick, so DoClick can compare the two frames.
	  mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
	
    if(!CannotSkipDialogue)
      DoClick();

    mouseDownLastFrame = mouseDownThisFrame;

    float modSW = Screen.width * dMod;
    // modTX is how far the view has scrolled past the previous page boundary. Example: modSW 300
    // and TouchX -350 give modTX 50, so the easing moves TouchX back toward -300. Before the first
    // card TouchX is positive, and C# % keeps the sign, so modTX is negative and pulls TouchX back
    // to 0.
    float modTX = -TouchX % modSW;

    // A forward drag that passed 20% of a page commits to the next page. TouchX -400 gives modTX
    // 100, which is over 60 and becomes -200, aiming at -600. The TouchX bound stops this beyond
    // the last page.
    if(modTX > (modSW * 0.2f) && TouchXAccel > 0 && TouchX > (TotalPages * (-modSW)))
    {
      modTX = (modSW - modTX) * -1;
    }

    // A backward drag snaps back to the lower page unless it stopped within the last 20% before
    // the higher one. For example, -550 gives 250, which is over 240 and becomes -50, aiming at
    // -600.
    if(modTX > (modSW * 0.8f) && TouchXAccel < 0)
    {
      modTX = (modSW - modTX) * -1;
    }

    activePage = Mathf.Round(Mathf.Abs(TouchX) / modSW);

    if(!Holding)
    {
      // Moves five times the remaining distance per second of real time, which gives an
      // exponential ease. realtimeSinceStartup keeps the speed unaffected by Time.timeScale.
      TouchX += modTX * (Time.realtimeSinceStartup - lastTime) * 5f;

      // Within 1 px, the offset is set exactly on the nearest page so the ease ends.
      if(Mathf.Abs(modTX) < 1)
      {
        TouchX = Mathf.Round(TouchX / modSW) * modSW;
      }
    }

    // Cards are laid out again only while dragging or while the snap distance is still changing.
    if(Holding || modTX != lastDistance)
    {
      UpdateIcons();
    }

    lastTime = Time.realtimeSinceStartup;
    lastDistance = modTX;
  }

  /// <summary>
  /// Turns mouse state into drags and taps. Both frames down means a drag in progress, the press
  /// frame records the start point, and the release frame counts a tap only when the press and
  /// release points fall in the same rect.
  /// </summary>
  public void DoClick()
  {
    float xTemp = Input.mousePosition.x;
    // Flips y to the top-left origin used by the ScreenPosition rects.
    float yTemp = Screen.height - Input.mousePosition.y;

    //swipe detection

    if (mouseDownLastFrame && mouseDownThisFrame) //mouse was already down
    {
      if (!ActiveDialogue)
      {
        // The first 0.05 s of a press does not scroll, so a quick tap does not nudge the cards.
        if (HoldCounter > 0.05f)
        {
          float modSW = Screen.width * dMod;
          float deltaX = mouseHold.x - xTemp;

          // mouseHold holds last frame's position, so deltaX is this frame's movement and the
          // cards follow the finger one to one.
          TouchX -= deltaX;

          // Overscroll is limited to 0.48 of a page before the first card and after page
          // TotalPages; at 300 px per page, TouchX stays between 144 and -5244.
          if (TouchX > (modSW * 0.48f))
          {
            TouchX = modSW * 0.48f;
          }

          if (TouchX < ((TotalPages + 0.48f) * modSW * -1))
          {
            TouchX = (TotalPages + 0.48f) * modSW * -1;
          }

          if (deltaX > 0)
          {
            TouchXAccel = 1f;
          }
          else if (deltaX < 0)
          {
            TouchXAccel = -1f;
          }

          Holding = true;
        }

        // HoldCounter accumulates real time since LastHoldTime, which is set on the press frame
        // and on each held frame.
        HoldCounter += Time.realtimeSinceStartup - LastHoldTime;
        LastHoldTime = Time.realtimeSinceStartup;
      }
    }
    else if (!mouseDownLastFrame)
    {
      // When the button was up last frame, the drag state resets; on a release frame Holding stays
      // set until the next frame.
      HoldCounter = 0f;
      Holding = false;
    }

    if (!mouseDownLastFrame && mouseDownThisFrame) //mouse is being pressed
    {
      mouseHold = new Vector2(xTemp, yTemp);
      mouseDown = new Vector2(xTemp, yTemp);
      LastHoldTime = Time.realtimeSinceStartup;
    }

    // Stored every frame, so the next frame's drag delta is measured from here.
    mouseHold = new Vector2(xTemp, yTemp);

    if (mouseDownLastFrame && !mouseDownThisFrame) //mouse was just released
    {
      LastHoldTime = Time.realtimeSinceStartup;
      mouseUp = new Vector2(xTemp, yTemp);

      // A release counts as a tap only under 1 s of holding and while no coroutine has set
      // isTapped.
      if (HoldCounter < 1f && !isTapped)
      {
        if (!ActiveDialogue)
        {
          if (ButtonBack.ScreenPosition.Contains(mouseDown))
          {
            if (ButtonBack.ScreenPosition.Contains(mouseUp))
            {
              StartCoroutine("BackHit");
              return;
            }
          }

          // Tapping the crystal counter opens the need-more-crystals variant of the panel.
          if(CurrencyContainer.ScreenPosition.Contains(mouseDown))
          {
            if (CurrencyContainer.ScreenPosition.Contains(mouseUp))
            {
              DisplayPurchaseDialogue(true);
              return;
            }
          }

			  // The store button opens StoreMenu only when the device reports network
			  // reachability; otherwise it shows an alert and stays on this menu.
			  if (StoreButton.ScreenPosition.Contains(mouseDown))
			  {
				if (StoreButton.ScreenPosition.Contains(mouseUp))
				{
          if (Application.internetReachability == NetworkReachability.NotReachable) { csGameManager.ShowAlert("No internet connection!", "The Store requires an internet connection, please try again later.", "Okay"); }
          else
          {
            StoreMenu.ReturnToCustomizationMenu = true;
            csGameManager.DisplayMenu("StoreMenu");
          }
					return;
				}
			  }
			
          // Cards are handled by id: 999 runs the buy-all flow, 998 and owned hats run ItemHit,
          // and any other hat asks to confirm a purchase first.
          foreach(KeyValuePair<int, Sprite> KVP in Containers)
          {
            if (KVP.Value.ScreenPosition.Contains(mouseDown))
            {
              if (KVP.Value.ScreenPosition.Contains(mouseUp))
              {
                if (KVP.Key == 999)
				{
                  //Show Confirmation
                  ActiveDialogue = true;
                  // Buy-all skips the confirmation alert and charges at once in PurchaseAllItems.
                  StartCoroutine(PurchaseAllItems(KVP.Key));
				} 
				else if (KVP.Key == 998)
				{
                  //Unequip all when click on helmet icon
					StartCoroutine(ItemHit(KVP.Key, KVP.Value));
				}
				else if (PlayerPrefs.GetInt("HAT" + KVP.Key) == 1)
				{
                  //Equip if unlocked
					StartCoroutine(ItemHit(KVP.Key, KVP.Value));
				}
				else
				{
                  //Show Confirmation
                  ActiveDialogue = true;
                  // ActiveDialogue is set before the alert, so drags and card taps stop until it
                  // is answered.
                  ConfirmPurchaseItem(KVP.Key);
				}
              }
            }
          }
        }
        else if(!CannotSkipDialogue)
        {
          // While the panel is up, its buy button leads to the store or to a no-connection alert.
          if (PP_BuyButton.ScreenPosition.Contains(mouseDown))
          {
            if (PP_BuyButton.ScreenPosition.Contains(mouseUp))
            {
              if (Application.internetReachability == NetworkReachability.NotReachable) { csGameManager.ShowAlert("No internet connection!", "The Store requires an internet connection, please try again later.", "Okay"); DisablePurchaseDialogue();}
              else
              {
                StoreMenu.ReturnToCustomizationMenu = true;
                csGameManager.DisplayMenu("StoreMenu");
              }

              return;
            }
          }

              // Any other completed tap closes the panel.
              DisablePurchaseDialogue();
        }
      }
    }
  }
	
  /// <summary>
  /// Equips or toggles a hat from a card tap, then shows the pause menu after 0.4 s of real time.
  /// Tapping card 998 or the already active hat switches to "Basic".
  /// </summary>
  IEnumerator ItemHit(int id, Sprite theButton)
  {
    isTapped = true;
	  
    csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
    
    string hatName = GetNameForHatId(id);
    if(hatName == csGameManager.ActiveHat || id == 998)
    {
		// Already Selected, choose Basic for ID
      csGameManager.Player.ActivateHat("Basic");
    }
    else
    {
      csGameManager.Player.ActivateHat(hatName);
    }
    
    // Moves the equipped border onto the new card before the thump plays.
    UpdateIcons();
	  
	  SelrolinGUIInterpolation.InterpolateGUI(theButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(theButton.Scale, 0f, 0f), new Vector3(theButton.Scale, 0, 0), 2f);
	  SelrolinGUIInterpolation.InterpolateGUI(EquippedBorder, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(EquippedBorder.Scale, 0f, 0f), new Vector3(EquippedBorder.Scale, 0, 0), 2f);
	  
    float startT = Time.realtimeSinceStartup;

    while((Time.realtimeSinceStartup - startT) < 0.4f)
    {
      yield return null;
    }
    
    csGameManager.DisplayMenu("PauseMenu");
  }

  /// <summary>
  /// Animates the back button and plays a click, then shows the pause menu after 0.4 s of real
  /// time.
  /// </summary>
  IEnumerator BackHit()
  {
    isTapped = true;
	
	SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f, 0f, 0f), new Vector3(1f, 0, 0), 2f);
    csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);

    float startT = Time.realtimeSinceStartup;

    while((Time.realtimeSinceStartup - startT) < 0.4f)
    {
      yield return null;
    }
	
    csGameManager.DisplayMenu("PauseMenu");
  }

  /// <summary>
  /// On its first call it records the start time; once 0.1 s have passed, it sets introStep1Done.
  /// </summary>
  public void HandleIntroAnimations()
  {
    if (startTime == 0)
      startTime = Time.realtimeSinceStartup;

    float timer = Time.realtimeSinceStartup - startTime;
    if (timer > 0.1f && !introStep1Done)
    {
      introStep1Done = true;
    }
  }

  /// <summary>
  /// Remembers the hat id and shows a Yes/No alert; AlertButtonClicked reads ConfirmationId to know
  /// which hat a "Yes" buys.
  /// </summary>
  void ConfirmPurchaseItem(int id)
  {
    CustomizationMenu.ConfirmationId = id;
    csGameManager.ShowAlert("Purchase", "Buy this hat for 200 crystals?", new List<string> { "Yes", "No" });
  }
  /// <summary>
  /// After a 0.4 s thump on the card, charges a fixed 200 crystals if the balance allows. A
  /// purchase sets the hat's HAT key to 1, equips it and shows the pause menu; too few crystals
  /// opens the out-of-crystals panel. ConfirmationId is cleared either way.
  /// </summary>
  IEnumerator PurchaseItem(int id)
  {
    isTapped = true;
    // Darkens the menu while the purchase runs.
    LoadingBG.Alpha = 0.85f;

    SelrolinGUIInterpolation.InterpolateGUI(Containers[id], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(Containers[id].Scale, 0f, 0f), new Vector3(Containers[id].Scale, 0, 0), 2f);
    csGameManager.PlaySound(csGameManager.sPurchase, Vector3.zero);

    float startT = Time.realtimeSinceStartup;

    while ((Time.realtimeSinceStartup - startT) < 0.4f)
    {
      yield return null;
    }

    if (csGameManager.PlayerCrystals >= 200)
    {
      // The cost is recorded by adding to PlayerCrystalsSpent; UpdateCurrencyCounter then re-reads
      // PlayerCrystals for the label.
      csGameManager.PlayerCrystalsSpent += 200;
      UpdateCurrencyCounter();
      StartCoroutine("AnimateCurrencyCounter");
      csGameManager.TrackEvent("Purchased Hat: " + GetNameForHatId(id));
      Debug.Log("Purchasing Hat[" + id + "]: " + GetNameForHatId(id));
      // Writing the HAT key is what makes Setup list this hat as unlocked the next time it runs.
      PlayerPrefs.SetInt("HAT" + id, 1);
      csGameManager.Player.ActivateHat(GetNameForHatId(id));
      csGameManager.PlaySound(csGameManager.sPurchase, Vector3.zero);
      isTapped = false;
      LoadingBG.Alpha = 0;
      csGameManager.DisplayMenu("PauseMenu");
    }
    else
    {
      isTapped = false;
      DisplayPurchaseDialogue();
    }
	  
	  ConfirmationId = -1;
  }

  /// <summary>
  /// Same flow as PurchaseItem for the buy-all card at 1000 crystals; a purchase sets HAT1 through
  /// HAT14 to 1.
  /// </summary>
  IEnumerator PurchaseAllItems(int id)
  {
    isTapped = true;
    LoadingBG.Alpha = 0.85f;

    SelrolinGUIInterpolation.InterpolateGUI(Containers[id], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(Containers[id].Scale, 0f, 0f), new Vector3(Containers[id].Scale, 0, 0), 2f);
    csGameManager.PlaySound(csGameManager.sPurchase, Vector3.zero);

    float startT = Time.realtimeSinceStartup;

    while ((Time.realtimeSinceStartup - startT) < 0.4f)
    {
      yield return null;
    }

    if (csGameManager.PlayerCrystals >= 1000)
    {
      csGameManager.PlayerCrystalsSpent += 1000;
      UpdateCurrencyCounter();
      StartCoroutine("AnimateCurrencyCounter");
      Debug.Log("Purchasing All Hats");
      for(int i = 1; i <= 14; i++)
      {
        PlayerPrefs.SetInt("HAT" + i, 1);
      }
      csGameManager.PlaySound(csGameManager.sPurchase, Vector3.zero);
      isTapped = false;
      LoadingBG.Alpha = 0;
      // Switches to "NONE" and then back to "CustomizationMenu"; Setup reads the HAT keys when it
      // builds the cards, so the locked look changes only once it runs again.
      csGameManager.DisplayMenu("NONE");
      csGameManager.DisplayMenu("CustomizationMenu");
    }
    else
    {
      isTapped = false;
      DisplayPurchaseDialogue();
    }
  }

  /// <summary>
  /// Overload with no argument shows the out-of-crystals text.
  /// </summary>
  public void DisplayPurchaseDialogue()
  {
    DisplayPurchaseDialogue(false);
  }

  /// <summary>
  /// Shows the crystal dialogue over a darkened menu. It first resets every dialogue sprite through
  /// DisablePurchaseDialogue, picks the text rect by isContainer, places the text, critter and buy
  /// button around the screen center, then fades and scales them in.
  /// </summary>
  public void DisplayPurchaseDialogue(bool isContainer)
  {
    DisablePurchaseDialogue();

    float w = Screen.width;
    float h = Screen.height;
    float hw = w * 0.5f; // half width
    float hh = h * 0.5f; // half height

    float mx = GUIAtlas.AspectMod.x;
    float my = GUIAtlas.AspectMod.y;

    LoadingBG.Alpha = 0.85f;
    ActiveDialogue = true;

    PP_BuyButton.Alpha = 1f;

    if (isContainer)
    {
      PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_NeedMoreCrystals);
    }
    else
    {
      PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_YouAreOutOfCrystals);
    }

    // The text sits 20 units below center, the critter 132 above and the buy button 140 below.
    PurchaseDialogue.ScreenPosition = new Rect(hw - PurchaseDialogue.TexturePosition.width * 0.5f * mx, hh - (PurchaseDialogue.TexturePosition.height * 0.5f - 20f) * my, PurchaseDialogue.TexturePosition.width * mx, PurchaseDialogue.TexturePosition.height * my);

    //Sprite Resets + Redraw
    PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_OutofMoneyCritter);
    PP_BuyButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_BuyMoreNowButton);

    PP_TCB.ScreenPosition = new Rect(hw - PP_TCB.TexturePosition.width * 0.5f * mx, hh - (PP_TCB.TexturePosition.height * 0.5f + 132f) * my, PP_TCB.TexturePosition.width * mx, PP_TCB.TexturePosition.height * my);
    PP_BuyButton.ScreenPosition = new Rect(hw - PP_BuyButton.TexturePosition.width * 0.5f * mx, hh - (PP_BuyButton.TexturePosition.height * 0.5f - 140f) * my, PP_BuyButton.TexturePosition.width * mx, PP_BuyButton.TexturePosition.height * my);


    SelrolinGUIInterpolation.InterpolateGUI(PurchaseDialogue, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1f, 0, 0), 0.3f);
    SelrolinGUIInterpolation.InterpolateGUI(PP_TCB, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1f, 0, 0), 0.2f);
    // The buy button grows from scale 0 with an elastic ease over 1.2 s; taps are tested against
    // the full-size ScreenPosition set above.
    SelrolinGUIInterpolation.InterpolateGUI(PP_BuyButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1f, 0, 0), 1.2f);
    PurchasePanel.AnimateAlpha(1f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
  }

  /// <summary>
  /// Hides every dialogue sprite by alpha, and the buttons also by scale; it removes the darkening
  /// and clears ActiveDialogue so card input resumes.
  /// </summary>
  public void DisablePurchaseDialogue()
  {
    LoadingBG.Alpha = 0;
    ActiveDialogue = false;

    PP_TCB.Alpha = 0;
    PP_BuyButton.Scale = 0f;
    PP_BuyButton.Alpha = 0f;
    PP_CancelButton.Scale = 0f;
    PP_CancelButton.Alpha = 0f;
    PurchasePanel.SetAlpha(0);
    PurchaseDialogue.Alpha = 0f;
  }

  // Static Getters

  public static string GetPriceForListing(int id)
  {
    // Hats 13 to 15 list at "C 0"; every other id, including 998 whose price is hidden, lists at
    // "C 200". This only sets the label, and PurchaseItem checks and charges 200 on its own.
    switch(id)
    {
      case 13:
        return "C 0";
      case 14:
        return "C 0";
      case 15:
        return "C 0";
      default:
        return "C 200";
    }
  }

  /// <summary>
  /// Maps ids to the names passed to ActivateHat and compared with csGameManager.ActiveHat; 998 is
  /// not listed and returns "Unknown", as does any unmapped id.
  /// </summary>
  public static string GetNameForHatId(int id)
  {
    switch(id)
	{
    case 1:
      return "Clown";
    case 2:
      return "Cowboy";
    case 3:
      return "Fire";
    case 4:
      return "Fruit";
    case 5:
      return "Hazmat";
    case 6:
      return "Headphones";
    case 7:
      return "Kilowatt";
    case 8:
      return "Nerd";
    case 9:
      return "Ninja";
    case 10:
      return "Tophat";
    case 11:
      return "Viking";
    case 12:
      return "Winged";
    case 13:
      return "Ninjette";
    case 14:
      return "Brutus";
    case 15:
      return "Santa";
	  case 16:
	    return "Pirate";
	  case 17:
	    return "Goggles";
	  case 999:
      return "All Hats";
    default:
      return "Unknown";
    }
  }

  /// <summary>
  /// Ids 998 and 999 always show the owned background; other ids depend on their HAT key.
  /// </summary>
  public static Rect GetContainerRectForCustomization(int id)
  {
    if(id == 999 || id == 998)
    {
      return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemPurchased);
    }
    if(PlayerPrefs.GetInt("HAT" + id) == 1)
    {
      return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemPurchased);
    }

    return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemLocked);
  }

  /// <summary>
  /// Ids 16 and 17 return HUD atlas rects; any unlisted id falls back to the helmet art used by
  /// 998.
  /// </summary>
  public static Rect GetLogoRectForCustomization(int id)
  {
    switch(id)
	{
	  case 1:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_JesterIllusCut);
	  case 2:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_CowboyIllusCut);
	  case 3:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_FiremanIllusCut);
	  case 4:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_FruitBasketIllusCut);
	  case 5:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HazmatIllusCut);
	  case 6:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_McCritterIllusCut);
	  case 7:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_KilowattIllusCut);
	  case 8:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ScientistIllusCut);
	  case 9:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_NinjaIllusCut);
	  case 10:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_TopHatIllusCut);
	  case 11:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_VikingHelmetIllusCut);
	  case 12:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HermesIllusCut);
	  case 13:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_NinjetteIllusCut);
	  case 14:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_BrutusIllusCut);
	  case 15:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_SantaIllusCut);
	  case 16:
	    return new Rect(GUIAtlas.HUDAtlas_GRAPHIC_PirateIllusCut);
	  case 17:
	    return new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GogglesIllusCut);
      case 998:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HelmetIllusCut);
	  case 999:
		return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_BuyAllIllusCut);
      default:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HelmetIllusCut);
    }
  }

  /// <summary>
  /// Each hat shows either the music or the shield icon; 998, 999 and unknown ids get an empty
  /// rect.
  /// </summary>
  public static Rect GetTypeRectForCustomization(int id)
  {
    switch (id)
    {
      case 1:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
      case 2:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
      case 3:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
      case 4:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
      case 5:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
      case 6:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
      case 7:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
      case 8:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
      case 9:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
      case 10:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
      case 11:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
      case 12:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
      case 13:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
      case 14:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
      case 15:
        return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
	  case 16:
		return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
	  case 17:
		return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
      default:
        return new Rect(0f, 0f, 0f, 0f);
    }
  }

  /// <summary>
  /// As with the logos, ids 16 and 17 come from the HUD atlas, and unlisted ids get an empty rect
  /// so nothing is drawn.
  /// </summary>
  public static Rect GetTitleRectForCustomization(int id)
  {
    switch(id)
    {
      case 1:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Jester);
      case 2:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Cowboy);
      case 3:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Fireman);
      case 4:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_FruitBasket);
      case 5:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Hazmat);
      case 6:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_McCritter);
      case 7:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Kilowatt);
      case 8:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Scientist);
      case 9:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Ninja);
      case 10:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_TopHat);
      case 11:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Viking);
      case 12:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Hermes);
      case 13:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Ninjette);
      case 14:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Brutus);
      case 15:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Santa);
	  case 16:
	    return new Rect(GUIAtlas.HUDAtlas_TEXT_Pirate);
	  case 17:
	    return new Rect(GUIAtlas.HUDAtlas_TEXT_Goggles);
	  case 998:
		return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Helmet);
	  case 999:
		return new Rect(GUIAtlas.CustomizationAtlas_TEXT_BuyAll);
      default:
        return new Rect(0f, 0f, 0f, 0f);
    }
  }

  /// <summary>
  /// Description rects follow the same id mapping and atlas split as the titles.
  /// </summary>
  public static Rect GetDescriptionRectForCustomization(int id)
  {
    switch(id)
    {
      case 1:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ClassClown);
      case 2:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_CountryWestern);
      case 3:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ProtectAgainstFire);
      case 4:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_HaveTropicalTime);
      case 5:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ProtectAgainstOoze);
      case 6:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_GrooveBeat);
      case 7:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ProtectAgainstLasers);
      case 8:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_MakeFriendsScientists);
      case 9:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_BeStealthy);
      case 10:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ShowcaseClassicStyle);
      case 11:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_FeelThunder);
      case 12:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_MoveFaster);
      case 13:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_NinjetteDesc);
      case 14:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_BrutusDesc);
      case 15:
        return new Rect(GUIAtlas.CustomizationAtlas_TEXT_SantaDesc);
	  case 16:
	    return new Rect(GUIAtlas.HUDAtlas_TEXT_PirateDesc);
	  case 17:
	    return new Rect(GUIAtlas.HUDAtlas_TEXT_GogglesDesc);
	  case 998:
		return new Rect(GUIAtlas.CustomizationAtlas_TEXT_HelmetDesc);
	  case 999:
		return new Rect(GUIAtlas.CustomizationAtlas_TEXT_BuyAllOutfits);
      default:
        return new Rect(0f, 0f, 0f, 0f);
    }
  }

}
