using UnityEngine;

public class BlankScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("NextScene", 1f);
	}
	
	private void NextScene()
	{
		Application.LoadLevel("IslandMenu");
	}
}
