/*
 * Grenade that picks a flight path on enable and, on a hit, explodes and damages everything
 * nearby.
 */
using UnityEngine;

public class xmProjectileGrenade : xmProjectile
{
	void OnEnable(){
		if(target!=null){
			StartCoroutine("MissileRoutine");
		}else if(targetPos !=Vector3.zero ){
			StartCoroutine(MissileRoutine (targetPos));
		}
		else{
			StartCoroutine(StraightShoot(transform.forward,10));
		}
	}
	
	public override void ShowHitEffect ()
	{
		if(xmGameManager.Instance!=null)
		{
		}
		Transform _t = null ;
		// ExpolosionNormal when something was hit, ExpolosionEffect otherwise.
		if( m_hitObject!= null)
			{ GameObject cached = xmCacheManager.m_Instance.Get(CacheType.ExpolosionNormal); if( cached != null) _t = cached.transform; }
		else
			{ GameObject cached = xmCacheManager.m_Instance.Get(CacheType.ExpolosionEffect); if( cached != null) _t = cached.transform; }
		
		// Integer Random.Range excludes 3, so the sound is explosion1 or explosion2.
		if( m_audioCtrl) m_audioCtrl.PlaySound("explosion" + Random.Range(1,3));
		if( _t != null ){
			_t.position = thisT.position;
			_t.gameObject._SetActiveRecursively(true);
		}
		
		if(Physics.CheckSphere(thisT.position, 2f))
		{
			// Every non-trigger collider within 2 m except the shooter is damaged, regardless of
			// layer; an object with several colliders in range is called once per collider.
			foreach(var c in Physics.OverlapSphere(thisT.position, 2))
			{
				if(!c.isTrigger)
					if(c.gameObject != m_FromPlayer)
					{
						if(xmGameManager.Instance!=null)
							if(xmGameManager.Instance.GetDamagedAction(c.gameObject)!=null)
								xmGameManager.Instance.GetDamagedAction(c.gameObject)(m_damageValue,(int)m_WeaponType);
					}
			}
		}
	}

    public override void AutoShotHit()
    {
        hit = true;
        if (target != null)
            m_hitObject = target.GetComponent<Collider>();
        ShowHitEffect();
        // A zero-delay Invoke defers deactivation rather than doing it inside this call.
        Invoke("DisableGameObject", 0);
    }

	/// <summary>
	/// Same reset as the base overload.
	/// </summary>
	public override void Init (Vector3 pos, Quaternion rot, int damageValue)
	{
		if(hit){
			hit = false;
		}
		
		thisT.position = pos;
		thisT.rotation = rot;
		target = null;
		m_hitObject = null;
		m_damageValue = damageValue;
	}

}
