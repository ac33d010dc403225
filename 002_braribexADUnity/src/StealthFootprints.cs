/*
 * Lays a trail of prints for Owner every 0.1 seconds, alternating 0.5 units left and right of it.
 * Prints face the reverse of Owner's yaw. While HulkMode or MightyMuckActive is on, no print is
 * placed but the timer keeps running. The chain ends for good once Owner is null, so Owner must be
 * set before Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StealthFootprints : MonoBehaviour
{
    public GameObject Footprint;
    [HideInInspector]
    public GameObject Owner;

    List<GameObject> Footprints;
    bool isLeft = false;

	// Use this for initialization
	void Start ()
    {
        Footprints = new List<GameObject>();
        LayPrint();  
	}


    void LayPrint()
    {
        if (Owner != null)
        {
            if (!csGameManager.Player.HulkMode && !csGameManager.Player.MightyMuckActive)
            {
                GameObject aFootprint = Instantiate(Footprint) as GameObject;
                // Flipping before placing makes the first print a left one.
                isLeft = !isLeft;
                if (isLeft)
                {
                    aFootprint.transform.position = Owner.transform.position + Owner.transform.right * -0.5f;
                }
                else
                {
                    aFootprint.transform.position = Owner.transform.position + Owner.transform.right * 0.5f;
                }

                Vector3 aRotation = Owner.transform.eulerAngles;
                // Adding 180 degrees turns the print to face opposite Owner's heading.
                aRotation.y += 180f;
                aFootprint.transform.eulerAngles = aRotation;

                Footprints.Add(aFootprint);
            }
            StartCoroutine(LayPrintDelay());
        }
    }

    IEnumerator LayPrintDelay()
    {
        yield return new WaitForSeconds(0.1f);
        LayPrint();
    }
}
