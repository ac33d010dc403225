/*
 * Holds an id, a name and two Transform slots; the Name setter discards its value.
 */
using UnityEngine;

public class SetBtFunctions : MonoBehaviour {

	public int id;
	public string name;
	public Transform thisT;
	public Transform gunparts;
	
	public string Name{
		set{
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	void SetFunction(){
		
	}
}
