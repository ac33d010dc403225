/*
 * Reads game and shop data from text assets under Resources/Texts, one record per line, and turns
 * rows into typed records. GetDataByName finds the first line containing a name, drops everything
 * up to the closing bracket plus the character after it, and splits the rest on semicolons. Each
 * Get...ByName method then parses fixed column positions. GetPetInfoByName calls
 * GetPetSkillInfoByName for its skills, and SetDataByName writes an edited copy of a CSV file
 * beside the original.
 */
using UnityEngine;
using System;
using System.IO;
using System.IO.Ports;
public class xmDataReader
{
	/// <summary>
	/// Holds only the most recently loaded asset, so alternating between two files reloads each one
	/// every time.
	/// </summary>
	private static TextAsset m_asset;
	public static string[] GetDataByName (string name, string assetName)
	{
		string filename = "Texts/" + assetName;
		string line= string.Empty;
		if (m_asset == null || !m_asset.name.Equals (assetName)) {
			m_asset = Resources.Load (filename) as TextAsset;
		}
		if (m_asset == null) {
			Debug.Log ("Can't find asset" + assetName);
			return null;
		}
		StringReader reader = new StringReader (m_asset.text);
		while ((line = reader.ReadLine())!= null) {
			// Matches the name anywhere in the line, so the first line containing it is taken,
			// even when the name sits inside a longer name.
			if (line.Contains (name)) {
				// For example, "[Sword] 10;2;1" becomes "10;2;1" and then {"10","2","1"}; a line
				// without "]" gives IndexOf -1, so the cut starts at index 1.
				string result = line.Substring (line.IndexOf ("]") + 2);

				return result.Split (';');
			}
		}
		reader.Dispose ();

		return null;
	}
	public static HeroInfo GetHeroInfoByName(EHeroType type)
	{
		HeroInfo info = null;
		// Columns 0 and 1 are the two costs, 2 the unlock level, 3 the star count and 4 to 9
		// floats; column 7 is read both as the item name text and as the flap number.
		string[] strs= xmDataReader.GetDataByName (type.ToString(), xmGameSettings.HeroDataFileName);
		if (strs != null) 
		{
			string itemName = strs[7];
			int hamburgerCost = int.Parse(strs[0]);
			int marshmallowCost = int.Parse(strs[1]);
			int unlockLevel = int.Parse (strs[2]);
			int star = int.Parse(strs[3]);
			float speed = float.Parse (strs[4]);
			float attack = float.Parse (strs[5]);
			float hp = float.Parse(strs[6]);
			float flap = float.Parse(strs[7]);
			float rotateeSpeed = float.Parse(strs[8]);
			float accDecay = float.Parse(strs[9]);
			
			info  = new HeroInfo(type ,itemName, hamburgerCost, marshmallowCost, unlockLevel, star, speed, attack, hp, flap, rotateeSpeed, accDecay);
		} else {
			Debug.Log(type.ToString() + "'s data not found");
		}
		return info;
	}


	public static StoreItemInfo GetStoreItemInfoByName(string name)
	{
		StoreItemInfo info = null;
		string[] strs= xmDataReader.GetDataByName (name, xmGameSettings.StoreDataFileName);
		if (strs != null) 
		{
			string nameId = strs[0];
			string intro = strs[1];
			int price = int.Parse(strs[2]);
			// Visibility is true for any non-zero value, but IsNew only for exactly 1, so a 2 in
			// column 6 reads as not new.
			bool cansee = (int.Parse(strs[3]) == 0) ? false : true;
			int level = int.Parse(strs[4]);
			int payoff= int.Parse(strs[5]);
			bool IsNew = (int.Parse(strs[6]) == 1) ? true : false;
			info  = new StoreItemInfo(nameId, intro, price, cansee, level, payoff, IsNew,MoneyType.GoldCoin);
		} else {
			Debug.Log(name + "'s data not found");
		}
		return info;
	}
	
	/// <summary>
	/// Reads a hero row from the given asset with a different layout: 0 speed, 1 attack, 2 unlock
	/// level, 3 weight level, 4 flap, 5 actuator, 6 hp, 8 min and 9 tilt, with column 7 used as
	/// both the item name text and max.
	/// </summary>
	public static HeroInfo GetHeroInfoByName(EHeroType typeName, string assetName)
	{
		HeroInfo info = null;
		string[] strs= xmDataReader.GetDataByName (typeName.ToString(), assetName);
		
		if (strs == null)
        {
			Debug.Log(typeName + "can't find data in datafile");
			return info;
		}
		else
		{		
			string itemName = strs[7];
			int speed = int.Parse(strs[0]);
			float attack = float.Parse(strs[1]);
			int unlockLevel = int.Parse (strs[2]);
			int star = unlockLevel;
			int wieghtlvl = int.Parse(strs[3]);
			float flap = float.Parse(strs[4]);
			float actuator = float.Parse (strs[5]);
			float hp = float.Parse (strs[6]);
			float max = float.Parse(strs[7]);
			float min = float.Parse(strs[8]);
			float tilt = float.Parse(strs[9]);
			
			info  = new HeroInfo(typeName ,itemName, speed, attack, unlockLevel, wieghtlvl, flap, actuator, hp, max, min, tilt);
		}

		return info;
	}


