/*
 * Base component for a level scene. Awake registers it as Instance and spawns the game UI. Start
 * runs the overridable SetupLevel and LoadSounds, enables the fade in Update after half a second,
 * and looks up unset camera transforms after two seconds. SetupLevel sends xmOnLevelLoad, which
 * places the player and records the load time that OnLevelUnload turns into a tracked duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LevelScript : MonoBehaviour
{
	/// <summary>
	/// Set when the level loads; OnLevelUnload subtracts it from Time.time to get the seconds spent
	/// in the level.
	/// </summary>
	private float TimeAtLoad;
	
	public static LevelScript Instance;
	
	public Transform mainCamRootTrans = null;
	public Transform mainCamTrans = null;

	/// <summary>
	/// False for the first 0.5 s after Start, so for that time Update leaves LevelFadeAlpha at the
	/// 1 that SetupLevel set.
	/// </summary>
	private bool ReadyToFade;

	void Awake()
	{
		Instance = this;
		
		GameObject.Instantiate( Resources.Load( "csGameUI" ) );
	}

	IEnumerator Start()
	{
		csGameManager.PlayerCoins = 0;
		csGameManager.ActiveLevelScript = this;
		SetupLevel();
		LoadSounds();
		// Not awaited, so the 0.5 s fade delay runs alongside the 2 s wait below.
		StartCoroutine( FadeCountdown() );
		yield return new WaitForSeconds( 2 );
		if( mainCamRootTrans == null )
		{
			mainCamRootTrans = GameObject.Find("MainCameraRoot").transform;
		}
		if( mainCamTrans == null )
		{
			mainCamTrans = GameObject.Find("Main Camera").transform;
		}
	}

	IEnumerator FadeCountdown()
	{
		yield return new WaitForSeconds( 0.5f );
		ReadyToFade = true;
	}

	void Update()
	{
		if( Input.GetKeyDown( KeyCode.H ) )
		{
			HUD.ToggleHudDisplay();
		}
		if( Input.GetKeyDown( KeyCode.M ) )
		{
			csGameManager.ToggleMusic();
		}
		if( ReadyToFade )
		{
			// Alpha moves at 3 per second and is clamped to 0..1, so a fade in from 1 takes about
			// a third of a second. At 60 fps each frame takes about 0.05 off.
			if( csGameManager.LevelFadeIn )
			{
				if( csGameManager.LevelFadeAlpha > 0 )
				{
					csGameManager.LevelFadeAlpha -= Time.deltaTime * 3f;
				}
				if( csGameManager.LevelFadeAlpha < 0 )
				{
					csGameManager.LevelFadeAlpha = 0;
				}
			}
			else
			{
				if( csGameManager.LevelFadeAlpha < 1f )
				{
					csGameManager.LevelFadeAlpha += Time.deltaTime * 3f;
				}
				if( csGameManager.LevelFadeAlpha > 1f )
				{
					csGameManager.LevelFadeAlpha = 1f;
				}
			}
		}
	}
	
	public virtual void LoadSounds()
	{
		//to be overwritten in the child classes
	}
	
	public virtual void SetupLevel()
	{
		csGameManager.SleepDistance = 2700f;
		csGameManager.TimeLevelStarted = Time.time;
		csGameManager.LevelFadeAlpha = 1f;
		csGameManager.LevelFadeIn = true;
		
		// SendMessage is synchronous, so xmOnLevelLoad on this object has placed the player before
		// the HUD menu is shown.
		SendMessage( "xmOnLevelLoad", SendMessageOptions.DontRequireReceiver );
		
		csGameManager.DisplayMenu( "HUD" );
	}

	public void OnLevelUnload()
	{
		PauseMenu.ResetPurchases();
		
		float timeSinceLoad = Time.time - TimeAtLoad;
		
		csGameManager.TrackEvent( "Time Logged In Levels", timeSinceLoad, true );
		
		// This is compared before LastLevelPlayed is overwritten, so moving to a different level
		// resets the fail streak.
		if( csGameManager.LastLevelPlayed != csGameManager.CurrentLevel )
		{
			csGameManager.LevelFailCount = 0;
		}
		
		csGameManager.LastLevelPlayed = xmGameData.selectLevelNum;
	}
	
	public void xmOnLevelLoad()
	{
		GameObject obj = GameObject.Find( "Player" );
		csGameManager.Player = obj.GetComponent<CEPlayer>();
		GameObject start = GameObject.FindGameObjectWithTag( "StartPoint" );
		// The player is placed one unit above the StartPoint marker and takes its rotation.
		obj.transform.position = start.transform.position + Vector3.up;
		obj.transform.rotation = start.transform.rotation;
		SendMessage( "OnLevelStart", SendMessageOptions.DontRequireReceiver );
		csGameManager.GameplayEnded = false;
		csGameManager.SetThemeToBase();
		
		if( csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing )
		{
			// The LineDrawer is attached to this level object only under the path-drawing scheme.
			csGameManager.ActiveLineDrawer = gameObject.AddComponent<LineDrawer>();
		}
		
		TimeAtLoad = Time.time;
	}

	public void OnLevelLoad()
	{
		Debug.Log( "Level Loading" );

		ChapterData data = csGameManager.Zones[csGameManager.CurrentZone].Chapters[csGameManager.CurrentChapter];

		// Unlike xmOnLevelLoad, this variant instantiates PlayerPrefab rather than finding an
		// existing Player, and it does not reset the theme.
		GameObject obj = (GameObject)Object.Instantiate( csGameManager.PlayerPrefab );
		csGameManager.Player = obj.GetComponent<CEPlayer>();
		GameObject start = GameObject.FindGameObjectWithTag( "StartPoint" );
		obj.transform.position = start.transform.position + Vector3.up;
		obj.transform.rotation = start.transform.rotation;
		SendMessage( "OnLevelStart", SendMessageOptions.DontRequireReceiver );
		csGameManager.GameplayEnded = false;
		
		Debug.Log( "Level Finished Loading" );
		
		if( csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing )
		{
			csGameManager.ActiveLineDrawer = gameObject.AddComponent<LineDrawer>();
		}
		
		TimeAtLoad = Time.time;
	}

	public void OnLevelComplete()
	{
		string zone = csGameManager.Zones[csGameManager.CurrentZone].Chapters[csGameManager.CurrentChapter].Index.ToString();
		int sublevel = csGameManager.GetAdjustedIndex();
		
		// Zones "1" to "4" play the end-door sound; "5" and any other value play nothing here.
		switch( zone )
		{
		case "1":
		case "2":
		case "3":
		case "4":
			csGameManager.PlaySound( csGameManager.sEndLevelDoor, Vector3.zero );
			break;
		case "5":
			break;
		}
		
		csGameManager.TrackEvent( "Levels Completed", true );
		
		// The AC5 key in PlayerPrefs makes this branch run once, because after it is set to 1 the
		// check fails on later completions.
		if( csGameManager.GetAchievementCount() >= 300 && PlayerPrefs.GetInt("AC5") == 0 )
		{
			PlayerPrefs.SetInt("AC5", 1);
			if( csGameManager.ProductionAPI == csGameManager.ProductionAPIs.CRYSTAL )
			{
			}
		}
	}

	public void OnLevelFailed()
	{
		csGameManager.PlaySound( csGameManager.sLevelFailed, Vector3.zero );
		
		if( csGameManager.Game != null && csGameManager.Game.ActiveTheme != null )
		{
			csGameManager.Game.ActiveTheme.volume = 0;
		}
		
		int sublevel = csGameManager.GetAdjustedIndex();
		
		// Builds a label such as "3-2" from the chapter Index and the adjusted sub-level.
		string levelZone = csGameManager.Zones[csGameManager.CurrentZone].Chapters[csGameManager.CurrentChapter].Index.ToString() + "-" + sublevel;
		
		Dictionary<string,string> timePlayed = new Dictionary<string, string>();
		timePlayed.Add("level", levelZone);
		
		// Repeated fails on the same level raise LevelFailCount; OnLevelUnload clears it when the
		// level changes.
		if( csGameManager.LastLevelPlayed == csGameManager.CurrentLevel )
		{
			csGameManager.LevelFailCount++;
		}
	}
}
