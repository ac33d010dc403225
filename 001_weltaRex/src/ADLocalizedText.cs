/*
 * Sets the sibling UI Text to the localized string for localizedID, falling back to defaultString.
 * It loads the language file on first use.
 */
using UnityEngine;
using UnityEngine.UI;

namespace weltaRex
{
    public class ADLocalizedText : MonoBehaviour
    {
        public string  localizedID = string.Empty;

        public string defaultString;

        private Text text;

        /// <summary>
        /// The Text is looked up once here, so LocalizeText does nothing if called before Start or
        /// on an object without a Text.
        /// </summary>
        void Start()
        {
            text = GetComponent<Text>();
            LocalizeText();
        }

        public void LocalizeText()
        {
            if(text != null){
                ADLanguageManager.Instance.LoadLanguage(null);
                text.text = ADLanguageManager.Instance.Get(localizedID, defaultString);
            }
        }
    }
}
