using UnityEngine;
using System.Xml.Serialization;

public class test : MonoBehaviour {
	
	void Start()
	{

	}
	// Update is called once per frame
	void Update () {
	}


}
