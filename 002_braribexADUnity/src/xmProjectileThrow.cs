/*
 * Launches a thrown projectile at a target object, at a stored target position, or straight ahead
 * for 10 units, in that order of preference. On impact, ShowHitEffect places a pooled explosion,
 * plays one of two sounds and damages everything solid within two units through handlers
 * registered in xmGameManager. Init readies a pooled instance for reuse.
 */
using UnityEngine;

public class xmProjectileThrow : xmProjectile
{
    private void OnEnable()
    {
        if (target != null)
        {
            StartCoroutine("MissileRoutine");
        }
        else if (targetPos != Vector3.zero)
        {
            StartCoroutine(MissileRoutine(targetPos));
        }
        else
        {
            StartCoroutine(StraightShoot(transform.forward, 10));
        }
    }


    public override void ShowHitEffect()
    {
        Transform tt = null;
        if (m_hitObject != null)
        {
            var cached = xmCacheManager.m_Instance.Get(CacheType.ExpolosionNormal);
            if (cached != null) tt = cached.transform;
        }
        else
        {
            var cached = xmCacheManager.m_Instance.Get(CacheType.ExpolosionEffect);
            if (cached != null) tt = cached.transform;
        }

        if (m_audioCtrl)
        {
            // Random.Range with int bounds excludes the maximum, so the clip is explosion1 or
            // explosion2.
            m_audioCtrl.PlaySound("explosion" + Random.Range(1, 3));
        }


        if (tt != null)
        {
            tt.position = thisT.position;
            tt.gameObject._SetActiveRecursively(true);
        }

        if (Physics.CheckSphere(thisT.position, 2f))
        {
            foreach (var cc in Physics.OverlapSphere(thisT.position, 2f))
            {
                // The firer's own object is skipped, and only objects with a registered damage
                // action are hit; an object with several colliders in range is damaged once per
                // collider.
                if (!cc.isTrigger && (cc.gameObject != m_FromPlayer) && (xmGameManager.Instance != null) && (xmGameManager.Instance.GetDamagedAction(cc.gameObject) != null))
                {
                   
                   xmGameManager.Instance.GetDamagedAction(cc.gameObject)(m_damageValue, (int) m_WeaponType);
                }
            }
        }
    }

    public override void Init(Vector3 pos, Quaternion rot, int damageValue)
    {
        if (hit)
        {
            hit = false;
        }

        thisT.position = pos;
        thisT.rotation = rot;
        target = null;
        m_hitObject = null;
        m_damageValue = damageValue;
    }
}
