/*
 * On collision with a Player-tagged collider the cube disables its box collider, plays m_KickClip
 * at its position, spawns the collapse effect and deactivates itself.
 */
using UnityEngine;

public class csCubeKickable : MonoBehaviour {

	private BoxCollider m_BoxCollider;
	
	void Awake()
	{
		m_BoxCollider=GetComponent<BoxCollider>();
	}
	void OnCollisionEnter(Collision oce)
	{
		if(oce.collider.tag.Equals("Player"))
		{
			m_BoxCollider.enabled=false;
			Debug.Log("Boom");
			AudioSource.PlayClipAtPoint(m_KickClip,transform.position);
			Instantiate(Resources.Load("effects/Collapsing_Cube"),transform.position,transform.rotation);
			gameObject.SetActive(false);
		}
	}
	
	public AudioClip m_KickClip;
}