	public static PropInfor GetPropInfoByName(PropType typeName, string assetName)
	{
		PropInfor info = null;
		string[] strs= xmDataReader.GetDataByName (typeName.ToString(), assetName);
		
		if (strs == null)
        {
			Debug.Log(typeName + "can't find data in datafile");
			return info;
		}
		else
		{		

			// Expects at least seven numeric columns. float.Parse uses the current culture, so a
			// locale that writes decimals with a comma reads "1.5" differently.
			float healIncome = float.Parse(strs[0]);
			float flyPower = float.Parse(strs[1]);
			float diveSpeed = float.Parse(strs[2]);
			float maxSpeed =  float.Parse (strs[3]);

			float flap = float.Parse(strs[4]);
			float bulletSpeed = float.Parse (strs[5]);
			float bulletKickpower = float.Parse (strs[6]);
			
			info  = new PropInfor(typeName,healIncome ,flyPower, diveSpeed, maxSpeed, flap, bulletSpeed, bulletKickpower);
		}
		
		return info;
	}

	public static PetInfor GetPetInfoByName(PetType typeName, string assetName)
	{
		PetInfor info = null;
		string[] strs= xmDataReader.GetDataByName (typeName.ToString(), assetName);
		
		if (strs == null)
		{
			Debug.Log(typeName + "can't find data in datafile");
			return info;
		}
		else
		{		
			
			string nameID = strs[0];
			// Columns 1, 4, 5 and 6 hold enum values as integers cast directly, so the numbers
			// must match the enum declarations.
			Petkind petkind = (Petkind)int.Parse(strs[1]);
			int mat1Num = int.Parse(strs[2]);
			int mat2Num = int.Parse (strs[3]);
			PetSkillInfor FristSkill = GetPetSkillInfoByName ((PetSkillType)int.Parse (strs [4]), xmGameSettings.PetSkillDataFileName);
			
			PetSkillType type = (PetSkillType)int.Parse (strs [5]);
			PetSkillInfor AddSkill = null;
			// The second skill is looked up only when column 5 is not None; the first is always
			// looked up and is null if its row is missing.
			if (type != PetSkillType.None) {
				AddSkill = GetPetSkillInfoByName (type, xmGameSettings.PetSkillDataFileName);
			}
			EHeroType addskillowner =(EHeroType) int.Parse(strs[6]);

			info  = new PetInfor(typeName,
			                     nameID,
			                     petkind,
			                     mat1Num,
			                     mat2Num,
			                     FristSkill,
			                     AddSkill,
			                     addskillowner);		
		}
		
		return info;
	}
	
	
	public static PetSkillInfor GetPetSkillInfoByName(PetSkillType typeName, string assetName)
	{
		PetSkillInfor info = null;
		string[] strs= xmDataReader.GetDataByName (typeName.ToString(), assetName);
		
		if (strs == null)
		{
			Debug.Log(typeName + "can't find data in datafile");
			return info;
		}
		else
		{		
			int star = int.Parse(strs[0]);
			EHeroType EhaveSkill = (EHeroType)int.Parse(strs[1]);

			string nameID = strs[2];
			float hpup = float.Parse(strs[3]);
			float atkup = float.Parse (strs[4]);
			float flyPowerUp = float.Parse (strs[5]);
			float speedUp = float.Parse(strs[6]);

			
			info  = new PetSkillInfor(typeName,
			                   star, EhaveSkill,
			                   nameID,
			                     hpup,
			                     atkup,
			                     flyPowerUp,
			                     speedUp);		
		}
		
		return info;
	}

	public static void SetDataByName(string name, string assetName,string data)
	{
		// Reads the raw CSV straight from the data folder on disk rather than through Resources;
		// File.ReadAllLines throws if the file is not at that path.
		string filepath = Application.dataPath + "/Resources/Texts/" +  assetName + ".csv";
		string[] lines = null;
		
		lines = File.ReadAllLines (filepath, System.Text.Encoding.UTF8);		
		
		for (int i = 0; i < lines.Length; i++) {
			if(lines[i].Contains(name))
			{
				// Every line containing name is replaced by data, not only the first.
				lines[i] = data;
			}
			
		}
		// The result goes to a separate file with "new" added before the extension, so the source
		// file and any loaded asset stay unchanged.
		string newassetPath = Application.dataPath + "/Resources/Texts/" +  assetName + "new.csv";
		File.WriteAllLines ( newassetPath, lines, System.Text.Encoding.UTF8);
	}
}
