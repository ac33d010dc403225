/*
 * Drives the main menu scene by casting a ray from a controller transform each frame and, on a
 * touchpad press, acting on whichever "button"-tagged collider it hits. Hits can page the level
 * list, open tips, raise the crystal, toggle between the levels and shop panels, or start a
 * MazeLevel. Start fades the logo through HideLogo, which later shows the controller. Picking a
 * level calls ReadyToStart, which runs Load to fade in the loading art, lower the music and load
 * the "Loading" scene. The static m_Instance is how MazeLevel tiles reach this manager to add
 * stars and request loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour {

    public Sprite _Active, _Button;

    /// <summary>
    /// Which panel is showing; page swipes and arrows only work while it is levels, and the
    /// shopBoard hit flips it between levels and shop.
    /// </summary>
    public enum Panel_Type
    {
        none,
        levels,
        shop
    }

    public Transform canvas_1;
    public Transform canvas_2;
    public Transform mainCamera;
    
    /// <summary>
    /// Set once in Awake, so MazeLevel.Start can reach it because Awake runs before any Start.
    /// </summary>
    public static MainMenuManager m_Instance;
    public Transform page_1, page_2;
    /// <summary>
    /// Current level page, 1 or 2; NextPage only moves from 1 and LastPage only from 2.
    /// </summary>
    private int currentPage;

    public GameObject readyToStart;
    public TextMesh second;
    /// <summary>
    /// Set once the crystal has risen, so the rise can't run twice.
    /// </summary>
    bool isLift;

    public int totalStars;

    public GameObject loadingPage;
    public Animator levelAnimator;
    public SpriteRenderer colorLogo;
    public Text logoText;
    Color colorLogoColor;
    public SpriteRenderer loading;
    public SpriteRenderer logo;

    public bool isCountingDown;
    public float countDownTimer;

    public GameObject crystal;
    public TextMesh tutorialText;
    public GameObject tapTutorial;
    public GameObject swipeTutorial;
    public GameObject tipBoard;
    public GameObject tapAnim;
    public GameObject swipeAnim;
    public GameObject animBoard;

    public GameObject shopIcon;
    public GameObject levelsIcon;

    public Transform levels;
    public Transform shop;

    public Transform root;

    public Panel_Type current_Panel;

    /// <summary>
    /// When true a back press quits the app; it is false only while the tip animations are open,
    /// when back closes them instead.
    /// </summary>
    bool isQuit;

    public LockManager lockManager_1;
    public LockManager lockManager_2;
    public LockManager lockManager_3;

    public Transform m_ControllerT;

    public GameObject Arrow1;
    public GameObject Arrow2;

    /// <summary>
    /// Starts with the controller hidden, the levels panel showing and page 1 selected, so only
    /// Arrow2 (forward) is visible.
    /// </summary>
    void Start()
    {
        Arrow1.SetActive(false);
        Arrow2.SetActive(true);

        isQuit = true;
        m_ControllerT.gameObject.SetActive(false);
        current_Panel = Panel_Type.levels;
        levelsIcon._SetActiveRecursively(false);
        shop.gameObject._SetActiveRecursively(false);
        tapAnim._SetActiveRecursively(false);
        swipeAnim._SetActiveRecursively(false);
        animBoard._SetActiveRecursively(false);

        colorLogoColor = colorLogo.color;
        StartCoroutine("HideLogo");

        // A nonzero lastLevel skips the logo and raises the crystal at once; it is then reset to 0
        // so the next Start takes the normal path.
        if (PlayerPrefs.HasKey("lastLevel"))
        {
            int i = PlayerPrefs.GetInt("lastLevel");
            if (i != 0)
            {
                colorLogo.gameObject._SetActiveRecursively(false);
                loadingPage._SetActiveRecursively(false);
                isLift = true;
                swipeTutorial._SetActiveRecursively(true);
                tapTutorial._SetActiveRecursively(false);
                StartCoroutine(RiseUp());
                tutorialText.text = " ";
                crystal.tag = "info";
            }
        }

        PlayerPrefs.SetInt("lastLevel", 0);

        swipeTutorial._SetActiveRecursively(false);
        isLift = false;
        currentPage = 1;

        isCountingDown = false;
        countDownTimer = 0.0f;
    }

    void Awake()
    {
        // The first instance wins; later ones leave m_Instance unchanged.
        if (m_Instance == null)
        {
            m_Instance = this;
        }
    }

    float gap = 0.03f;

    /// <summary>
    /// Waits 2 s, then lowers alpha by 0.1 ten times at gap (0.03 s) intervals; from alpha 1 that
    /// reaches about 0 after 2.3 s, and the controller appears 1 s later.
    /// </summary>
    IEnumerator HideLogo()
    {
        yield return new WaitForSeconds(2.0f);

        yield return new WaitForSeconds(gap);
        // The logo sprite and its text share one color, so both fade together.
        colorLogoColor.a -= 0.1f;
        colorLogo.color = colorLogoColor;
        logoText.color = colorLogoColor;

        yield return new WaitForSeconds(gap);
        colorLogoColor.a -= 0.1f;
        colorLogo.color = colorLogoColor;
        logoText.color = colorLogoColor;

        yield return new WaitForSeconds(gap);
        colorLogoColor.a -= 0.1f;
        colorLogo.color = colorLogoColor;
        logoText.color = colorLogoColor;

        yield return new WaitForSeconds(gap);
        colorLogoColor.a -= 0.1f;
        colorLogo.color = colorLogoColor;
        logoText.color = colorLogoColor;

        yield return new WaitForSeconds(gap);
        colorLogoColor.a -= 0.1f;
        colorLogo.color = colorLogoColor;
        logoText.color = colorLogoColor;

        yield return new WaitForSeconds(gap);
        colorLogoColor.a -= 0.1f;
        colorLogo.color = colorLogoColor;
        logoText.color = colorLogoColor;

        yield return new WaitForSeconds(gap);
        colorLogoColor.a -= 0.1f;
        colorLogo.color = colorLogoColor;
        logoText.color = colorLogoColor;

        yield return new WaitForSeconds(gap);
        colorLogoColor.a -= 0.1f;
        colorLogo.color = colorLogoColor;
        logoText.color = colorLogoColor;

        yield return new WaitForSeconds(gap);
        colorLogoColor.a -= 0.1f;
        colorLogo.color = colorLogoColor;
        logoText.color = colorLogoColor;

        yield return new WaitForSeconds(gap);
        colorLogoColor.a -= 0.1f;
        colorLogo.color = colorLogoColor;
        logoText.color = colorLogoColor;

        Invoke("ShowCircle", 1.0f);
    }

    void ShowCircle()
    {
        m_ControllerT.gameObject.SetActive(true);
    }

    /// <summary>
    /// Parks canvas_1 at y 99999, far from the view, and brings canvas_2 to the origin; Back does
    /// the reverse.
    /// </summary>
    public void SelectLevel()
    {
        canvas_1.localPosition = new Vector3(0, 99999, 0);
        canvas_2.localPosition = new Vector3(0, 0, 0);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void Back()
    {
        canvas_2.localPosition = new Vector3(0, 99999, 0);
        canvas_1.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Page 2's transform and the Levels animator are found by name only if not assigned, so those
    /// objects must exist with those names.
    /// </summary>
    void NextPage()
    {
        if (current_Panel != Panel_Type.levels)
            return;

        if (page_2 == null)
            page_2 = GameObject.Find("page_2").transform;

        if (currentPage == 1)
        {
            if (levelAnimator == null)
                levelAnimator = GameObject.Find("Levels").GetComponent<Animator>();

            levelAnimator.Play("Level2In");
            currentPage = 2;
        }
    }

    void LastPage()
    {
        if (current_Panel != Panel_Type.levels)
            return;

        if (page_1 == null)
            page_1 = GameObject.Find("page_1").transform;

        if (currentPage == 2)
        {
            if (levelAnimator == null)
                levelAnimator = GameObject.Find("Levels").GetComponent<Animator>();
            levelAnimator.Play("Level1In");
            currentPage = 1;
        }
    }

    void TipAnimIn()
    {
        tapAnim._SetActiveRecursively(true);
        swipeAnim._SetActiveRecursively(true);
        animBoard._SetActiveRecursively(true);
        isQuit = false;
    }

    void Update()
    {
        // Counts down only while isCountingDown is set and the timer is positive; Load starts on
        // the frame the timer drops below zero.
        if (countDownTimer > 0.0f && isCountingDown)
        {
            countDownTimer -= Time.deltaTime;
            if (countDownTimer < 0.0f)
                StartCoroutine("Load");
        }

        // A left swipe goes back to page 1 and shows only Arrow2; a right swipe goes to page 2 and
        // shows only Arrow1.
        if (csInputManager.instance.GetSwipeLeft())
        {
            LastPage();
            Arrow1.SetActive(false);
            Arrow2.SetActive(true);
        }
        else if (csInputManager.instance.GetSwipeRight())
        {
            NextPage();
            Arrow1.SetActive(true);
            Arrow2.SetActive(false);
        }

        // The quit check runs before the close-tips check, so a press that closes the tips sets
        // isQuit only after the quit test, and the app does not also quit on that press.
        if (csInputManager.instance.GetBackPressed() && isQuit)
        {
            Application.Quit();
        }

        if (csInputManager.instance.GetBackPressed() && !isQuit)
        {
            tapAnim._SetActiveRecursively(false);
            swipeAnim._SetActiveRecursively(false);
            animBoard._SetActiveRecursively(false);
            isQuit = true;
        }

        // The ray runs 10000 units along the controller's forward axis; only colliders tagged
        // "button" respond, and nothing responds while counting down.
        Ray ray = new Ray(m_ControllerT.position, m_ControllerT.forward * 10000);
        RaycastHit hit;

        
        if (Physics.Raycast(ray, out hit, 10000) && !isCountingDown && hit.collider.CompareTag("button"))
        {
            if (csInputManager.instance.GetTouchpadPressed())
            {
                Debug.Log(hit.collider.name);

                // Hits are told apart by collider name; any other name is treated as a possible
                // level tile.
                switch (hit.collider.name)
                {
                    case "Arrow2":
                        NextPage();
                        Arrow1.SetActive(true);
                        Arrow2.SetActive(false);
                        break;

                    case "Arrow1":
                        LastPage();
                        Arrow1.SetActive(false);
                        Arrow2.SetActive(true);
                        break;

                    case "tipBoard":
                        // The board animation plays at once and the tip animations appear 0.8 s
                        // later.
                        Invoke("TipAnimIn", 0.8f);
                        tipBoard.GetComponent<Animator>().PlayInFixedTime("tipBoard");
                        break;

                    case "tipAnim":
                        tapAnim._SetActiveRecursively(false);
                        swipeAnim._SetActiveRecursively(false);
                        animBoard._SetActiveRecursively(false);
                        isQuit = true;
                        break;

                    case "Crystal":
                        if (!isLift)
                        {
                            isLift = true;
                            swipeTutorial._SetActiveRecursively(true);
                            tapTutorial._SetActiveRecursively(false);
                            StartCoroutine(RiseUp());
                            tutorialText.text = csLocalizationManager.instance.GetTextNameById("000023");
                            // Retagging the crystal away from "button" makes the ray ignore it
                            // from now on.
                            crystal.tag = "info";
                        }
                        break;

                    case "shopBoard":
                        if (current_Panel == Panel_Type.levels)
                        {
                            levelsIcon._SetActiveRecursively(true);
                            shopIcon._SetActiveRecursively(false);
                            shop.gameObject._SetActiveRecursively(true);
                            levels.gameObject._SetActiveRecursively(false);
                            current_Panel = Panel_Type.shop;
                        }
                        else
                        {
                            levelsIcon._SetActiveRecursively(false);
                            shopIcon._SetActiveRecursively(true);
                            shop.gameObject._SetActiveRecursively(false);
                            levels.gameObject._SetActiveRecursively(true);
                            // The three lock managers are reset whenever the levels panel comes
                            // back.
                            lockManager_1.Reset();
                            lockManager_2.Reset();
                            lockManager_3.Reset();
                            current_Panel = Panel_Type.levels;
                        }
                        break;

                    default:
                        // Locked tiles are skipped, because only MazeLevel.ActivateLevel gives a
                        // tile the "button" tag.
                        if (hit.collider.GetComponent<MazeLevel>() != null)
                        {
                            hit.collider.GetComponent<MazeLevel>().LoadLevel();
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Raises root at 1.6 units per second until about 1.7 s of frame time has passed, so about 2.7
    /// units in all.
    /// </summary>
    IEnumerator RiseUp()
    {
        for (float i = 0; i < 1.7f; )
        {
            root.Translate(Vector3.up * Time.deltaTime * 1.6f);
            yield return new WaitForEndOfFrame();
            i += Time.deltaTime;
        }
    }

    /// <summary>
    /// Over ten gap steps the loading and logo alphas rise 0.1 to 1.0 and the music volume falls by
    /// 0.1 on the first five steps (0.5 in all); then the "Loading" scene loads asynchronously.
    /// </summary>
    IEnumerator Load()
    {
        yield return new WaitForSeconds(gap);
        BGM.volume -= 0.1f;
        color.a = 0.1f;
        loading.color = color;
        logoColor.a = 0.1f;
        logo.color = logoColor;

        yield return new WaitForSeconds(gap);
        BGM.volume -= 0.1f;
        color.a = 0.2f;
        loading.color = color;
        logoColor.a = 0.2f;
        logo.color = logoColor;

        yield return new WaitForSeconds(gap);
        BGM.volume -= 0.1f;
        color.a = 0.3f;
        loading.color = color;
        logoColor.a = 0.3f;
        logo.color = logoColor;

        yield return new WaitForSeconds(gap);
        BGM.volume -= 0.1f;
        color.a = 0.4f;
        loading.color = color;
        logoColor.a = 0.4f;
        logo.color = logoColor;

        yield return new WaitForSeconds(gap);
        BGM.volume -= 0.1f;
        color.a = 0.5f;
        loading.color = color;
        logoColor.a = 0.5f;
        logo.color = logoColor;

        yield return new WaitForSeconds(gap);
        color.a = 0.6f;
        loading.color = color;
        logoColor.a = 0.6f;
        logo.color = logoColor;

        yield return new WaitForSeconds(gap);
        color.a = 0.7f;
        loading.color = color;
        logoColor.a = 0.7f;
        logo.color = logoColor;

        yield return new WaitForSeconds(gap);
        color.a = 0.8f;
        loading.color = color;
        logoColor.a = 0.8f;
        logo.color = logoColor;

        yield return new WaitForSeconds(gap);
        color.a = 0.9f;
        loading.color = color;
        logoColor.a = 0.9f;
        logo.color = logoColor;

        yield return new WaitForSeconds(gap);
        color.a = 1.0f;
        loading.color = color;
        logoColor.a = 1.0f;
        logo.color = logoColor;

        yield return new WaitForSeconds(gap);

        Application.LoadLevelAsync("Loading");
    }

    /// <summary>
    /// Working copies of the loading and logo colors; Load only changes their alpha.
    /// </summary>
    Color color;
    Color logoColor;
    public AudioSource BGM;

    /// <summary>
    /// Copies the current colors before Load runs, so the fade keeps their RGB and only sets alpha.
    /// </summary>
    public void ReadyToStart()
    {
        color = loading.color;
        logoColor = logo.color;
        StartCoroutine("Load");
    }

    /// <summary>
    /// Shows 5 down to 0 in the second text, one step per second, about 5 s in total.
    /// </summary>
    IEnumerator CountDown()
    {
        second.text = "5"; yield return new WaitForSeconds(1.0f);
        second.text = "4"; yield return new WaitForSeconds(1.0f);
        second.text = "3"; yield return new WaitForSeconds(1.0f);
        second.text = "2"; yield return new WaitForSeconds(1.0f);
        second.text = "1"; yield return new WaitForSeconds(1.0f);
        second.text = "0";
    }

    public Text starNumText;

}
