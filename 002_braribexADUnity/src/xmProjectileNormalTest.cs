/*
 * Waits in place until a solid collider other than its own overlaps a two-unit sphere at its spawn
 * point, then records that collider, zeroes distance and sets hit. InitRef caches the
 * LightningBolt component and the first child ParticleSystem.
 */
using System.Collections;
using UnityEngine;

public class xmProjectileNormalTest : xmProjectile
{
    public LightningBolt m_LightBolt;

    private void OnEnable()
    {
        StartCoroutine(UpdateProjectile());
    }

    public override void InitRef()
    {
        m_LightBolt = GetComponent<LightningBolt>();
        m_ParticleSys = GetComponentInChildren<ParticleSystem>();
    }

    private IEnumerator UpdateProjectile()
    {
        // The position is read once, so the check stays at the spawn point even if the object
        // moves.
        var pos = transform.position;
        var radius = 2f;
        while (true)
        {
            if (Physics.CheckSphere(pos, radius))
            {
                Collider cl = null;
                bool flag = true;
                foreach (var cc in Physics.OverlapSphere(pos, radius))
                {
                    if (cc.gameObject.layer == LayerMask.NameToLayer("Ground")) continue;
                    // Any non-trigger collider outside the Ground layer counts, whichever side it
                    // is on, and the first one found ends the scan.
                    if (!cc.isTrigger && flag)
                    {
                        if (cc.GetComponent<Collider>() != gameObject.GetComponent<Collider>())
                        {
                            cl = cc.GetComponent<Collider>();
                            break;
                        }
                    }
                }
                if (cl != null)
                {
                    m_hitObject = cl;
                    // Zeroing distance and breaking out of the loop ends the per-frame polling
                    // before hit is set.
                    distance = 0;
                    break;
                }
            }
            yield return null;
        }
        HitEnemy();
    }

    private void HitEnemy()
    {
        hit = true;
    }
}
