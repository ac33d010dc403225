/*
 * Quit-prompt singleton whose Back method logs and calls the base Destroy.
 */
using UnityEngine;

public class QuitMenu : PrefabSingleton<QuitMenu> {

	public void Show(){
		Debug.Log ("ShowQuitMenu");
	}
	
	void Quit()
	{
		Debug.Log ("Quit");
		Application.Quit();
	}

	void Back()
	{
		Debug.Log ("Back");
		Destroy();
	}

}
