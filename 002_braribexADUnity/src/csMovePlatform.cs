/*
 * Moves MovingT, or this transform when unset, between the positions of two marker transforms read
 * once in Awake. StartToOpen and StartToClose launch coroutines that step it toward the end or
 * start point by MoveSpeed*Time.deltaTime once per physics step until within 0.5 units. isOpen
 * flips when a run begins, so opening while open or closing while closed ends at once.
 */
using UnityEngine;
using System.Collections;

public class csMovePlatform : MonoBehaviour {

	#region property
	public float MoveSpeed=1f;
	public Transform m_StartPointT;
	public Transform m_EndPointT;
	
	private Vector3 m_StartPoint;
	private Vector3 m_EndPoint;
	public Transform MovingT;
	#endregion
	
	private bool isOpen=false;

	void Awake () {
		if(MovingT==null)
			MovingT=transform;
		
		m_StartPoint=m_StartPointT.position;
		m_EndPoint=m_EndPointT.position;
	}
	
	#region OpenAndClose
	public void StartToOpen()
	{
		
		StartCoroutine(StartToOpenPlatform());	
	}
	
	public void StartToClose()
	{
		
		StartCoroutine(StartToClosePlatform());	
	}

	#endregion
	#region Animation
	public IEnumerator StartToOpenPlatform()
	{
		Debug.Log("StartToOpen");
		if(isOpen)
		{
			yield return null;
		}
		else
		{
			isOpen=true;
			while(Vector3.Distance(MovingT.position,m_EndPoint)>0.5f)
			{
				if(MovingT.GetComponent<Rigidbody>()!=null)
				MovingT.GetComponent<Rigidbody>().MovePosition(MovingT.position+(Vector3.Normalize(m_EndPoint-MovingT.position)*MoveSpeed*Time.deltaTime));
				else
				{
					MovingT.Translate(Vector3.Normalize(m_EndPoint-MovingT.position)*MoveSpeed*Time.deltaTime);
				}
				yield return new WaitForFixedUpdate();
			}
		}
	}

	public IEnumerator StartToClosePlatform()
	{
		if(!isOpen)
		{
			yield return null;
		}
		else
		{
			isOpen=false;
			while(Vector3.Distance(MovingT.position,m_StartPoint)>0.5f)
			{
				// Closing writes the position directly whether or not a Rigidbody is present.
				MovingT.position+=Vector3.Normalize(m_StartPoint-MovingT.position)*MoveSpeed*Time.deltaTime;
	
				yield return new WaitForFixedUpdate();
			}
		}
	}
	#endregion
}
