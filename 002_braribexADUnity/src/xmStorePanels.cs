/*
 * Holds the store's scroll rect and exposes the first instance that wakes as the static Instance;
 * later instances leave it alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmStorePanels : MonoBehaviour
{
    public ScrollRect m_storeScrollRect;

    public static xmStorePanels Instance = null;

    #region Unity Method
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    } 
    #endregion

    #region Public Methods

    /// <param name="type"></param>
    public void ShowPanel(STOREPANELTYPE type)
    {
    }


    #endregion

    #region Call Back

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        // Clearing the static on destroy lets an instance in a later-loaded scene register itself
        // in Awake.
        if (Instance == this)
        {
            Instance = null;
        }
    }
    #endregion
}
