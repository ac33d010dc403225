/*
 * Start loads the scene at build index selectedLevel + 1; Update moves a 0–100 counter one step
 * per frame toward the async load progress.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour {

	public Transform football;
	
	private AsyncOperation  async = null;
	private uint _nowprocess = 0 ;

	// Use this for initialization
	void Start () {

		int level = PlayerPrefs.GetInt("selectedLevel");
		Application.LoadLevel(level + 1);
	}
	
	// Update is called once per frame
	void Update () {

		if(async == null)return;

		uint result;
		if (async.progress < 0.9f){
			result = (uint)(async.progress*100);
		}
		else{
			result = 100;
		}
		
		if( _nowprocess < result)
		{
			_nowprocess++;
		}	
		
		if(_nowprocess==100)
		{
			async.allowSceneActivation = true;
		}	
	}

}
