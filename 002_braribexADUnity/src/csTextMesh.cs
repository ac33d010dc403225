/*
 * Fills a TextMesh with the localized name for id each time it is enabled, turning every '#' into
 * a line break.
 */
using UnityEngine;

public class csTextMesh : MonoBehaviour {


        public string id;

        TextMesh m_TextMesh;
        void Awake()
        {
        // Creates a manager when none exists; AddComponent runs its Awake at once, so the table is
        // loaded before OnEnable reads it.
        if (csLocalizationManager.instance == null)
        {
            GameObject Localization = new GameObject("Localization");
            Localization.AddComponent<csLocalizationManager>();
                      }
        m_TextMesh = GetComponent<TextMesh>();
        }
        void OnEnable()
        {
            string x = csLocalizationManager.instance.GetTextNameById(id);
        if (x.Contains("#"))
        {
            // For example "Big#Island" becomes two lines, Big and Island.
            x = x.Replace("#", "\n");
        }
        m_TextMesh.text = x;
        }
    
}
