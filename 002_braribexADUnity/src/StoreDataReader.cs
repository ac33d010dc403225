/*
 * Builds the shop's lookup tables when the component wakes. For each name in the weapon, hero,
 * prop and pet enums, it asks xmDataReader for that name's text row and stores the parsed record
 * under the enum value. Heroes and weapons use the shared store file through
 * GetStoreItemInfoByName. Props and pets parse rows from their own store files here, and heroes,
 * props and pets also get gameplay records added to the three Info lists. StoreItemInfo and
 * StorePetItemInfo are plain records filled field by field from one row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO.Ports;
/// <summary>
/// Shop entry for a hero, weapon or prop. Records from GetStoreItemInfoByName are always GoldCoin,
/// while props take m_MoneyType from column 3 of their row.
/// </summary>
public class StoreItemInfo
{
	public string m_NameId;
	public string m_Introduce;
	public int m_Price;
	public bool m_CanShow;
	public int m_OriginLevel;
	public int m_Payoff;
	public bool m_IsNew;
	public MoneyType m_MoneyType;

	public StoreItemInfo(string name,string intro, int price, bool canShow, int originlevel, int payoff, bool isNew ,MoneyType moneyType)
	{
		m_NameId = name;
		m_Introduce = intro;
		m_Price = price;
		m_CanShow = canShow;
		m_OriginLevel = originlevel;
		m_Payoff = payoff;
		m_IsNew = isNew;
		m_MoneyType = moneyType;
	}
}

/// <summary>
/// Shop entry for a pet: the two material counts and the release count come from columns 3 to 5 of
/// its row, and the two flags from columns 6 and 7.
/// </summary>
public class StorePetItemInfo
{
	public string m_NameId;
	public string m_IconName;
	public string m_Introduce;
	public int m_Material1Num;
	public int m_Material2Num;
	public int m_releaseNum;
	public bool m_CanShow;
	public bool m_IsNew;
	public StorePetItemInfo(string name, string iconName, string intro, int material1num, int material2num, int releaseNum, bool canShow, bool isNew )
	{
		m_NameId = name;
		m_IconName = iconName;
		m_Introduce = intro;
		m_Material1Num = material1num;
		m_Material2Num = material2num;
		m_releaseNum = releaseNum;
		m_CanShow = canShow;
		m_IsNew = isNew;
	}
}

public class StoreItemData
{
	public string m_name;
	public string m_iconName;
	public string m_title;
	public int m_price;
}
public class xmStoreDataReader: MonoBehaviour {
	/// <summary>
	/// Set by the first instance to wake; later instances leave it unchanged but still load their
	/// own tables.
	/// </summary>
	public static xmStoreDataReader Instance;
	private TextAsset m_asset;
	public Dictionary<WeaponType, StoreItemInfo> m_storeWeaponItemData = new Dictionary<WeaponType, StoreItemInfo>();
	public Dictionary<EHeroType, StoreItemInfo> m_storeCharacterItemData = new Dictionary<EHeroType, StoreItemInfo>();
	public Dictionary<PropType, StoreItemInfo> m_storePropItemData = new Dictionary<PropType,StoreItemInfo>();
	public Dictionary<PetType, StorePetItemInfo> m_storePetItemData = new Dictionary<PetType,StorePetItemInfo>();
	
	/// <summary>
	/// These lists are filled in enum order beside the dictionaries, one entry per name that passes
	/// the filters, even when the lookup returned null, so their lengths can differ from the
	/// dictionary counts.
	/// </summary>
	public List<HeroInfo> m_StoreHeroInfoList = new List<HeroInfo>();
	public List<PropInfor> m_StorePropInfoList = new List<PropInfor>();
	public List<PetInfor> m_StorePetInfoList = new List<PetInfor>();
	
	/// <summary>
	/// Loads all four tables in Awake, so they are filled before any Start runs; each call writes
	/// only its own collections, so their order does not matter.
	/// </summary>
	void Awake () {
		if (Instance == null) {
			Instance = this;
				}
		ReadStoreWeaponItemData ();
		ReadStoreCharacterItemData ();
		ReadStorePropItemData ();
		ReadStorePetItemDate ();
	}

	protected int GetParse(string data)
	{
		return int.Parse(data);
	}

	private void ReadStoreCharacterItemData()
	{
		// The Count guard turns a second call into a no-op once any entry exists; if every lookup
		// failed, the table stays empty and a later call would append to the hero list again.
		if (m_storeCharacterItemData.Count == 0) {
			Type enumType = typeof(EHeroType);
			foreach (string name in Enum.GetNames(enumType))
			{
				// Skips the placeholder name; every other name is searched as written, so the data
				// row must contain the enum name text.
				if(name.Equals("None")){
					continue;
				}
				EHeroType eType = (EHeroType) Enum.Parse(enumType, name);
				StoreItemInfo storeItemInfo = xmDataReader.GetStoreItemInfoByName(name);
				
				if (storeItemInfo != null)
				{
					// Dictionary.Add throws if two enum names share one value, because both map to
					// the same key.
					m_storeCharacterItemData.Add(eType, storeItemInfo);
				}
				HeroInfo info = xmDataReader.GetHeroInfoByName (eType);
				m_StoreHeroInfoList.Add (info);

			}
		}
	}

	private void ReadStoreWeaponItemData()
	{
		if (m_storeWeaponItemData.Count == 0) {
			Type enumType = typeof(WeaponType);
			foreach (string name in Enum.GetNames(enumType))
			{
				if(name.Equals("None")){
					continue;
				}
				WeaponType eType = (WeaponType) Enum.Parse(enumType, name);
				// Only weapon values up to 50 are offered; a value of 51, for example, is skipped
				// before any lookup.
				if ((int)Enum.Parse(enumType,name) > 50)
					continue;
				StoreItemInfo storeItemInfo = xmDataReader.GetStoreItemInfoByName(name);
				
				if (storeItemInfo != null)
				{
					m_storeWeaponItemData.Add(eType, storeItemInfo);
				}
				
			}
		}
	}
	
	private void ReadStorePropItemData()
	{
		if (m_storePropItemData.Count == 0) {
			Type enumType = typeof(PropType);
			foreach (string name in Enum.GetNames(enumType))
			{
				if(name.Equals("None")){
					continue;
				}
				PropType type = (PropType) Enum.Parse(enumType, name);
				// Props keep only values up to 10.
				if ((int)Enum.Parse(enumType,name) > 10)
					continue;
				string[] strs= xmDataReader.GetDataByName (name, "Data_StorePropItem");
				if (strs != null) 
				{
					// Prop row columns are 0 name, 1 intro, 2 price, 3 currency (0 is GoldCoin,
					// anything else Dimand) and 4 new flag (any non-zero is true); props are
					// always shown, with level and payoff 0. A row "a;b;30;1;0" gives price 30 in
					// Dimand, not new.
					StoreItemInfo inf = new StoreItemInfo(strs[0],strs[1],int.Parse(strs[2]),true,0,0,(int.Parse(strs[4])==0) ? false:true, (int.Parse(strs[3])==0)? MoneyType.GoldCoin : MoneyType.Dimand);
					m_storePropItemData.Add(type,inf);
				}

				// Gameplay data is fetched even when the store row was missing.
				PropInfor infor =xmDataReader.GetPropInfoByName(type,xmGameSettings.PropDataFileName);
				m_StorePropInfoList.Add(infor);

			}
		}
	}
		
	private void ReadStorePetItemDate()
	{
		if (m_storePetItemData.Count == 0) {
			Type enumType = typeof(PetType);
			foreach (string name in Enum.GetNames(enumType))
			{
				if(name.Equals("None")){
					continue;
				}
				PetType type =(PetType) Enum.Parse(enumType, name);
				// Pets keep only values up to 10.
				if ((int)Enum.Parse(enumType,name) > 10)
					continue;
				string[] strs = xmDataReader.GetDataByName(name, "Data_StorePetItem");
				if (strs != null) {
					// Columns 6 and 7 become booleans, where any non-zero value means true.
					StorePetItemInfo minf = new  StorePetItemInfo(strs[0]
					                                              ,strs[1],
					                                              strs[2],
					                                              int.Parse(strs[3]),
					                                              int.Parse(strs[4]),
					                                              int.Parse(strs[5]),
					                                              (int.Parse(strs[6])==0)? false:true,
					                                              (int.Parse(strs[7])==0)? false:true);
					m_storePetItemData.Add(type, minf);
				}
				PetInfor pinfor = xmDataReader.GetPetInfoByName(type, xmGameSettings.PetDataFileName);
				m_StorePetInfoList.Add(pinfor);
			}
		}
	}
	
}
