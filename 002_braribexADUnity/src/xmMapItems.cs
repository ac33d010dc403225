/*
 * Labels one entry in the map list and routes its clicks. Awake finds the MapName text, ImgLock
 * image and Button among its children. It then writes the name for ItemId and hooks the button to
 * BtnClick, which opens the endless or story detail panel on the shared xmMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class xmMapItems : MonoBehaviour {

	private const string MAPNAME = "MapName";

	private const string BUTTONNAME = "Button";

	private const string LOCKNAME = "ImgLock";

	// which map
	public int ItemId = 1;

	// is endless
	public bool IsEndless = false;

	// gameplaymode
	public GamePlayMode m_GamePlayMode;

	public int m_MapIndex;

	private Text m_MapName;

	// game level or endless level
	private Button m_Button;

	// lock endless game image
	private Image m_ImgLock;

	private Dictionary<int, string> Endlesstable;

	public xmMapItems()
	{
		// Display names keyed 1 to 12; the constructor builds them for each instance, so the table
		// exists before Awake reads it.
		Dictionary<int, string> table = new Dictionary<int, string>();

		table.Add(1, "试炼山谷");
		table.Add(2, "荒芜岛");
		table.Add(3, "神秘森林");
		table.Add(4, "极光之地");
		table.Add(5, "暗域谜踪");
		table.Add(6, "天井");
		table.Add(7, "一线天");
		table.Add(8, "无尽丛林");
		table.Add(9, "无尽山谷");
		table.Add(10, "怪物竞技场");
		table.Add(11, "测试关11");
		table.Add(12, "测试关12");

		this.Endlesstable = table; 
	}

	private void Awake(){
		// get UIComponents
		m_MapName = transform.GetChildComponent<Text>(MAPNAME);
		m_ImgLock = transform.GetChildComponent<Image>(LOCKNAME);
		m_Button = transform.GetChildComponent<Button>(BUTTONNAME);

		// set UI components
		m_MapName.text = Endlesstable[ItemId];
		m_Button.onClick.AddListener(BtnClick);
	}

	private void BtnClick(){
		// Both routes store ItemId as the selected map in xmGameSettings; ToSelectEndless always
		// sets Endless mode.
		if(IsEndless){
			xmMenu.instance.ToSelectEndless(ItemId);
		}else{
			xmMenu.instance.ToSelectLevelDetail(ItemId);
		}
	}
}
