/*
 * Base class for every menu page. In Awake a panel finds the xmUIManagerBase on its parent and
 * registers itself under its MENUTYPE, then lets the subclass look up its UI children in
 * InitUIItemsRef. ShowPanel, HidePanel and HideAll toggle either the assigned m_panelObj or, where
 * they fall back, the panel's own GameObject, and switch the CanvasGroup's interactable flag. The
 * empty virtual methods let the manager call any page the same way, while only the subclasses that
 * need a behaviour override it. Three coroutines count a Text up to a number or fade a CanvasGroup
 * in or out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class xmMenuPanelBase : MonoBehaviour {
    /// <summary>
    /// Key under which this panel registers with its manager. None keeps it unregistered and leaves
    /// its interactable state alone on hide.
    /// </summary>
    public MENUTYPE m_menuType;
    /// <summary>
    /// The object that show and hide actually toggle. When it is null, ShowPanel and HideAll use
    /// this GameObject instead.
    /// </summary>
    public GameObject m_panelObj;
    protected bool m_IsHide;
    protected bool m_IsShow;
    /// <summary>
    /// The RequireComponent attribute guarantees this component exists, so GetComponent finds it in
    /// Awake.
    /// </summary>
    protected CanvasGroup m_CanvasGroup;
    public xmUIManagerBase m_PanelManager;

    public bool IsHide {
        get { return m_IsHide; }
    }

    public bool IsShow {
        get { return m_IsShow; }
    }

    public void SetInteractable(bool t)
    {
        if (m_CanvasGroup != null)
            m_CanvasGroup.interactable = t;

    }

	// Use this for initialization
	void Awake () {

        // The panel must sit directly under the manager's object; with no parent transform this
        // line throws.
        m_PanelManager = transform.parent.GetComponent<xmUIManagerBase>();
        m_CanvasGroup = GetComponent<CanvasGroup>();
        if (!object.Equals(m_PanelManager, null))
        {
            if (m_menuType != MENUTYPE.None)
            {
                m_PanelManager.AddPanel(m_menuType, this);
            }
        }

        // Runs after registration, so overrides can already use m_PanelManager.
        InitUIItemsRef();
	}

    public virtual void SetAndShowSpeaking(string txt, Vector3 pos)
    {
	    
    }

    public virtual void SetAndShowSpeaking(string txt, Transform posT)
    {
	    
    }

    public virtual void InitUIItemsRef()
    {
        
    }

    public virtual void SetDisText(string Text) { }

    public virtual void HidePanel()
    {
        // HidePanel sets only m_IsHide and ShowPanel only m_IsShow. HideAll clears m_IsShow, and
        // nothing here clears m_IsHide.
        m_IsHide = true;
        if (m_menuType != MENUTYPE.None)
                SetInteractable(false);

        // Unlike ShowPanel and HideAll, HidePanel has no fallback to this GameObject and only logs
        // when m_panelObj is null.
        if (m_panelObj !=null){
            if (m_panelObj.activeSelf)
            {
                m_panelObj._SetActiveRecursively(false);
            }
            
        }else{
            Debug.Log("there is not panel object");
        }
        
    }

    public virtual void ShowPanel()
    {
        m_IsShow = true;
        if(m_panelObj !=null){
            if (!m_panelObj.activeSelf)
            {
                m_panelObj._SetActiveRecursively(true);
            }

        }else{

            if (!gameObject.activeSelf) {

                gameObject._SetActiveRecursively(true);
            }
        }

        if (m_menuType != MENUTYPE.None)
        {

            Debug.Log(gameObject.name);
        }
        // Runs for every panel type, so even a None panel becomes interactable on show.
        SetInteractable(true);
    }

    public virtual void ShowPanel(AsyncOperation ao)
    {
     

    }

    public virtual void ShowPanel(string description)
    {
    
    }

    public virtual void BackBtnAction()
    {
        

    }

    public virtual void UpdateScores()
    {


    }

    public virtual void ShowPanelWithAction(UnityAction act)
    {
        

    }

    public virtual void ShowPopupWithOneButton(string title, string message, string button1text, UnityAction act)
    {


    }

    public virtual void ShowPopupWithTwoButton(string title, string message, string button1text, UnityAction act, string button2text, UnityAction act2)
    {


    }

    /// <summary>
    /// 隐藏所有panel(包含子Panel),比如Shop界面需调用该方法
    /// </summary>
    public virtual void HideAll()
    {
        m_IsShow = false;
        if (m_menuType != MENUTYPE.None)
            SetInteractable(false);

        if (m_panelObj != null)
        {
            if (m_panelObj.activeSelf)
            {
                m_panelObj._SetActiveRecursively(false);
            }
        }
        else {
            if (gameObject.activeSelf)
                gameObject._SetActiveRecursively(false);
        }
    }

    public IEnumerator CoroutineAddNumber(Text text, int from, int to)
    {
        // The gap spreads the count over about one second: from 0 to 20 gives 20 steps of 0.05
        // seconds. When to is not above from, the loop never runs and the text stays unchanged.
        float gapTime = 1.0f / (to - from);
        int temp = from;
        while (temp < to)
        {
            temp++;
            text.text = temp.ToString();
            yield return new WaitForSeconds(gapTime);
        }
    }

    public virtual void ShowBackBtn()
    {

    }

    public virtual void SetBackBtnAction(UnityAction act)
    {
       
    }
    public virtual void HideBackBtn()
    {

    }

    public virtual void ShowStoreBtn()
    { 
    
    }

    public virtual void HideStoreBtn()
    { 
    
    }

    public virtual void SetContent(string value) { }

    public virtual void SetAndShowPanel(string text, Vector3 pos) { }




    public IEnumerator FadeToShow(CanvasGroup group)
    {
        group.alpha = 0.0f;
        // Each fixed step adds 0.05, so a full fade takes about 20 fixed updates.
        while (group.alpha != 1.0f)
        {
            group.alpha += 0.05f;
            yield return new WaitForFixedUpdate();
        }
    }

    public IEnumerator FadeToHide(CanvasGroup group, UnityAction act)
    {
        group.alpha = 1.0f;
        while (group.alpha != 0.0f)
        {
            group.alpha -= 0.05f;
            yield return new WaitForFixedUpdate();
        }
        // act runs once alpha reaches 0 and must not be null.
        act();
    }
}
