/*
 * Moves this object's z to 95 percent of its starting value while the pointer is over it, and
 * restores it when the pointer leaves.
 */
using UnityEngine;

public class EnterLeave: MonoBehaviour {

	private float mInitPosition;

	void Start () {
		HvrEventListner.Get (gameObject.transform.gameObject).onEnter = onPointerEnter;
		HvrEventListner.Get (gameObject.transform.gameObject).onExit = onPointerExit;

		// This is captured once, so repeated enters never compound. For example, z 10 becomes 9.5
		// on enter and 10 again on exit.
		mInitPosition = this.transform.position.z;

	}

	private void onPointerEnter(GameObject go)
	{
		if (go == gameObject.transform.gameObject)
		{
			Debug.Log("onPointerEnter");
			this.transform.position = new Vector3(this.transform.position.x,this.transform.position.y, 0.95f * mInitPosition);
		}
	}

	private void onPointerExit(GameObject go)
	{
		if (go == gameObject.transform.gameObject)
		{
			Debug.Log("onPointerExit");
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, mInitPosition);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
