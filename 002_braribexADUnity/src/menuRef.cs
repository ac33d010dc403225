/*
 * Shares the first MenuRef created through a static instance and exposes its points array.
 */
using UnityEngine;

public class MenuRef : MonoBehaviour {
		public Transform[] points;
		public static MenuRef instance;
		// Use this for initialization
		void Awake () {
				if(instance == null){
						instance = this;
				}
		}
		
		void Start () {
		
		}

		void Update () {
		}
}
