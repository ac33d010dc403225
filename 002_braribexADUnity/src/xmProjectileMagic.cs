/*
 * Magic projectile that homes on a set target or flies straight for 10 m; a hit damages its object
 * and freezes it.
 */
using UnityEngine;

public class xmProjectileMagic : xmProjectile
{
    public enum E_xmProjectileType
    {
        MagicFire,
        MagicFroze,
    }
    void OnEnable()
    {
        if (target != null)
        {
            StartCoroutine("MissileRoutine");
        }
        else{
            StartCoroutine(StraightShoot(transform.forward,10));
        }
    }
    public override void ShowHitEffect()
    { //程序控制击中效果
        // Only a hit object triggers anything, so a straight shot that runs out of range shows
        // nothing.
        if (m_hitObject != null)
        {
            if (xmGameManager.Instance.GetDamagedAction(m_hitObject.gameObject) != null)
                xmGameManager.Instance.GetDamagedAction(m_hitObject.gameObject)(m_damageValue, (int)m_WeaponType);
            // DontRequireReceiver lets objects without an EventToFrozen method ignore the message.
            m_hitObject.SendMessage("EventToFrozen", SendMessageOptions.DontRequireReceiver);
            Transform _t= xmCacheManager.m_Instance.Get(CacheType.FrozenEffect).transform ;
			if( _t != null && m_hitObject != null){
				_t.position =  m_hitObject.transform.position;
				// Integer Random.Range gives a whole-degree yaw from 0 to 359.
				_t.localEulerAngles = new Vector3(0,Random.Range(0,360),0);
				_t.gameObject._SetActiveRecursively(true);
			}
		}
	}
}
