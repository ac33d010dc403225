/*
 * Loads a table of localized strings from the Resources text asset Texts/Local_chi into a
 * dictionary and serves them by id to the UI components, while one manager object survives scene
 * loads. Awake fixes the language to simplified Chinese, shows the matching logo and points the
 * current table at the Chinese one, so every lookup returns Chinese names.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One entry of the table; the loader fills only name and leaves des empty.
/// </summary>
public struct LocalData
{
    public string name;
    public string des;

    public LocalData(string mname, string mdes)
    {
        name = mname;
        des = mdes;
    }
}

public class csLocalizationManager : MonoBehaviour
{

    public LanguageType m_CurrentLanguage;
    public static  GameObject m_ThisG;
    public static csLocalizationManager instance;
    protected TextAsset m_asset;
    public GameObject m_LogoZH;
    public GameObject m_LogoJAP;

    Dictionary<string, LocalData> _TextDataBaseChi = new Dictionary<string, LocalData>();

    Dictionary<string, LocalData> m_CurrentTextDataBase = new Dictionary<string, LocalData>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        _TextDataBaseChi = GetAllLocalDataByName("Local_chi");

        m_CurrentLanguage = LanguageType.Chinese_Simplified;

        m_CurrentTextDataBase = _TextDataBaseChi;
        if (m_LogoZH != null)
        {
            m_LogoZH.SetActive(true);
        }
        if (m_LogoJAP != null)
        {
            m_LogoJAP.SetActive(false);
        }

        // m_ThisG marks the object kept across scenes; any later copy destroys itself, though it
        // has already loaded its own table above.
        if (m_ThisG == null)
        {
            m_ThisG = gameObject;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        




    }
    Dictionary<string, LocalData> GetAllLocalDataByName( string assetName )
    {
        Dictionary<string, LocalData> dic = new Dictionary<string, LocalData>();
        string fileName = "Texts/" + assetName;
        string s = string.Empty;
        // The last loaded asset is kept and reloaded only when a different name is asked for.
        if (m_asset == null || !m_asset.name.Equals(assetName))
        {
            m_asset = Resources.Load(fileName) as TextAsset;
        }
        // open the file
        if (m_asset == null)
        {
            Debug.Log("Can't find asset" + assetName);
        }
        else
        {
            StringReader reader = new StringReader(m_asset.text);
            while ((s = reader.ReadLine()) != null)
            {
                // Only lines containing the character 0 are parsed; each is split on ';' with
                // field 0 as key and field 1 as name, so "T01;Start" maps T01 to Start. A repeated
                // key makes Dictionary.Add throw.
                if (s.Contains("0"))
                {
                    string[] ss = s.Split(';');
                    string key = ss[0];
                    LocalData d = new LocalData(ss[1], string.Empty);
                    dic.Add(key, d);
                }

            }
            reader.Dispose();
        }

        return dic;
    }

    public string GetTextNameById(string id)
    {
        if (m_CurrentTextDataBase.ContainsKey(id))
        {
            return m_CurrentTextDataBase[id].name;
        }
        // Unknown ids give an empty string rather than an error.
        return string.Empty;
    }
}
