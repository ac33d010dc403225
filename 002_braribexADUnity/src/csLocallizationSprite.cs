/*
 * On each enable picks sp[1] for simplified Chinese and sp[0] otherwise, so the array must hold at
 * least two sprites.
 */
using UnityEngine;

public class csLocallizationSprite : MonoBehaviour {
    public UnityEngine.Sprite[] sp;
    SpriteRenderer sr;
    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }
    void OnEnable()
    {
        sr.sprite = csLocalizationManager.instance.m_CurrentLanguage ==  LanguageType.Chinese_Simplified? sp[1]:sp[0];
     
    }
}
