/*
 * Moves this object along x in proportion to another transform's x position, keeping its own y and
 * z.
 */
using UnityEngine;

public class xmMenuSliderEffect1 : MonoBehaviour {

	public Transform DepanceT;
	
	private Transform thisT;

	private float startPosX;

	public float m_Dir = -0.1f;

	public float m_OffsetAddition = 0.0f;

	private void Awake(){
		thisT = transform;
	}
	
	private void Start () {
		startPosX = thisT.position.x;
	}
	
	private void Update () {
		// Lerp with t of 1 jumps straight to the target. With m_Dir -0.1, moving DepanceT 10 units
		// right moves this object 1 unit right.
		thisT.position = Vector3.Lerp(thisT.position, new Vector3(startPosX - DepanceT.position.x * m_Dir + m_OffsetAddition, thisT.position.y, thisT.position.z), 1f);
	}
}
