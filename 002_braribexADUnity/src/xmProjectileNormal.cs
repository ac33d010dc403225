/*
 * Homes on the target object with the base routine if one is set, otherwise flies straight ahead
 * for distance units.
 */
using UnityEngine;

public class xmProjectileNormal : xmProjectile
{
    private void OnEnable()
    {
        if (target != null)
        {
            StartCoroutine("MissileRoutine");
        }
        else
        {
            StartCoroutine(StraightShoot(transform.forward, distance));
        }
    }
}
