/*
 * Opens a case lid: Awake finds the child "case_top" and records its angle from world forward as
 * the closed angle, and Start waits five seconds before Open turns the lid each physics step until
 * that angle is at most OpenCaseAngle.
 */
using UnityEngine;
using System.Collections;

public class csCase : MonoBehaviour {

	public Transform caseTopTrans;
	public float testAngle;
	
	#region Property For Case
	private float CloseCaseAngle;
	public float OpenCaseAngle=60;
	public float OpeningSpeed=7;
	#endregion 
	void Awake()
	{
		caseTopTrans=transform.FindChild("case_top");
		CloseCaseAngle= Vector3.Angle(caseTopTrans.forward,Vector3.forward);
	}
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(5f);
		StartCoroutine(Open());
	}

	IEnumerator Open()
	{
		while(Vector3.Angle(caseTopTrans.forward,Vector3.forward)>OpenCaseAngle)
		{
			yield return new WaitForFixedUpdate();
			caseTopTrans.RotateAround(Vector3.left,-1*OpeningSpeed*Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Turns the other way until the angle is back at the closed value from Awake.
	/// </summary>
	IEnumerator  Close()
	{
		while(Vector3.Angle(caseTopTrans.forward,Vector3.forward)<CloseCaseAngle)
		{
			yield return new WaitForFixedUpdate();
			caseTopTrans.RotateAround(Vector3.left,OpeningSpeed*Time.deltaTime);
		}
	}
}
