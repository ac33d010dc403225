using UnityEngine;
using System.Collections;

public class OptionMenu : MonoBehaviour {

		// Use this for initialization
		void Start () {
				FadeManager.Instance.FadeIn();
		}
	
		void Back()
		{ 
				FadeManager.Instance.FadeOut();
				StartCoroutine(LoadLevel(1f,"MainMenu"));
		}
		
		IEnumerator LoadLevel(float delay,string name) {
				yield return new WaitForSeconds(delay);
				Application.LoadLevel(name);
		}
		

		// Update is called once per frame
		void Update () {
		}
}
