/*
 * Runs a horizontally scrolling store screen of four crystal packs, drawn as sprites on a single
 * layer. Setup builds every sprite and label from language-specific atlases, Redraw and
 * UpdateIcons place them, and Close removes the layers. Awake starts a coroutine that, at the end
 * of each frame, reads the primary button and turns drags into the shared TouchX scroll offset. It
 * then eases that offset to the nearest page and lays the pages out again. Taps hit either the
 * back button or the centred pack, and the purchase callbacks set the dialogue state, credit
 * crystals and refresh the counter. Most state lives in static fields, so Setup has to run before
 * the coroutine or the callbacks touch the sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class StoreMenu : MonoBehaviour
{
    public static Sprite BG;
    public static Sprite ButtonBack;
    public static Sprite TitleStore;
    public static Sprite TitleCritter;
    public static Sprite TitleEscape;
    public static Sprite Loading;
    public static Sprite LoadingBG;
    public static Sprite LuminContainer;
    public static Sprite MobaCoinStore;
    public static TextLabel CurrencyCounter;
    public static TextLabel MobaCointer;
    public static Sprite HelpText;

    /// <summary>
    /// Number of store pages; every per-page dictionary is filled with keys 0 to TotalPages - 1,
    /// while listings use ids 1 to TotalPages.
    /// </summary>
    public static int TotalPages = 4;
    /// <summary>
    /// Fraction of the screen width used as one page's width, both for spacing the packs and for
    /// scroll snapping; on a 1000 pixel wide screen a page is 450 pixels.
    /// </summary>
    public static float dMod = 0.45f;
    /// <summary>
    /// Per-page sprites and labels keyed by page index, all filled in Setup.
    /// </summary>
    public static Dictionary<int, TextLabel> Prices;
    public static Dictionary<int, Sprite> Containers;
    public static Dictionary<int, Sprite> PriceContainers;
    public static Dictionary<int, Sprite> NoAdMarkers;
    public static StoreMenu StoreMenuInstance;
    /// <summary>
    /// Index of the page nearest the centre, computed as round(|TouchX| / page width); DoClick uses
    /// it to pick which container a tap can buy.
    /// </summary>
    public static float activePage = 0f;
    /// <summary>
    /// Horizontal scroll offset in pixels: zero at the first page and negative further along, so
    /// page n rests at -n times the page width.
    /// </summary>
    public static float TouchX;
    /// <summary>
    /// Sign of the last drag step: 1 when the finger moved left (scrolling forward) and -1 when it
    /// moved right; DoUpdate uses it to choose the snap direction.
    /// </summary>
    public static float TouchXAccel;
    public static float lastDistance;
    /// <summary>
    /// True while a drag is in progress; DoUpdate suspends easing until the button is released.
    /// </summary>
    public static bool Holding;
    /// <summary>
    /// Seconds of real time the button has been held over consecutive frames; dragging starts only
    /// after this passes 0.05.
    /// </summary>
    public static float HoldCounter;
    /// <summary>
    /// Real time of the previous hold step, used to accumulate HoldCounter.
    /// </summary>
    public static float LastHoldTime;

    /// <summary>
    /// Layer index returned by AddLayer in Setup; ShowPurchaseDialogue later pushes its backdrop
    /// onto it.
    /// </summary>
    public static int mLoadingLayer;
    /// <summary>
    /// While true, drags and purchase taps are ignored, and the next tap release only dismisses the
    /// dialogue (unless CannotSkipDialogue is set).
    /// </summary>
    public static bool ShowingErrorPanel = false;
    /// <summary>
    /// While true, DoClick is skipped entirely; Setup and every purchase callback clear it.
    /// </summary>
    public static bool IsMakingPurchase = false;
    /// <summary>
    /// Set by ShowPurchaseDialogue; while true, neither a tap release nor an alert button closes
    /// the dialogue.
    /// </summary>
    public static bool CannotSkipDialogue = false;

    protected bool introStep1Done;
    protected bool introStep2Done;
    protected bool introStep3Done;
    protected bool showingHelp;

    protected float startTime;
    /// <summary>
    /// Top-left-origin positions of the press, the release and the previous frame's pointer.
    /// </summary>
    protected Vector2 mouseDown;
    protected Vector2 mouseUp;
    protected Vector2 mouseHold;

    public static float TimeStarted;

    /// <summary>
    /// Primary button state for the previous and the current frame; together they distinguish a
    /// press, a hold and a release.
    /// </summary>
    protected bool mouseDownLastFrame;
    protected bool mouseDownThisFrame;
    /// <summary>
    /// BackHit checks these flags in the order pause, customization, level select, and clears the
    /// one it uses.
    /// </summary>
    public static bool ReturnToPauseMenu = false;
    public static bool ReturnToCustomizationMenu = false;
    public static bool ReturnToLevelSelectMenu = false;

    /// <summary>
    /// Kept from Setup so ShowPurchaseDialogue can build its backdrop from the same atlas.
    /// </summary>
    private static Material mTitleAtlas;

    /// <summary>
    /// Discards every existing layer, then builds the whole store on one new layer and returns its
    /// index. Sprites are pushed in creation order: background, titles, crystal panel and counter;
    /// then, for each page, a container, price panel, price label and no-ads marker; and last, the
    /// back button and help text. Atlas paths embed csGameManager.CurrentLanguage twice, once as
    /// the folder and once as the file suffix. The dialogue flags are cleared so a flag left set
    /// earlier does not block input.
    /// </summary>
    public static int Setup()
    {
        SpriteCollection.RemoveLayers();
        Material atlasBG = Resources.Load("GUI/Materials/Backgrounds/mStoreBG") as Material;
        mTitleAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mTitleAtlas_" + csGameManager.CurrentLanguage) as Material;
        Material mAboutAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mAboutAtlas_" + csGameManager.CurrentLanguage) as Material;
        Material StoreAtlas = Resources.Load("GUI/Materials/" + csGameManager.CurrentLanguage + "/mStoreAtlas_" + csGameManager.CurrentLanguage) as Material;

        int layer = SpriteCollection.AddLayer();
        mLoadingLayer = layer;
        ShowingErrorPanel = false;
        IsMakingPurchase = false;

        //CRITTER TITLE
        BG = new Sprite(atlasBG);
        SpriteCollection.PushBack(layer, BG);
        BG.TexturePosition = new Rect(0, 0, 1024, 1024);

        TitleStore = new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(layer, TitleStore);
        TitleStore.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_Store);

        TitleCritter = new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(layer, TitleCritter);
        TitleCritter.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_CritterTitle);

        TitleEscape = new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(layer, TitleEscape);
        TitleEscape.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_EscapeTitle);

        LuminContainer = new Sprite(mAboutAtlas);
        SpriteCollection.PushBack(layer, LuminContainer);
        LuminContainer.TexturePosition = GUIAtlas.AboutAtlas_GRAPHIC_CrystalBGPanel;

        CurrencyCounter = new TextLabel(layer, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_Teal);
        CurrencyCounter.SetText("P" + csGameManager.PlayerCrystals.ToString());

        Containers = new Dictionary<int, Sprite>();
        PriceContainers = new Dictionary<int, Sprite>();
        Prices = new Dictionary<int, TextLabel>();
        NoAdMarkers = new Dictionary<int, Sprite>();

        // Pages are 0-based but listings are 1-based, so page i shows the price of listing i + 1:
        // page 0 gets listing 1 at $0.99 and page 3 gets listing 4 at $9.99. The switch picks
        // container art by page index, and any index not listed falls to the first design.
        for (int i = 0; i < TotalPages; i++)
        {
            Sprite tempContainer = new Sprite(StoreAtlas);
            SpriteCollection.PushBack(layer, tempContainer);

            switch (i)
            {
                case 3:
                    tempContainer.TexturePosition = new Rect(GUIAtlas.StoreAtlas_GRAPHIC_StoreButton500);
                    break;
                case 2:
                    tempContainer.TexturePosition = new Rect(GUIAtlas.StoreAtlas_GRAPHIC_StoreButton100);
                    break;
                case 1:
                    tempContainer.TexturePosition = new Rect(GUIAtlas.StoreAtlas_GRAPHIC_StoreButton25);
                    break;
                default:
                    tempContainer.TexturePosition = new Rect(GUIAtlas.StoreAtlas_GRAPHIC_StoreButton10);
                    break;
            }

            Containers.Add(i, tempContainer);

            Sprite tempPriceContainer = new Sprite(mAboutAtlas);
            SpriteCollection.PushBack(layer, tempPriceContainer);
            tempPriceContainer.TexturePosition = new Rect(GUIAtlas.AboutAtlas_GRAPHIC_CrystalBGPanel);
            tempPriceContainer.Scale = 1.3f;
            PriceContainers.Add(i, tempPriceContainer);

            TextLabel tempPriceLabel = new TextLabel(layer, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_BlueGradient);
            // Negative kerning packs the price digits two atlas pixels tighter than their glyph
            // widths.
            tempPriceLabel.Kerning = -2;
            tempPriceLabel.SetText(GetPriceForListing(i + 1));
            Prices.Add(i, tempPriceLabel);

            Sprite tempAdMarker = new Sprite(mTitleAtlas);
            SpriteCollection.PushBack(layer, tempAdMarker);
            tempAdMarker.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_NoAdMarker);
            NoAdMarkers.Add(i, tempAdMarker);
        }

        ButtonBack = new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(layer, ButtonBack);
        ButtonBack.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton);

        HelpText = new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(layer, HelpText);
        HelpText.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_TheseCrystalsFromPauseMenu);

        // Start time for the store-duration event that Close reports.
        TimeStarted = Time.time;

        // A zero offset is treated as unset, so the view opens one page in, at TouchX = -page
        // width; a non-zero offset left from an earlier visit is kept. activePage is computed here
        // against the full screen width, and DoUpdate recomputes it against the page width on the
        // next frame.
        if (TouchX == 0) TouchX = (-Screen.width * dMod);
        activePage = Mathf.Round(Mathf.Abs(TouchX) / Screen.width);
        Holding = false;

        Redraw(Screen.width, Screen.height);

        return layer;
    }

    /// <summary>
    /// Lays out the fixed elements for the given size, scaling every texture size and pixel offset
    /// by GUIAtlas.AspectMod. Rects use a top-left origin, so bottom-anchored items subtract from
    /// the height: the back button is centred 65 scaled units in from the left and bottom edges,
    /// and the crystal panel's bottom sits 20 scaled units above the screen bottom. The two title
    /// halves sit 20 scaled units either side of the centre. The method ends by placing the pages
    /// and the counter.
    /// </summary>
    public static void Redraw(int screenWidth, int screenHeight)
    {
        float vWidth = screenWidth;
        float vHeight = screenHeight;

        float halfScreenWidth = vWidth * 0.5f;

        float modX = GUIAtlas.AspectMod.x;
        float modY = GUIAtlas.AspectMod.y;

        BG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);

        LuminContainer.ScreenPosition = new Rect(halfScreenWidth - LuminContainer.TexturePosition.width * 0.5f * modX, vHeight - (LuminContainer.TexturePosition.height + 20) * modY, LuminContainer.TexturePosition.width * modX, LuminContainer.TexturePosition.height * modY);

        TitleCritter.ScreenPosition = new Rect(halfScreenWidth - (TitleCritter.TexturePosition.width + 20) * modX, 25 * modY, TitleCritter.TexturePosition.width * modX, TitleCritter.TexturePosition.height * modY);

        TitleEscape.ScreenPosition = new Rect(halfScreenWidth + 20 * modX, 25 * modY, TitleEscape.TexturePosition.width * modX, TitleEscape.TexturePosition.height * modY);

        TitleStore.ScreenPosition = new Rect(halfScreenWidth + 280 * modX, 10 * modY, TitleStore.TexturePosition.width * modX, TitleStore.TexturePosition.height * modY);

        ButtonBack.ScreenPosition = new Rect((65f - ButtonBack.TexturePosition.width * 0.5f) * modX, vHeight - (65f + ButtonBack.TexturePosition.height * 0.5f) * modY, ButtonBack.TexturePosition.width * modX, ButtonBack.TexturePosition.height * modY);

        HelpText.ScreenPosition = new Rect(halfScreenWidth - HelpText.TexturePosition.width * 0.5f * modX, 150 * modY, HelpText.TexturePosition.width * modX, HelpText.TexturePosition.height * modY);

        UpdateIcons();
        UpdateCurrencyCounter();
    }

    /// <summary>
    /// Places the pages along a strip that moves with TouchX: page i's centre is TouchX + i * page
    /// width from the screen centre. On a 1000 pixel screen with TouchX = -450, page 1 is centred,
    /// page 0 is 450 pixels left and page 2 is 450 pixels right. Containers, panels and markers
    /// fade as 1 - 1.5 * offset / screen width, and prices fade twice as fast. So 450 pixels away,
    /// a pack has alpha 0.325 and its price -0.35, which is below zero.
    /// </summary>
    public static void UpdateIcons()
    {
        float cWidth = Screen.width;
        float cHalfScreenWidth = cWidth * dMod;
        float cHeight = Screen.height;

        float xPos = cWidth * 0.5f;
        float yPos = cHeight * 0.5f;

        float modX = GUIAtlas.AspectMod.x;
        float modY = GUIAtlas.AspectMod.y;

        for (int i = 0; i < TotalPages; i++)
        {
            float tempX = TouchX + (cHalfScreenWidth) * i;

            // The price label and its panel are both centred 200 scaled units below the screen
            // centre, so the digits sit inside the panel; the container is centred 37.5 scaled
            // units below the centre.
            Prices[i].SetPosition(new Rect(tempX + xPos - (Prices[i].TotalWidth * 0.5f) * modX, yPos - (Prices[i].TotalHeight * 0.5f - 200) * modY, 0, 0));
            Containers[i].ScreenPosition = new Rect(tempX + xPos - Containers[i].TexturePosition.width * modX * 0.5f, yPos - (Containers[i].TexturePosition.height - 75f) * modY * 0.5f, Containers[i].TexturePosition.width * modX, Containers[i].TexturePosition.height * modY);
            PriceContainers[i].ScreenPosition = new Rect(tempX + xPos - PriceContainers[i].TexturePosition.width * modX * 0.5f, yPos - (PriceContainers[i].TexturePosition.height - 400f) * modY * 0.5f, PriceContainers[i].TexturePosition.width * modX, PriceContainers[i].TexturePosition.height * modY);

            // The no-ads marker is drawn only while the FLE_uniquePayingUser flag is 0; once a
            // purchase sets it to 1, the marker collapses to an empty rect.
            if (PreviewLabs.PlayerPrefs.GetInt("FLE_uniquePayingUser") == 0)
            {
                NoAdMarkers[i].ScreenPosition = new Rect(tempX + xPos - (NoAdMarkers[i].TexturePosition.width * 0.5f + 120f) * modX, yPos - (NoAdMarkers[i].TexturePosition.height * 0.5f + 75f) * modY, NoAdMarkers[i].TexturePosition.width * modX, NoAdMarkers[i].TexturePosition.height * modY);
            }
            else {

                NoAdMarkers[i].ScreenPosition = new Rect(0f, 0f, 0f, 0f);
            }

            float alphaEffect = 1.0f - Mathf.Abs(tempX / Screen.width) * 1.5f;
            float textEffect = 1.0f - Mathf.Abs(tempX / Screen.width) * 3f;
            
            Prices[i].SetAlpha(textEffect);
            NoAdMarkers[i].Alpha = alphaEffect;
            Containers[i].Alpha = alphaEffect;
            PriceContainers[i].Alpha = alphaEffect;
        }
    }

    /// <summary>
    /// Sets the text first because its new width drives the centring. The counter is centred
    /// horizontally with its bottom 27 scaled units above the screen bottom; TotalWidth and
    /// TotalHeight are unscaled, hence the AspectMod factors.
    /// </summary>
    public static void UpdateCurrencyCounter()
    {
        CurrencyCounter.SetText("P" + csGameManager.PlayerCrystals.ToString());
        CurrencyCounter.SetPosition(new Rect(Screen.width * 0.5f - CurrencyCounter.TotalWidth * 0.5f * GUIAtlas.AspectMod.x, Screen.height - (CurrencyCounter.TotalHeight + 27f) * GUIAtlas.AspectMod.y, 0, 0));
    }

    public static void Close()
    {
        // The backdrop reference is dropped before the layers go, so a later ShowPurchaseDialogue
        // skips removing it from a layer that no longer exists.
        LoadingBG = null;
        SpriteCollection.RemoveLayers();

        csGameManager.TrackEvent("Time Logged In Store", Time.time - TimeStarted, true);
    }

    public static void ResetPositions()
    {
        // Returns the scroll to the first page; because Setup treats a zero TouchX as unset, the
        // next Setup still opens one page in.
        activePage = 0f;
        TouchX = 0;
    }

    void Awake()
    {
        // Publishes this component as the shared instance and starts the per-frame input loop;
        // lastTime is seeded so the first easing step uses a small time delta.
        StoreMenuInstance = this;
        startTime = 0;

        StartCoroutine(CoroutineUpdate());

        lastTime = Time.realtimeSinceStartup;
    }

    void Start()
    { }

    void Destroy()
    {
        UnityEngine.Debug.Log("StoreMenu Instance was destroyed");
    }

    /// <summary>
    /// Starts false, so the first completed purchase does not animate; after that
    /// OnPurchaseCompleted sets it true every time, so later purchases do animate. The coroutine's
    /// reset to false runs before that assignment.
    /// </summary>
    public static bool AnimateCurrency = false;

    /// <summary>
    /// Pops the counter by scaling it to 2 while fading it to 0 over 0.5 s. It then waits 0.6 s of
    /// unscaled real time, a little longer than the tweens, and snaps scale and alpha back to 1.
    /// </summary>
    private System.Collections.IEnumerator AnimateCurrencyCounter()
    {
        AnimateCurrency = false;

        CurrencyCounter.AnimateScale(2, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
        CurrencyCounter.AnimateAlpha(0, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);

        float a = Time.realtimeSinceStartup;
        float b = Time.realtimeSinceStartup - a;

        while (b < 0.6f)
        {
            b = Time.realtimeSinceStartup - a;
            yield return null;
        }

        CurrencyCounter.SetScale(1);
        CurrencyCounter.SetAlpha(1);
    }

    //=================================================================================//
    // STORE CALLBACKS
    //=================================================================================//
    public void OnPurchaseCancelled(string productId, string payload)
    {
        // ShowPurchaseDialogue creates the backdrop at alpha 0.85, and the next line hides it at
        // once; ShowingErrorPanel stays true until a tap release or an alert button clears it.
        // Clearing the other two flags lets DoClick run again and lets that dismissal work.
        ShowPurchaseDialogue("Transaction Cancelled", "Did not purchase item.");
        StoreMenu.LoadingBG.Alpha = 0;
        IsMakingPurchase = false;
        CannotSkipDialogue = false;
    }

    /// <summary>
    /// Handled the same way as a cancellation, with a failure message.
    /// </summary>
    public void OnPurchaseFailed(string productId, string payload)
    {
        ShowPurchaseDialogue("Transaction Failed", "Please try again later.");
        StoreMenu.LoadingBG.Alpha = 0;
        IsMakingPurchase = false;
        CannotSkipDialogue = false;
    }

    /// <summary>
    /// Credits a finished purchase: logs two tracking events, sets the dialogue state, and marks
    /// the player as paying on the first purchase. It then adds the crystal count matched from the
    /// product id to PlayerCrystalsPurchased; an id not listed in the switch adds 0. The counter
    /// and pages are refreshed afterwards, which also hides the no-ads markers now that the flag is
    /// 1.
    /// </summary>
    public void OnPurchaseCompleted(string productId, string payload)
    {
        Debug.Log("Purchase Complete: " + productId);
        csGameManager.TrackEvent("Purchased[Android - Google]: " + productId, true);
        csGameManager.TrackEvent("Purchased: " + productId, true);

        ShowPurchaseDialogue("Congratulations", "You have purchased " + GetNameForListing(productId));

        if (PreviewLabs.PlayerPrefs.GetInt("FLE_uniquePayingUser") == 0)
		{
			PreviewLabs.PlayerPrefs.SetInt("FLE_uniquePayingUser", 1);
            csGameManager.TrackEvent("FLE_uniquePayingUser");
		}

        Dictionary<string, string> flurryAppEvent = new Dictionary<string, string> { { "IAP", productId } };

        int amount = 0;

        switch (productId)
        {
            case "torlanex.csGameManager.200crystals":
                amount = 200;
                break;
            case "torlanex.csGameManager.500crystals":
                amount = 500;
                break;
            case "torlanex.csGameManager.2000crystals":
                amount = 2000;
                break;
            case "torlanex.csGameManager.5000crystals":
                amount = 5000;
                break;
            case "android.test.purchased":
                amount = 1;
                break;
        }

        StoreMenu.LoadingBG.Alpha = 0;
        IsMakingPurchase = false;
        CannotSkipDialogue = false;

        csGameManager.PlayerCrystalsPurchased += amount;
        UpdateCurrencyCounter();
        UpdateIcons();

        if (AnimateCurrency)
        {
            StartCoroutine("AnimateCurrencyCounter");
        }

        AnimateCurrency = true;
    }
    //=================================================================================//

    private void AlertButtonClicked(string text)
    {
        // Closes the dialogue state and hides the backdrop unless the dialogue was marked
        // unskippable; the cancel handler below does the same.
        if (!CannotSkipDialogue)
        {
            ShowingErrorPanel = false;
            if (LoadingBG != null) LoadingBG.Alpha = 0;
        }
    }

    private void AlertButtonCanceled()
    {
        if (!CannotSkipDialogue)
        {
            ShowingErrorPanel = false;
            if (LoadingBG != null) LoadingBG.Alpha = 0;
        }
    }

    public static void ShowPurchaseDialogue(string title, string msg)
    {
        ShowPurchaseDialogue(title, msg, false);
    }

    /// <summary>
    /// Enters the dialogue state and puts a black backdrop, at 0.85 alpha over the full screen, on
    /// the store layer. Any previous backdrop is removed from that layer first, so repeated calls
    /// leave only one.
    /// </summary>
    public static void ShowPurchaseDialogue(string title, string msg, bool notSkippable)
    {
        ShowingErrorPanel = true;
        CannotSkipDialogue = notSkippable;

        if (LoadingBG != null)
        {
            SpriteCollection.Remove(mLoadingLayer, LoadingBG);
        }

        // The reference is cleared after removal, so every call creates a new sprite and pushes it
        // to the end of the layer.
        LoadingBG = null;
        if (LoadingBG == null)
        {
            LoadingBG = new Sprite(mTitleAtlas);
            SpriteCollection.PushBack(mLoadingLayer, LoadingBG);
        }

        LoadingBG.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
        LoadingBG.ScreenPosition = new Rect(0, 0, Screen.width, Screen.height);
        LoadingBG.Alpha = 0.85f;
    }

    /// <summary>
    /// Real time of the previous DoUpdate, used as the time step for scroll easing.
    /// </summary>
    protected float lastTime;

    /// <summary>
    /// Runs for the component's lifetime, once per frame after rendering: input and scrolling
    /// first, then the intro timer.
    /// </summary>
    private System.Collections.IEnumerator CoroutineUpdate()
    {
        while (true)
        {
            // our first concern after checking for input is to apply Touch X
            yield return new WaitForEndOfFrame();
            DoUpdate();

            HandleIntroAnimations();
        }
    }

    /// <summary>
    /// Reads input, then eases TouchX toward a page boundary when not dragging. move = (-TouchX)
    /// mod page width is how far the view is past the last boundary, and a positive move pulls
    /// TouchX back toward that page. It is flipped to -(width - move), heading for the next page
    /// instead, in two cases: a forward drag went past 20% (except on the last page), or a backward
    /// drag stopped within 20% of the next page. Example with width 450: TouchX = -600 gives move
    /// 150, which is over 90, so a forward drag turns it into -300 and the view moves on to -900.
    /// </summary>
    private void DoUpdate()
    {
        // An Escape or Menu key press skips the whole frame's input and easing.
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        { return; }

        if (UnityEngine.Input.GetKeyDown(KeyCode.Menu))
        { return; }

        mouseDownThisFrame = UnityEngine.Input.GetKey(KeyCode.Mouse0);

        // DoClick is skipped during a purchase, but the button state is still recorded below, so a
        // press held through the purchase is not seen as a new press afterwards.
        if (!IsMakingPurchase) DoClick();

        mouseDownLastFrame = mouseDownThisFrame;

        float width = Screen.width * dMod;
        float move = (-TouchX % (width));

        if (move > (width) * 0.2f && TouchXAccel > 0 && TouchX > ((TotalPages-1) * -width))
            move = (width - move) * -1f;
        if (move > (width) * 0.8f && TouchXAccel < 0)
            move = (width - move) * -1f;

        activePage = Mathf.Round(Mathf.Abs(TouchX) / width);

        if (!Holding)
        {
            // Each frame closes 5 * dt of the remaining distance, with dt in unscaled seconds;
            // once the distance is under a pixel, the offset snaps to an exact multiple of the
            // page width.
            TouchX += move * (Time.realtimeSinceStartup - lastTime) * 5f;

            if (Mathf.Abs(move) < 1f)
                TouchX = Mathf.Round(TouchX / width) * width;
        }

        // Pages are laid out again only while dragging or while the snap distance is still
        // changing.
        if (Holding || move != lastDistance) UpdateIcons();

        lastTime = Time.realtimeSinceStartup;
        lastDistance = move;
    }

    /// <summary>
    /// Turns the primary button state of the last two frames into drags and taps, flipping mouse y
    /// because sprite rects use a top-left origin. When the button is held over consecutive frames
    /// with no dialogue, HoldCounter accumulates, and past 0.05 s TouchX follows the frame's
    /// horizontal movement; otherwise the hold state resets. On release, a tap acts on the back
    /// button or the centred pack only if both the press and release points lie inside it; with a
    /// skippable dialogue showing, the release just dismisses it.
    /// </summary>
    public void DoClick()
    {
        float x = UnityEngine.Input.mousePosition.x;
        float y = Screen.height - UnityEngine.Input.mousePosition.y;

        if (mouseDownLastFrame && mouseDownThisFrame)
        {
            if (!ShowingErrorPanel)
            {
                if (HoldCounter > 0.05f)
                {
                    float width = Screen.width * dMod;
                    // dif is last frame's x minus this frame's, so a finger moving right gives a
                    // negative dif and raises TouchX toward the first page.
                    float dif = (mouseHold.x - x);
                    TouchX -= dif;

                    // The offset is clamped to 0.48 page before the first page and 0.48 page past
                    // the last, so round(|TouchX| / width) stays between 0 and TotalPages - 1.
                    // With width 450, the range is -1566 to 216, which gives pages 0 to 3.
                    if (TouchX > width * 0.48f)
                        TouchX = width * 0.48f;

                    if (TouchX < ((TotalPages - 0.52f) * width * -1))
                        TouchX = ((TotalPages - 0.52f) * width * -1);

                    if (dif > 0)
                        TouchXAccel = 1;
                    if (dif < 0)
                        TouchXAccel = -1;

                    Holding = true;
                }

                HoldCounter += Time.realtimeSinceStartup - LastHoldTime;
                LastHoldTime = Time.realtimeSinceStartup;
            }
        }
        else
        {
            HoldCounter = 0;
            Holding = false;
        }

        if (!mouseDownLastFrame && mouseDownThisFrame)
        {
            mouseHold = new Vector2(x, y);
            mouseDown = new Vector2(x, y);
            LastHoldTime = Time.realtimeSinceStartup;
        }

        if (mouseDownLastFrame && (!mouseDownThisFrame))
        {
            LastHoldTime = Time.realtimeSinceStartup;

            mouseUp = new Vector2(x, y);

            if (HoldCounter < 1)
            {
                if (!ShowingErrorPanel)
                {
                    if (ButtonBack.ScreenPosition.Contains(mouseDown) && ButtonBack.ScreenPosition.Contains(mouseUp))
                    {
                        StartCoroutine("BackHit");
                    }
                    else
                    {
                        // Only the centred page's container can be bought. The dialogue flag is
                        // raised first, so further taps and drags wait until it is dismissed, and
                        // the listing id passed on is 1-based.
                        int id = (int)Mathf.Round(activePage);

                        if (Containers[id].ScreenPosition.Contains(mouseDown))
                            if (Containers[id].ScreenPosition.Contains(mouseUp))
                            {
                                ShowingErrorPanel = true;

                                StartCoroutine(PurchaseItem(id + 1));
                            }
                    }
                }
                else if (!CannotSkipDialogue)
                {
                    ShowingErrorPanel = false;
                    if (LoadingBG != null) LoadingBG.Alpha = 0;
                }
            }
        }

        // The position is stored every frame, so the next frame's drag step covers one frame's
        // movement.
        mouseHold = new Vector2(x, y);
    }

    private IEnumerator BackHit()
    {
        // Plays the press feedback and waits 0.4 s of real time, then opens the menu the player
        // came from. One return flag is honoured and cleared per call, checked in the order pause,
        // customization, level select, with the start menu as the fallback.
        SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);
        csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
        float startTime = Time.realtimeSinceStartup;

        while ((Time.realtimeSinceStartup - startTime) < .4f)
        {
            yield return null;
        }

        if (ReturnToPauseMenu)
        {
            ReturnToPauseMenu = false;
            csGameManager.DisplayMenu("PauseMenu");
        }
        else if (ReturnToCustomizationMenu)
        {
            ReturnToCustomizationMenu = false;
            csGameManager.DisplayMenu("CustomizationMenu");
        }
        else if (ReturnToLevelSelectMenu)
        {
            ReturnToLevelSelectMenu = false;
            csGameManager.DisplayMenu("LevelSelect");
        }
        else
        {
            csGameManager.DisplayMenu("StartMenu");
        }
    }

    public void HandleIntroAnimations()
    {
        // Zero means not started, so the first call records the start time; introStep1Done is set
        // once 0.1 s have passed.
        if (startTime == 0) startTime = Time.realtimeSinceStartup;

        float elapsed = Time.realtimeSinceStartup - startTime;

        if (elapsed > 0.1f && !introStep1Done)
        {
            introStep1Done = true;
        }
    }

    private IEnumerator PurchaseItem(int id)
    {
        // The container's dictionary key is id - 1; the method plays its scale thump and the
        // purchase sound, then yields once.
        SelrolinGUIInterpolation.InterpolateGUI(Containers[id - 1], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2f);

        csGameManager.PlaySound(csGameManager.sPurchase, Vector3.zero);
        yield return new WaitForSeconds(0);
    }

    public static string GetAmountForListing(int id)
    {
        // The listing helpers map 1-based ids 1 to 4 to the four packs. Out-of-range ids fall back
        // to the 200 crystal pack here and in the int and product id versions, to "item" in
        // GetNameForId, and to "--" in GetDefaultPriceForListing.
        switch (id)
        {
            case 1:
                return "200";
            case 2:
                return "500";
            case 3:
                return "2000";
            case 4:
                return "5000";

            default:
                return "200";
        }
    }

    public static string GetNameForListing(string productId)
    {
        // Any product id not listed, such as the one OnPurchaseCompleted credits as 1 crystal,
        // gives "1 Crystal".
        switch (productId)
        {
            case "torlanex.csGameManager.200crystals":
                return "200 Crystals";
            case "torlanex.csGameManager.500crystals":
                return "500 Crystals";
            case "torlanex.csGameManager.2000crystals":
                return "2000 Crystals";
            case "torlanex.csGameManager.5000crystals":
                return "5000 Crystals";

            default:
                return "1 Crystal";
        }
    }

    public static string GetNameForId(int id)
    {
        switch (id)
        {
            case 1:
                return "200 Crystals";
            case 2:
                return "500 Crystals";
            case 3:
                return "2000 Crystals";
            case 4:
                return "5000 Crystals";

            default:
                return "item";
        }
    }

    public static int GetIntAmountForListing(int id)
    {
        switch (id)
        {
            case 1:
                return 200;
            case 2:
                return 500;
            case 3:
                return 2000;
            case 4:
                return 5000;

            default:
                return 200;
        }
    }

    public static string GetProductIdForListing(int id)
    {
        switch (id)
        {
            case 1:
                return "torlanex.csGameManager.200crystals";
            case 2:
                return "torlanex.csGameManager.500crystals";
            case 3:
                return "torlanex.csGameManager.2000crystals";
            case 4:
                return "torlanex.csGameManager.5000crystals";

            default:
                return "torlanex.csGameManager.200crystals";
        }
    }

    public static string GetDefaultPriceForListing(int id)
    {
        switch (id)
        {
            case 1:
                return "$0.99";
            case 2:
                return "$1.99";
            case 3:
                return "$4.99";
            case 4:
                return "$9.99";

            default:
                return "--";
        }
    }

    public static string GetPriceForListing(int id)
    {
        // Setup takes its displayed prices from here, which returns the fixed default price for
        // the id.
        return GetDefaultPriceForListing(id);
    }
}
