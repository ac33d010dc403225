/*
 * Launcher rocket that always flies straight for 10 m, since both branches of OnEnable are the
 * same, and explodes with 5 m area damage.
 */
using UnityEngine;

public class xmProjectileLauncher : xmProjectile
{
    void OnEnable()
    {
        if (target != null)
        {
            StartCoroutine(StraightShoot(transform.forward, 10));
        }
        else
        {
            StartCoroutine(StraightShoot(transform.forward, 10));
        }
    }

    public override void ShowHitEffect() //程序控制击中效果
    {
        if (xmGameManager.Instance != null)
        { }
        Transform _t = null;
        var cached = xmCacheManager.m_Instance.Get(CacheType.ExpolosionNormal);
        if (cached != null) _t = cached.transform;

        if (m_audioCtrl) m_audioCtrl.PlaySound("explosion" + Random.Range(1, 3));
        if (_t != null)
        {
            _t.position = thisT.position;
            _t.gameObject._SetActiveRecursively(true);
        }

        // StraightShoot ends in HandShotHit, so this explosion happens whether the shot hit
        // something, stopped at a wall or ran out of range.
        if (Physics.CheckSphere(thisT.position, 5f))
        {
            // Damages every non-trigger collider within 5 m except the shooter, with no layer
            // filter.
            foreach (var c in Physics.OverlapSphere(thisT.position, 5))
            {
                if (!c.isTrigger)
                    if (c.gameObject != m_FromPlayer)
                    {
                        if (xmGameManager.Instance.GetDamagedAction(c.gameObject) != null)
                            xmGameManager.Instance.GetDamagedAction(c.gameObject)(m_damageValue, (int)m_WeaponType);
                    }
            }
        }

    }
}
