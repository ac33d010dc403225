/*
 * Handles the cutscene scene. On start it hides menus and, unless this is a media replay, records
 * progress flags for the intro and the language-specific outro, then saves. After four frames it
 * routes onward through MovieFinishedPlaying.
 */
using UnityEngine;
using System.Collections;

public class CutsceneManager : MonoBehaviour 
{
	IEnumerator Start() 
	{
		Debug.Log( "Loading Cutscene: " + csGameManager.CutsceneToLoad );
		csGameManager.DisplayMenu( "NONE" );
		
		if( !csGameManager.IsMediaCutscene )
		{
			if( csGameManager.CutsceneToLoad == "csGameManager_Intro.mp4"  )		
			{
				PreviewLabs.PlayerPrefs.SetInt( "MC1", 1 ); // got to chapter 1
			}
			
			// The outro name includes the language, so CurrentLanguage "en" gives
			// "csGameManager_Outro_en.mp4"; any other cutscene name sets no flag.
			if( csGameManager.CutsceneToLoad == "csGameManager_Outro_" + csGameManager.CurrentLanguage + ".mp4"  )		
			{
				PreviewLabs.PlayerPrefs.SetInt( "MC12", 1 ); // got to chapter 12
			}
			
			csGameManager.SaveGameData();
		}
		
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		
		MovieFinishedPlaying();
	}
	
	IEnumerator PlayMovieTexture()
	{
		yield return null;
	}
	
	public void MovieFinishedPlaying( )
	{
		Debug.Log( "Movie Finished Playing" );
		
		// Media replays are checked first and clear their own flag, so the next cutscene is not
		// treated as a replay. Names that match no branch fall back to the start menu.
		if( csGameManager.IsMediaCutscene )
		{
			csGameManager.IsMediaCutscene = false;
			csGameManager.DefaultMenu = "MediaMenu";
			Application.LoadLevel ("MainMenu");
		}
		else if( csGameManager.CutsceneToLoad == "csGameManager_Intro.mp4"  )
		{
			HelpScreen.IsFirstPlay = false;
			csGameManager.CurrentChapter = 0;
			csGameManager.ReturnToChapterSelect();
		}
		else if( csGameManager.CutsceneToLoad == "csGameManager_Outro_" + csGameManager.CurrentLanguage + ".mp4"  )
		{
			Debug.Log( "Calling Level Completed for: csGameManager_Outro.mp4" );
			csGameManager.LevelFadeAlpha = 1.0f;
			csGameManager.LevelCompleted();	
		}
		else
		{
			Debug.Log( "Defaulting to start menu." );
			csGameManager.ReturnToStartMenu();
		}
	}
	
	
}
