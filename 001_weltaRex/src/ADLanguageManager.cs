/*
 * Loads one XML file of localized strings from Resources and serves them by key with a fallback
 * default. The language id comes from ADController. Each direct child element of the root becomes
 * a key (its element name) with its inner text as the value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

namespace weltaRex
{
    /// <summary>
    /// A ScriptableObject singleton, created lazily on first access to Instance.
    /// </summary>
    internal class ADLanguageManager : ScriptableObject 
    {
        private static ADLanguageManager instance = null;
        public static ADLanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = ScriptableObject.CreateInstance<ADLanguageManager>();
                }
                return instance;
            }
        }

        /// <summary>
        /// One-shot guard: it is cleared before loading, so a missing file or a parse error is
        /// never retried.
        /// </summary>
        private bool toLoadLanguage = true;
        private Dictionary<string, string> nodeDictionary = new Dictionary<string, string>();

        string getCurrentLanguage()
        {
            return ADController.Instance.GetLanguage();
        }

        /// <summary>
        /// The first call loads the strings and every later call returns at once.
        /// </summary>
        public void LoadLanguage(string language)
        {
            if (!toLoadLanguage)
            {
                return;
            }
            toLoadLanguage = false;

            string id = getCurrentLanguage();
            ADLogger.Instance.I("Language: " + id);

            try
            {
                // Looks up Resources/ADLanguages/<id>, for example ADLanguages/en when the
                // controller reports "en".
                TextAsset textAsset = (TextAsset)Resources.Load("ADLanguages/" + id); 
                if (textAsset != null)
                {
                    XmlDocument doc = new XmlDocument();
                    // A null resolver means external DTDs and entities referenced by the XML are
                    // not fetched.
                    doc.XmlResolver = null;
                    doc.LoadXml(textAsset.text);

                    foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                    {
                        // Dictionary.Add throws on a repeated element name. The catch below then
                        // logs it, so entries read before the duplicate stay and later ones are
                        // dropped.
                        nodeDictionary.Add(node.Name, node.InnerText);
                    }
                }
                else
                {
                    ADLogger.Instance.W("ADLanguageXML is null");
                }
            }
            catch (System.Exception e)
            {
                ADLogger.Instance.E("ADLanguageManager.LoadLanguage() exception:" + e.Message);
            }
        }


        /// <summary>
        /// Returns defaultValue when nothing is loaded or the key is absent. A stored literal
        /// backslash-n pair becomes a real line break, so "A\nB" in the XML displays on two lines.
        /// </summary>
        public string Get(string path, string defaultValue)
        {
            string result = defaultValue;
            if (nodeDictionary.Count > 0 && nodeDictionary.ContainsKey(path))
            {
                result = nodeDictionary[path].Replace("\\n", "\n");
            }
            return result;
        }
    }
}
