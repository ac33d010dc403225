/*
 * Each time it is enabled, shows the Chinese tip sprite when the current language is simplified
 * Chinese and the Japanese one otherwise; it reads csLocalizationManager.instance, which must
 * already exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class csConnectedTip : MonoBehaviour
{

    public SpriteRenderer m_SpriteRenderer;
    public UnityEngine.Sprite m_ZHSprite;
    public UnityEngine.Sprite m_JAPSprite;

    void OnEnable()
    {
        if (csLocalizationManager.instance.m_CurrentLanguage ==  LanguageType.Chinese_Simplified)
        {
            m_SpriteRenderer.sprite = m_ZHSprite;
        }
        else
        {
            m_SpriteRenderer.sprite = m_JAPSprite;
        }
    }
}
