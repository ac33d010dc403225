/*
 * Flies the projectile out to a point and back to its launcher, like a boomerang, when no target
 * object is set; otherwise it hands over to the base homing routine. Each leg tilts the projectile
 * off the straight line, then blends its rotation toward a direct look at the goal in proportion
 * to the distance already covered, so the path curves and then straightens on arrival. On every
 * frame of both legs it checks a one-unit sphere for a hostile, non-trigger collider and applies
 * damage through AutoShotHitNoDisable at most once per checkGap seconds, without stopping the
 * flight. The object is disabled once it is back within one unit of the launcher or the launcher
 * is gone.
 */
using System.Collections;
using UnityEngine;

public class xmProjectileMagicGear : xmProjectile
{
    /// <summary>
    /// Minimum number of seconds between two damage applications while the projectile keeps
    /// overlapping targets.
    /// </summary>
    private float checkGap = 0.5f;
    /// <summary>
    /// Time.time of the last damage application. It starts at 0, so no damage lands in the first
    /// 0.5 s of game time, and it is kept across re-enables.
    /// </summary>
    private float checkTime;
    private float randZ = 40f;
    private float randX;
    private float randY;
    private float speed;

    private void OnEnable()
    {
        if (target != null)
        {
            // Started by name so that the base class coroutine MissileRoutine runs against the
            // target object.
            StartCoroutine("MissileRoutine");
        }
        else
        {
            StartCoroutine(MissileRoutineCricle(m_FromPointT));
        }
    }

    public override IEnumerator MissileRoutineCricle(Transform fromT)
    {
        speed = 50;
        thisT.LookAt(targetPos);
        // The tilt grows with range: 15 units away, with maxShootRange 30 and maxShootAngle 60,
        // gives min(1, 0.5)·60 = 30 degrees. Anything at or beyond maxShootRange gets the full
        // angle.
        float angle = Mathf.Min(1, Vector3.Distance(thisT.position, targetPos) / maxShootRange) * maxShootAngle;
        // The pitch is -angle plus randX, clamped to ±40, with randY as yaw and randZ (40) as
        // roll; this gives the curved start.
        thisT.rotation = thisT.rotation * Quaternion.Euler(Mathf.Clamp(-angle + randX, -40, 40), randY, randZ);
        var startPos = thisT.position;
        var iniRot = thisT.rotation;
        var currentDist = Vector3.Distance(thisT.position, targetPos);
        while (currentDist > 0.1f)
        {
            currentDist = Vector3.Distance(thisT.position, targetPos);
            var totalDist = Vector3.Distance(startPos, targetPos);
            // Progress ratio: 0 at launch and 1 at the target, so the rotation moves from the
            // tilted start toward facing the target head on.
            var invR = 1 - currentDist / totalDist;
            var wantedRotation = Quaternion.LookRotation(targetPos - thisT.position);
            thisT.rotation = Quaternion.Lerp(iniRot, wantedRotation, invR);
            // The step is capped at the remaining distance, so a long frame cannot carry the
            // projectile past the target.
            thisT.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime * missileSpeedModifier, currentDist));


            // The cheap CheckSphere test lets frames with nothing nearby skip the OverlapSphere
            // query and its array.
            if (Physics.CheckSphere(thisT.position, 1))
            {
                Collider cl = null;
                bool flag = false;
                foreach (var cc in Physics.OverlapSphere(thisT.position, 1))
                {
                    if (cc.gameObject.layer == LayerMask.NameToLayer("Ground")) continue;
                    // A player shot ignores the firing object and anything on the Hero layer; any
                    // other shot ignores only the Enemy layer. flag is reassigned for every
                    // collider, so each one is judged on its own.
                    if (isFromPlayer)
                    {
                        if (cc.gameObject != m_FromPlayer && cc.gameObject.layer != LayerMask.NameToLayer("Hero"))
                            flag = true;
                        else
                            flag = false;
                    }
                    else
                    {
                        if (cc.gameObject.layer != LayerMask.NameToLayer("Enemy"))
                            flag = true;
                        else
                            flag = false;
                    }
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
                    // Example: with checkGap 0.5, contacts at 1.0 s and 1.3 s apply damage only at
                    // 1.0 s, and a contact still overlapping at 1.6 s applies it again.
                    if (Time.time > checkTime + checkGap)
                    {
                        AutoShotHitNoDisable();
                        checkTime = Time.time;
                    }
                }
            }

            yield return null;
        }
        startPos = thisT.position;

        // Unity's null check is also true for a destroyed launcher, so the return leg is skipped
        // and the projectile is put away.
        if (fromT == null)
        {
            DisableGameObject();
            yield break;
        }
        currentDist = Vector3.Distance(thisT.position, fromT.position);

        thisT.LookAt(fromT.position);
        // The projectile now sits within 0.1 of targetPos, so this angle is near 0 and the return
        // tilt comes almost entirely from randX, randY and randZ.
        angle = Mathf.Min(1, Vector3.Distance(thisT.position, targetPos) / maxShootRange) * maxShootAngle;
        thisT.rotation = thisT.rotation * Quaternion.Euler(Mathf.Clamp(-angle + randX, -40, 40), randY, randZ);
        startPos = thisT.position;
        iniRot = thisT.rotation;
        while (currentDist > 1)
        {
            // Checked on every frame because the launcher can be destroyed while the projectile
            // flies back.
            if (fromT == null)
            {
                DisableGameObject();
                yield break;
            }
            currentDist = Vector3.Distance(thisT.position, fromT.position);
            var totalDist = Vector3.Distance(startPos, fromT.position);
            var invR = 1 - currentDist / totalDist;
            // Aims half a unit above the launcher's pivot rather than at the pivot itself.
            var wantedRotation = Quaternion.LookRotation(fromT.position + Vector3.up * 0.5f - thisT.position);
            thisT.rotation = Quaternion.Lerp(iniRot, wantedRotation, invR);
            thisT.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime * missileSpeedModifier, currentDist));


            if (Physics.CheckSphere(thisT.position, 1))
            {
                Collider cl = null;
                var flag = false;
                foreach (var cc in Physics.OverlapSphere(thisT.position, 1))
                {
                    if (cc.gameObject.layer == LayerMask.NameToLayer("Ground")) continue;
                    if (isFromPlayer)
                    {
                        if (cc.gameObject != m_FromPlayer && cc.gameObject.layer != LayerMask.NameToLayer("Hero"))
                            flag = true;
                        else
                            flag = false;
                    }
                    else
                    {
                        if (cc.gameObject.layer != LayerMask.NameToLayer("Enemy"))
                            flag = true;
                        else
                            flag = false;
                    }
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
                    if (Time.time > checkTime + checkGap)
                    {
                        AutoShotHitNoDisable();
                        checkTime = Time.time;
                    }
                }
            }

            yield return null;
        }
        DisableGameObject();
    }
}
