/*
 * Lazy singleton that returns one text asset row split on '|'. Instance creates a GameObject
 * carrying the component on first use. GetData takes the first line containing the name, keeps
 * what follows the first "]", and splits it.
 */
using UnityEngine;
using System;
using System.IO;
using System.IO.Ports;
public class xmTxtData : MonoBehaviour {

	public enum TEXTASSETTYPE{
		None,
		StoreItem		
	};

	protected static xmTxtData instance;
	public xmTxtData.TEXTASSETTYPE m_assetType;
	public static xmTxtData Instance{
		get{
			if(instance == null){
				GameObject gameObject = new GameObject();
				instance = gameObject.AddComponent<xmTxtData>();
			}
			return instance;
		}
	}
	private TextAsset m_asset;
	private string line = string.Empty;
	public string[] GetData(string name, string assetName)
	{
		Debug.Log(name);
		string filename = "Texts/" + assetName;
		if (m_asset == null || !m_asset.name.Equals(assetName)) {
			m_asset = Resources.Load(filename) as TextAsset;
		}
		StringReader reader = new StringReader (m_asset.text);
		while ((line = reader.ReadLine())!= null) {
			if (line.Contains (name)) {
				// Cutting at the "]" index plus 1 keeps any space after the bracket, so "[A] x|y"
				// yields {" x","y"}.
				string result = line.Substring (line.IndexOf ("]")+1);
				
				return result.Split ('|');
			}
		}
		reader.Dispose ();
		
		return null;
	}

}
