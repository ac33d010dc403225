/*
 * Removes the object half a second after it appears.
 */
using UnityEngine;
using System.Collections;

public class StealthFootprint : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        StartCoroutine(Die());
	}
	
	IEnumerator Die()
    {
        yield return new WaitForSeconds(0.5f);

        Destroy(gameObject);
    }
}
