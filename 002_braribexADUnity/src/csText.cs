/*
 * On each enable fills the UI Text with the localized name for id, or empty text when the id is
 * unknown.
 */
using UnityEngine;


public class csText : MonoBehaviour
{

    public string id;
   
    UnityEngine.UI.Text m_Text;
    void Awake()
    {
        m_Text = GetComponent<UnityEngine.UI.Text>();
    }
    void OnEnable()
    {
        m_Text.text = csLocalizationManager.instance.GetTextNameById(id);
    }

}
