/*
 * On load, re-enables the Menu component on the Ctrl object and destroys any leftover GameInstance
 * object.
 */
using UnityEngine;

public class MenuPlayer : MonoBehaviour {
		public Animator anim;

		void Awake(){
				if(!GameObject.Find("Ctrl").GetComponent<Menu>().enabled){
					GameObject.Find("Ctrl").GetComponent<Menu>().enabled = true;
				}
				if(GameObject.Find("GameInstance") != null){
					Destroy(GameObject.Find("GameInstance"));
				}
		}

		void Update () {
				
		}
}
