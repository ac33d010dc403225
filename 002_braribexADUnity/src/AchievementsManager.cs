/*
 * Collects the latest value of named gameplay counters and, every five seconds, turns them into
 * achievement unlocks and progress reports. Callers use CheckForAchievement, which stores the
 * value in a shared static dictionary and makes sure a hidden manager GameObject exists. That
 * object's Start launches a coroutine that calls BatchUpdateAchievements whenever the dictionary
 * holds entries. The batch compares each counter name with one or two thresholds, records each
 * unlock once through a PlayerPrefs flag and reports fractional progress below each threshold. It
 * then checks the all-counters final flag and empties the dictionary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;






public class AchievementsManager : MonoBehaviour
{
	/// <summary>
	/// Set lazily by AchievementsManagerSingleton; while it is null, the next static call creates
	/// the GameObject that runs the batching coroutine.
	/// </summary>
	public static AchievementsManager instance;
	/// <summary>
	/// Pending updates keyed by counter name. Only the newest value per name is kept, so callers
	/// must pass running totals rather than increments. It is static, so it is shared rather than
	/// owned by a manager instance, and BatchUpdateAchievements drains it.
	/// </summary>
	public static Dictionary<string, int> AchievementUpdateList = new Dictionary<string, int>();

	/// <summary>
	/// Posts nothing itself. A second call for the same type before the next batch replaces the
	/// earlier value, so 12 followed by 14 leaves only 14 to be evaluated.
	/// </summary>
	public static void CheckForAchievement( string type, int val )
	{
		// Creating the manager here starts the five-second batching loop, so recorded values have
		// a coroutine to flush them.
		AchievementsManagerSingleton();

		if( AchievementUpdateList.ContainsKey( type ) )
		{
			AchievementUpdateList[type] = val;
		}
		else
		{
			AchievementUpdateList.Add( type, val );
		}		
	}	
	
	/// <summary>
	/// Evaluates every pending counter against its thresholds. The dictionary is only read inside
	/// the loop and is cleared afterwards, because changing it during the foreach would throw.
	/// </summary>
	public static void BatchUpdateAchievements()
	{
		foreach( KeyValuePair<string, int> kvpair in AchievementUpdateList )
		{
			string type = kvpair.Key;
			int val = kvpair.Value;

			switch( type )
			{
				// Two-tier counter, and each tier is handled on its own. With val 30 both
				// completion checks fail, so progress 0.6 is reported for the 50 tier and 0.06 for
				// the 500 tier. With val 60 the 50 tier unlocks if AC6 is still 0, and only the
				// 500 tier reports progress, at 0.12.
				case "WelkGuardsKOd":
					// The PlayerPrefs flag makes each unlock fire once across sessions. It is set
					// before posting, so later batches with higher values skip this branch.
					if( val >= 50 && PlayerPrefs.GetInt("AC6") == 0 )
					{
						PlayerPrefs.SetInt("AC6", 1);
						PostAchievement( "2836138755", true, "On Guard Completed", true );	
					}
					// Progress is posted only strictly below the threshold; at exactly 50 the
					// unlock branch runs instead and no progress is sent.
					if( val < 50 ) { PostAchievementProgress( "2836138755", (float)val/50.0f, val + " of 50 Welk Guards KO'd" ); }
					
					if( val >= 500 && PlayerPrefs.GetInt("AC7") == 0 )
					{
						PlayerPrefs.SetInt("AC7", 1);
						PostAchievement( "2836229007", true, "Welk Schmelk Completed", true );	
					}
					if( val < 500 ) { PostAchievementProgress( "2836229007", (float)val/500.0f, val + " of 500 Welk Guards KO'd" ); }	
					break;

				case "KOdByWelkGuard":
					if( val >= 50 && PlayerPrefs.GetInt("AC8") == 0 )
					{
						PlayerPrefs.SetInt("AC8", 1);
						PostAchievement( "2836204127", true, "Maroon Crush Completed", true );	
					}
					if( val < 50 ) { PostAchievementProgress( "2836204127", (float)val/50.0f, val + " of 50 times KO'd by Welk Guards" ); }
					
					if( val >= 500 && PlayerPrefs.GetInt("AC9") == 0 )
					{
						PlayerPrefs.SetInt("AC9", 1);
						PostAchievement( "2836203365", true, "Batons of Fun Completed", true );	
					}
					if( val < 500 ) { PostAchievementProgress( "2836203365", (float)val/500.0f, val + " of 500 times KO'd by Welk Guards" ); }
					break;

				case "ScientistsAlerted":
					if( val >= 100 && PlayerPrefs.GetInt("AC10") == 0 )
					{
						PlayerPrefs.SetInt("AC10", 1);
						PostAchievement( "2835997645", true, "Freak Out! Completed", true );
					}
					if( val < 100 ) { PostAchievementProgress( "2835997645", (float)val/100.0f, val + " of 100 Scientists Alerted" ); }
					break;

				case "ScientistsKOd":
					if( val >= 100 && PlayerPrefs.GetInt("AC11") == 0 )
					{
						PlayerPrefs.SetInt("AC11", 1);
						PostAchievement( "2836235012", true, "Slip and Fall Completed", true );
					}
					if( val < 100 ) { PostAchievementProgress( "2836235012", (float)val/100.0f, val + " of 100 Scientists KO'd" ); }
					break;

				case "CagesOpened":
					if( val >= 100 && PlayerPrefs.GetInt("AC12") == 0 )
					{
						PlayerPrefs.SetInt("AC12", 1);
						PostAchievement( "2836153492", true, "Mucksmith", true );
					}
					if( val < 100 ) { PostAchievementProgress( "2836153492", (float)val/100.0f, val + " of 100 cages opened" ); }
					break;

				case "CrittersSacrificed":
					if( val >= 100 && PlayerPrefs.GetInt("AC13") == 0 )
					{
						PlayerPrefs.SetInt("AC13", 1);
						PostAchievement( "2836230153", true, "Muck Martyrs Completed", true );
					}
					if( val < 100 ) { PostAchievementProgress( "2836230153", (float)val/100.0f, val + " of 100 rescue critters sacrificed" ); }
					break;

				case "CrittersRescued":
					if( val >= 100 && PlayerPrefs.GetInt("AC14") == 0 )
					{
						PlayerPrefs.SetInt("AC14", 1);
						PostAchievement( "2836132309", true, "Mighty Muck Completed", true );
					}
					if( val < 100 ) { PostAchievementProgress( "2836132309", (float)val/100.0f, val + " of 100 critters rescued" ); }
					break;

				case "KOdByOozePit":
					if( val >= 50 && PlayerPrefs.GetInt("AC15") == 0 )
					{
						PlayerPrefs.SetInt("AC15", 1);
						PostAchievement( "2836218183", true, "Dunk-a-Muck Completed", true );
					}
					if( val < 50 ) { PostAchievementProgress( "2836218183", (float)val/50.0f, val + " of 50 descents into Ooze Pits" ); }
					break;

				case "KOdByTCB":
					if( val >= 200 && PlayerPrefs.GetInt("AC16") == 0 )
					{
						PlayerPrefs.SetInt("AC16", 1);
						PostAchievement( "2836052609", true, "Muck Detected Completed", true );
					}
					if( val < 200 ) { PostAchievementProgress( "2836052609", (float)val/200.0f, val + " of 200 zaps by TCB" ); }
					break;

				case "KOdByFirePit":
					if( val >= 50 && PlayerPrefs.GetInt("AC17") == 0 )
					{
						PlayerPrefs.SetInt("AC17", 1);
						PostAchievement( "2836236430", true, "Crispy Critter Completed", true );
					}
					if( val < 50 ) { PostAchievementProgress( "2836236430", (float)val/50.0f, val + " of 50 burns by Fire Pit" ); }
					break;

				// Same two-tier pattern with 30 and 300. CheckForFinalAchievement compares this
				// counter against 30, the lower tier.
				case "GuardamatonsKOd":
					if( val >= 30 && PlayerPrefs.GetInt("AC18") == 0 )
					{
						PlayerPrefs.SetInt("AC18", 1);
						PostAchievement( "2836291024", true, "Hunks of Junk Completed", true );	
					}
					if( val < 30 ) { PostAchievementProgress( "2836291024", (float)val/30.0f, val + " of 30 Guardamaton KOs" ); }
					
					if( val >= 300 && PlayerPrefs.GetInt("AC19") == 0 )
					{
						PlayerPrefs.SetInt("AC19", 1);
						PostAchievement( "2836224624", true, "Robot Wrecker Completed", true );	
					}
					if( val < 300 ) { PostAchievementProgress( "2836224624", (float)val/300.0f, val + " of 300 Guardamaton KOs" ); }
					break;

				case "KOdByGuardamaton":
					if( val >= 30 && PlayerPrefs.GetInt("AC20") == 0 )
					{
						PlayerPrefs.SetInt("AC20", 1);
						PostAchievement( "2836057670", true, "Hammer Time Completed", true );	
					}
					if( val < 30 ) { PostAchievementProgress( "2836057670", (float)val/30.0f, val + " of 30 KOs by Guardamaton" ); }
					
					if( val >= 300 && PlayerPrefs.GetInt("AC21") == 0 )
					{
						PlayerPrefs.SetInt("AC21", 1);
						PostAchievement( "2836283209", true, "Smashed Muck Completed", true );	
					}
					if( val < 300 ) { PostAchievementProgress( "2836283209", (float)val/300.0f, val + " of 300 KOs by Guardamaton" ); }
					break;

				case "KOdByLaserGrid":
					if( val >= 100 && PlayerPrefs.GetInt("AC22") == 0 )
					{
						PlayerPrefs.SetInt("AC22", 1);
						PostAchievement( "2836162472", true, "Laser Tagged Completed", true );
					}
					if( val < 100 ) { PostAchievementProgress( "2836162472", (float)val/100.0f, val + " of 100 shocks by Laser Grid" ); }
					break;

				case "RampagePickupsCollected":
					if( val >= 250 && PlayerPrefs.GetInt("AC23") == 0 )
					{
						PlayerPrefs.SetInt("AC23", 1);
						PostAchievement( "2836274346", true, "Easy Being Green Completed", true );	
					}
					if( val < 250 ) { PostAchievementProgress( "2836274346", (float)val/250.0f, val + " of 250 Rampage pickups collected" ); }
					break;

				case "GhostPickupsCollected":
					if( val >= 200 && PlayerPrefs.GetInt("AC24") == 0 )
					{
						PlayerPrefs.SetInt("AC24", 1);
						PostAchievement( "2836266386", true, "Invisible Hand Completed", true );	
					}
					if( val < 200 ) { PostAchievementProgress( "2836266386", (float)val/200.0f, val + " of 200 Ghost pickups collected" ); }
					break;

				// Flag keys do not follow the order of the cases: this counter uses AC27 while the
				// next two use AC25 and AC26. A new counter must therefore take an unused key
				// rather than the next one in sequence.
				case "WelkHatPickupsCollected":
					if( val >= 100 && PlayerPrefs.GetInt("AC27") == 0 )
					{
						PlayerPrefs.SetInt("AC27", 1);
						PostAchievement( "2836276879", true, "Sharp Dressed Completed", true );	
					}
					if( val < 100 ) { PostAchievementProgress( "2836276879", (float)val/100.0f, val + " of 100 Welk Uniforms collected" ); }
					break;

				case "FlashPickupsCollected":
					if( val >= 150 && PlayerPrefs.GetInt("AC25") == 0 )
					{
						PlayerPrefs.SetInt("AC25", 1);
						PostAchievement( "2836211751", true, "Super-Charged Completed", true );	
					}
					if( val < 150 ) { PostAchievementProgress( "2836211751", (float)val/150.0f, val + " of 150 Flash pickups collected" ); }
					break;

				case "GaseousPickupsCollected":
					if( val >= 100 && PlayerPrefs.GetInt("AC26") == 0 )
					{
						PlayerPrefs.SetInt("AC26", 1);
						PostAchievement( "2836221705", true, "Too Many Tacos Completed", true );	
					}
					if( val < 100 ) { PostAchievementProgress( "2836221705", (float)val/100.0f, val + " of 100 Gaseous pickups collected" ); }
					break;

				case "TotalPickupsCollected":
					if( val >= 1500 && PlayerPrefs.GetInt("AC28") == 0 )
					{
						PlayerPrefs.SetInt("AC28", 1);
						PostAchievement( "2836354023", true, "Deep Pockets Completed", true );	
					}
					if( val < 1500 ) { PostAchievementProgress( "2836354023", (float)val/1500.0f, val + " of 1500 total pickups collected" ); }
					break;


				case "AlarmsCanceledByPickups":
					if( val >= 25 && PlayerPrefs.GetInt("AC29") == 0 )
					{
						PlayerPrefs.SetInt("AC29", 1);
						PostAchievement( "2836255917", true, "Sound Off Completed", true );
					}
					if( val < 25 ) { PostAchievementProgress( "2836255917", (float)val/25.0f, val + " of 25 alarms silenced by pickup" ); }
					break;


				case "EscapeAlertedGuardByPickup":
					if( val >= 10 && PlayerPrefs.GetInt("AC30") == 0 )
					{
						PlayerPrefs.SetInt("AC30", 1);
						PostAchievement( "2836290880", true, "Close Call Completed", true );
					}
					if( val < 10 ) { PostAchievementProgress( "2836290880", (float)val/10.0f, val + " of 10 escapes using pickup" ); }
					break;

				case "SwitchesHit":
					if( val >= 100 && PlayerPrefs.GetInt("AC31") == 0 )
					{
						PlayerPrefs.SetInt("AC31", 1);
						PostAchievement( "2836305402", true, "Button Masher Completed", true );
					}
					if( val < 100 ) { PostAchievementProgress( "2836305402", (float)val/100.0f, val + " of 100 switches hit" ); }
					break;

				case "KOdEnemiesWithTraps":
					if( val >= 100 && PlayerPrefs.GetInt("AC32") == 0 )
					{
						PlayerPrefs.SetInt("AC32", 1);
						PostAchievement( "2836356157", true, "Twinkle Toes Completed", true );
					}
					if( val < 100 ) { PostAchievementProgress( "2836356157", (float)val/100.0f, val + " of 100 enemy KOs by trap" ); }
					break;

				case "KOdByTraps":
					if( val >= 250 && PlayerPrefs.GetInt("AC33") == 0 )
					{
						PlayerPrefs.SetInt("AC33", 1);
						PostAchievement( "2836170519", true, "Reckless Completed", true );
					}
					if( val < 250 ) { PostAchievementProgress( "2836170519", (float)val/250.0f, val + " of 250 critter KOs by trap" ); }
					break;

				case "TotalButterfliesCollected":
					if( val >= 100 && PlayerPrefs.GetInt("AC35") == 0 )
					{
						PlayerPrefs.SetInt("AC35", 1);
						PostAchievement( "2836287564", true, "Flutter By Completed", true );
					}
					if( val < 100 ) { PostAchievementProgress( "2836287564", (float)val/100.0f, val + " of 100 butterflies caught" ); }
					break;

				case "LevelsReplayed":
					if( val >= 50 && PlayerPrefs.GetInt("AC34") == 0 )
					{
						PlayerPrefs.SetInt("AC34", 1);
						PostAchievement( "2839944102", true, "Deja Vu Completed", true );
					}
					if( val < 50 ) { PostAchievementProgress( "2839944102", (float)val/50.0f, val + " of 50 levels finished and replayed" ); }
					break;

				// Unrecognised names are only logged, and their values are still dropped by the
				// Clear below.
				default:
					Debug.Log( "Logging Unknown Achievement: " + type );
					break;
			}
		}

		// Runs after every batch, even one that unlocked nothing, because it reads csGameManager's
		// totals directly rather than the dictionary.
		CheckForFinalAchievement();

		// After clearing, a counter is evaluated again only when a new value is recorded for it.
		AchievementUpdateList.Clear();
	}
	
	/// <summary>
	/// Sets the AC36 flag once every listed csGameManager counter meets its threshold and
	/// GetAchievementCount() returns exactly 324. It posts nothing itself, and it does nothing once
	/// the flag is 1.
	/// </summary>
	public static void CheckForFinalAchievement()
	{
		// The conditions are joined with &&, so evaluation stops at the first one that fails.
		// Because the flag is tested first, the counters are not read after it has been set.
		if( PlayerPrefs.GetInt("AC36") == 0 && csGameManager.TotalButterfliesCollected >= 100 && 
		   csGameManager.TotalPickupsCollected >= 1500 &&
		   csGameManager.WelkGuardsKOd >= 500 && 
		   csGameManager.KOdByWelkGuard >= 500 &&
		   csGameManager.ScientistsAlerted >= 100 &&
		   csGameManager.ScientistsKOd >= 100 &&
		   csGameManager.CagesOpened >= 100 &&
		   csGameManager.CrittersSacrificed >= 100 &&
		   csGameManager.CrittersRescued >= 100 &&
		   csGameManager.KOdByOozePit >= 50 &&
		   csGameManager.KOdByTCB >= 200 &&
		   csGameManager.KOdByFirePit >= 50 &&
		   csGameManager.GuardamatonsKOd >= 30 &&
		   csGameManager.KOdByGuardamaton >= 30 &&
		   csGameManager.KOdByLaserGrid >= 100 &&
		   csGameManager.RampagePickupsCollected >= 250 &&
		   csGameManager.GhostPickupsCollected >= 200 &&
		   csGameManager.WelkHatPickupsCollected >= 100 &&
		   csGameManager.FlashPickupsCollected >= 150 &&
		   csGameManager.GaseousPickupsCollected >= 100 &&
		   csGameManager.AlarmsCanceledByPickups >= 25 &&
		   csGameManager.EscapeAlertedGuardByPickup >= 10 &&
		   csGameManager.SwitchesHit >= 100 &&
		   csGameManager.KOdEnemiesWithTraps >= 100 &&
		   csGameManager.KOdByTraps >= 250 &&
		   csGameManager.LevelsReplayed >= 50 &&
		   csGameManager.GetAchievementCount() == 324)
		{
			PlayerPrefs.SetInt("AC36", 1);
		}	
	}

    public static void PostAchievement(string id, bool wasObtained, string description, bool showPopup )
    {
		AchievementsManagerSingleton();
    }
	
	public static void PostAchievementProgress(string id, float percentageComplete, string description )
	{
		AchievementsManagerSingleton();
	}
	
	/// <summary>
	/// The first static call builds a new GameObject and attaches this component, whose Start then
	/// begins batching. Later calls find instance set and do nothing.
	/// </summary>
	public static void AchievementsManagerSingleton()
	{
		if( instance == null )
		{
			GameObject obj = new GameObject( "AchievementsManager" );
			instance = obj.AddComponent<AchievementsManager>();
		}
	}
	
	/// <summary>
	/// Start runs before the component's first Update rather than inside AddComponent, so batching
	/// begins slightly after the singleton is created.
	/// </summary>
	void Start()
	{
		StartCoroutine(BeginBatching());
	}
	
	/// <summary>
	/// This loop never exits on its own; it ends only when the component or its GameObject goes
	/// away. The wait uses scaled time, so with Time.timeScale at 0 no batch ever runs.
	/// </summary>
	IEnumerator BeginBatching()
	{
		while( true )
		{
			yield return new WaitForSeconds(5.0f);	
			
			// Empty intervals are skipped, and CheckForFinalAchievement is skipped with them.
			if( AchievementUpdateList.Count > 0 )
			{
				BatchUpdateAchievements();
			}
		}
	}
	
}
