/*
 * Keeps the first instance that wakes in a static field, so other scripts can reach its two text
 * meshes.
 */
using UnityEngine;

public class csLog : MonoBehaviour {

	public static csLog instance;
	public TextMesh tm;
	public TextMesh tm1;

	// Use this for initialization
	void Awake () {

		if (instance == null) {

			instance = this;



		}
		
	}


	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
