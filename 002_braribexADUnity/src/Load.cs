/*
 * Bootstraps the game once per session. The first Load survives scene changes, picks the
 * fixed-joystick control scheme and, after a short wait, creates the csGameManager object and
 * fills its static settings. Init hands over the prefabs, builds the zone library, resets the zone
 * and zoom, stores the reciprocal screen size and initialises GUIAtlas. It then totals the levels
 * of every chapter in every zone into FinalLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Load : MonoBehaviour {

    public static Load instance;
	public GameObject PlayerGHPrefab;
	public GameObject PoofPrefab;
	public GameObject SmokePrefab;
	void Awake(){
		
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}else{
			Destroy(this.gameObject);
		}
		
		
		csGameManager.ControlScheme = csGameManager.ControlSchemes.JoystickFixed;	
		StartCoroutine(Init());
	}
	public Dictionary<int, ChallangeData> testByLevel = new Dictionary<int, ChallangeData> {
		{1, new ChallangeData("潜行","在不被敌人发现的情况下逃脱","宝石", "逃脱",1,0)},
	};
	private int id = 1;
	private string level="Level1";
	private int selectNum = 1;
	private float buttonheight = 30;
	
	private IEnumerator Init()
	{
        
			yield return new WaitForSeconds(.1f); // so GUIAtlas can see all the sprites it needs to grab
			Time.timeScale = 1;
			GameObject obj = new GameObject("csGameManager");
			csGameManager CE = obj.AddComponent<csGameManager>();
			
			// so the game can access our prefabs
			csGameManager.PlayerGHPrefab = PlayerGHPrefab;
			csGameManager.PoofPrefab = PoofPrefab;
			csGameManager.SmokePrefab = SmokePrefab;

			csGameManager.BuildZoneLibrary();
			csGameManager.CurrentZone = 0;
			csGameManager.LastZoomLevel = 2;
			float fw = Screen.width;
			float fh = Screen.height;
			// Example: a 1280×720 screen gives (1/1280, 1/720), about (0.00078, 0.00139).
			csGameManager.InverseResolution = new Vector2(1 / fw, 1 / fh);
			GUIAtlas.Init();
			csGameManager.Game = CE;
			
			csGameManager.BuildZoneLibrary();
			int count = 0;
			foreach (ZoneData zone in csGameManager.Zones) {
                foreach (ChapterData chapter in zone.Chapters) {
                    count += chapter.Levels.Count;
                }
            }
            // Example: two zones, each with three chapters of four levels, give FinalLevel 24.
            csGameManager.FinalLevel = count;

			csGameManager.HasShownControlSelection = false;
		
	}
	
	void OnGUI() {
	}

}
