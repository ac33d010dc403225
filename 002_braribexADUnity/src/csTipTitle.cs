/*
 * Once, at Start, shows the Chinese logo and hides the Japanese one for simplified Chinese, and
 * the reverse otherwise; later language changes are not picked up.
 */
using UnityEngine;

public class csTipTitle : MonoBehaviour {

    public GameObject m_ZHLogo;
    public GameObject m_JAPLogo;

    void Start()
    {
        if (csLocalizationManager.instance.m_CurrentLanguage == LanguageType.Chinese_Simplified)
        {
            m_JAPLogo.SetActive(false);
            m_ZHLogo.SetActive(true);
        }
        else
        {
            m_JAPLogo.SetActive(true);
            m_ZHLogo.SetActive(false);
        }
    }

}
