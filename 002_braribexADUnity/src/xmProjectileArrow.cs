/*
 * Arrows home on an assigned target when enabled and otherwise fly straight for 10 m.
 */
using UnityEngine;

public class xmProjectileArrow : xmProjectile
{
    void OnEnable()
    {
        if (target != null)
        {
            StartCoroutine("MissileRoutine");
        }
        else
        {
            StartCoroutine(StraightShoot(transform.forward, 10));
        }
    }

}
