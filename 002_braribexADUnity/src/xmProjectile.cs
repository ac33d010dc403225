/*
 * Shared base for projectiles. A caller places and arms one through an Init overload, which clears
 * hit, target and m_hitObject. The subclass OnEnable then starts a flight coroutine:
 * MissileRoutine homes on a Transform, MissileRoutine(Vector3) homes on a point with its own
 * overlap tests, and StraightShoot flies straight for a set distance. Flights end in AutoShotHit
 * or HandShotHit, which set the shared hit flag that stops every loop, apply damage and a cached
 * effect through ShowHitEffect, and deactivate the object. Separately, Update deactivates a
 * projectile that has not moved in half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class xmProjectile : MonoBehaviour
{

    public GameObject GameObject;
    public Transform thisT;
    public InitSettings Settings;
    public xmAudioCtrl m_audioCtrl;
    public Transform target;
    public Vector3 targetPos;
    public bool hit;
    public int m_damageValue;
    public GameObject m_FromPlayer;
    protected Transform m_FromPointT;
    protected WeaponType m_WeaponType;
    public ParticleSystem m_ParticleSys;

    public float distance = 10f; // in meters
    /// <summary>
    /// Collider that receives damage in ShowHitEffect; set by the overlap tests or taken from the
    /// target's collider.
    /// </summary>
    public Collider m_hitObject;
    /// 攻击命中角色层级
    LayerMask playerMask = 1 << 8;
    LayerMask heroMask = 1 << 9;
    LayerMask enemyMask = 1 << 10;
    protected float maxShootRange = 10f;
    protected float maxShootAngle = 20f;
    public bool isFromPlayer = true;
    protected float missileSpeedModifier = 0.4f;//子弹飞行速度修正

    private float checkGap = 0.5f;//检测子弹是否出出在loader的检测时间
    /// <summary>
    /// recordTime and oldPos hold the last sample taken by the stall check in Update.
    /// </summary>
    private float recordTime;
    Vector3 oldPos = Vector3.zero;
    void Awake()
    {
        thisT = transform;
        m_audioCtrl = GetComponent<xmAudioCtrl>();
        GameObject = gameObject;
        // Overrides any Speed set in the inspector, so ProjectileUpdate and the homing routines
        // start from 20 units per second.
        Settings.Speed = 20;
        // Hook for subclasses, run after the base references are cached.
        InitRef();
    }

    public virtual void InitRef()
    {
    }

    void OnDisable()
    {
        // Resets shared state for the next activation. isFromPlayer becomes false here, so after
        // the first use a player shot needs it set again before it is enabled.
        distance = 10f;
        hit = false;
        isFromPlayer = false;
        m_FromPlayer = null;
    }

    public virtual void Init(Vector3 pos, Quaternion rot, int damageValue)
    {
        if (hit)
        {
            hit = false;
        }

        thisT.position = pos;
        thisT.rotation = rot;
        // Target is cleared here, so a homing shot needs target assigned after Init and before the
        // object is enabled, which is when the subclass OnEnable checks it.
        target = null;
        m_hitObject = null;
        m_damageValue = damageValue;
    }

    public virtual void Init(Vector3 pos, Vector3 eulerAngle, int damageValue, float cDistance)
    {
        if (hit)
        {
            hit = false;
        }

        thisT.position = pos;
        thisT.localEulerAngles = eulerAngle;
        target = null;
        m_hitObject = null;
        distance = cDistance;
        m_damageValue = damageValue;
    }

    public virtual void Init(Transform fromPoint, Vector3 pos, Quaternion rot, int damageValue)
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
        m_FromPointT = fromPoint;
    }

    public virtual void Init(WeaponType weapontype, Vector3 pos, Vector3 targetpos, Quaternion rot, int damageValue)
    {
        if (hit)
        {
            hit = false;
        }

        thisT.position = pos;
        thisT.rotation = rot;
        target = null;
        // Only this overload sets targetPos; the other overloads leave any earlier value in place.
        targetPos = targetpos;
        m_hitObject = null;
        m_damageValue = damageValue;
        m_WeaponType = weapontype;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="weapontype">武器类型</param>
    /// <param name="pos">创建的位置</param>
    /// <param name="rot">创建时的旋转角度</param>
    /// <param name="damageValue">杀敌的伤害值</param>
    /// <param name="cDistance">射程</param>
    public virtual void Init(WeaponType weapontype, Vector3 pos, Quaternion rot, int damageValue, float cDistance)
    {
        if (hit)
        {
            hit = false;
        }
        thisT.position = pos;
        thisT.rotation = rot;
        distance = cDistance;
        target = null;
        m_hitObject = null;
        m_damageValue = damageValue;
        m_WeaponType = weapontype;
    }
    public virtual void ProjectileUpdate()
    {
        if (hit)
        {
            return;
        }
        // Grows a shortened projectile back to full length at 8 per second, e.g. from 0 to 1 in
        // 0.125 s, capped at 1.
        if (transform.localScale.z != 1)
        {
            thisT.localScale = new Vector3(1, 1, Mathf.Min(1.0f, thisT.localScale.z + Time.deltaTime * 8));
        }
        // Advances one frame along forward at Settings.Speed units per second.
        Vector3 targetpos = thisT.position + thisT.forward * Settings.Speed * Time.deltaTime;
        thisT.position = targetpos;
    }
    /// <summary>
    /// 旋转球追逐逻辑
    /// </summary>
    /// <returns></returns>
    public virtual IEnumerator MissileRoutineCricle(Transform fromT)
    {
        yield return null;
    }

    /// <summary>
    /// 追逐逻辑
    /// </summary>
    /// <returns></returns>
    public virtual IEnumerator MissileRoutine()
    {
        // With the default maxShootAngle of 20, randX lies in [-20, -5), so the launch always
        // pitches upward.
        float randX = Random.Range(-maxShootAngle, -5);
        float randY = Random.Range(-30f, 30);
        float randZ = Random.Range(-10f, 10f);
        // Requires target to be set, since it is dereferenced here before any null check.
        thisT.LookAt(target.position);

        // Extra pitch grows with distance up to maxShootRange. A target 5 m away gives 10 degrees,
        // so the total pitch lies in [-30, -15], and negative X tilts forward upward.
        float angle = Mathf.Min(1, Vector3.Distance(thisT.position, target.position) / maxShootRange) * maxShootAngle;

        thisT.rotation *= Quaternion.Euler(Mathf.Clamp(-angle + randX, -40, 40), randY, randZ);
        var start = thisT.position;

        var iniRot = thisT.rotation;
        while (!hit && target != null)
        {
            // A deactivated target counts as reached: AutoShotHit deactivates the projectile and
            // clears target, so the null branch below ends the coroutine.
            if (!target.gameObject.activeSelf)
            {
                AutoShotHit();
            }
            if (target == null)
            {
                target = null;
                gameObject._SetActiveRecursively(false);
                yield break;
            }

            float currentDist = Vector3.Distance(thisT.position, target.position);

            if (currentDist < 0.25 && !hit)
            {// 小于0.25 的距离，我们就认为是与目标碰上了
                AutoShotHit();
            }

            if (target != null)
            {
                float totalDist = Vector3.Distance(start, target.position);
                // Fraction of the flight done. Starting 10 m away and now 4 m away gives 0.6, a
                // 60% blend from the launch rotation toward facing the target. If the target moves
                // off and the ratio goes negative, Lerp clamps to the launch rotation.
                float invR = 1.0f - (currentDist / totalDist);

                var wantedRotation = Quaternion.LookRotation(target.position - thisT.position);
                thisT.rotation = Quaternion.Lerp(iniRot, wantedRotation, invR);
                // The step is capped at the remaining distance, so it never passes the target;
                // with Speed 20 and 0.02 s frames it is 0.16 m.
                thisT.Translate(Vector3.forward * Mathf.Min(Settings.Speed * Time.deltaTime * missileSpeedModifier, currentDist));
            }
            else
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// 追逐移动
    /// </summary>
    /// <param name="targetPos">目标位置</param>
    /// <returns></returns>
    public virtual IEnumerator MissileRoutine(Vector3 targetPos)
    {
        // A fixed -30 degree pitch replaces the random offsets. With angle up to 20, the total
        // pitch runs from -30 near the launch point to a clamped -40 at 5 m or more.
        float randX = -30;
        float randY = 0f;
        float randZ = 0;

        thisT.LookAt(targetPos);
        float angle = Mathf.Min(1, Vector3.Distance(thisT.position, targetPos) / maxShootRange) * maxShootAngle;

        thisT.rotation *= Quaternion.Euler(Mathf.Clamp(-angle + randX, -40, 40), randY, randZ);
        var start = thisT.position;

        var iniRot = thisT.rotation;
        while (!hit)
        {
            float currentDist = Vector3.Distance(thisT.position, targetPos);

            if (currentDist < 0.25 && !hit)
            {// 小于0.25 的距离，我们就认为是与目标碰上了
                AutoShotHit();
            }

            float totalDist = Vector3.Distance(start, targetPos);
            // Same blend as the Transform version, but totalDist stays fixed because the point
            // does not move.
            float invR = 1.0f - (currentDist / totalDist);

            var wantedRotation = Quaternion.LookRotation(targetPos - thisT.position);
            thisT.rotation = Quaternion.Lerp(iniRot, wantedRotation, invR);
            thisT.Translate(Vector3.forward * Mathf.Min(Settings.Speed * Time.deltaTime * missileSpeedModifier, currentDist));
            // Besides the 0.25 m arrival test, any suitable collider within 1 m ends the flight.
            if (Physics.CheckSphere(thisT.position, 1.0f))
            {
                Collider hittag = null;
                bool tResult = false;
                foreach (var c in Physics.OverlapSphere(thisT.position, 1.0f))
                {
                    // Ground is ignored. Player shots skip their shooter and the Hero layer, and
                    // other shots skip the Enemy layer. Triggers and this projectile's own
                    // collider are also skipped, and the first match wins.
                    if (c.gameObject.layer == LayerMask.NameToLayer("Ground"))
                        continue;

                    if (isFromPlayer)
                    {
                        if (c.gameObject != m_FromPlayer && c.gameObject.layer != LayerMask.NameToLayer("Hero"))
                        {
                            tResult = true;
                        }
                        else
                            tResult = false;
                    }
                    else
                    {
                        if (c.gameObject.layer != LayerMask.NameToLayer("Enemy"))
                        {
                            tResult = true;
                        }
                        else
                            tResult = false;
                    }


                    if (!c.isTrigger && tResult)
                    {
                        if (c.GetComponent<Collider>() != gameObject.GetComponent<Collider>())
                        {
                            hittag = c.GetComponent<Collider>();
                            break;
                        }
                    }

                }
                // AutoShotHit replaces this collider only when target is set.
                if (hittag != null)
                {
                    m_hitObject = hittag;
                    AutoShotHit();
                }
            }
            yield return null;
        }
    }
    /// <summary>
    /// 直射
    /// </summary>
    /// <param name="velocity"></param>
    /// <param name="distance"></param>
    /// <returns></returns>
    public virtual IEnumerator StraightShoot(Vector3 velocity, float distance)
    {
        // velocity is overwritten with forward and the speed is fixed at 20, so Settings.Speed has
        // no effect here; a distance of 10 lasts 0.5 s.
        Vector3 start = transform.position;
        int speed = 20;
        velocity = transform.forward;
        float radius = 0.5f;
        int WallMask = 1 << 13;
        Collider hitWall = null;
        Vector3 hitPoint = Vector3.zero;
        while (distance > 0f)
        {
            // The overlap test uses the position dropped to y = 0, so it checks a 0.5 m sphere at
            // ground level under the projectile.
            Vector3 _pos = transform.position;
            _pos.y = 0;
            if (Physics.CheckSphere(_pos, radius))
            {
                Collider hittag = null;
                bool tResult = false;
                foreach (var c in Physics.OverlapSphere(_pos, radius))
                {
                    if (c.gameObject.layer == LayerMask.NameToLayer("Ground"))
                        continue;
                    if (isFromPlayer)
                    {
                        if (c.gameObject != m_FromPlayer && c.gameObject.layer != LayerMask.NameToLayer("Hero"))
                        {
                            tResult = true;
                        }
                        else
                        {
                            tResult = false;
                        }

                    }
                    else
                    {

                        if (c.gameObject.layer != LayerMask.NameToLayer("Enemy"))
                        {
                            tResult = true;
                        }
                        else
                        {
                            tResult = false;
                        }
                    }

                    if (!c.isTrigger && tResult)
                    {
                        if (c.GetComponent<Collider>() != gameObject.GetComponent<Collider>())
                        {
                            hittag = c.GetComponent<Collider>();
                            break;
                        }
                    }
                }

                if (hittag != null)
                {
                    m_hitObject = hittag;
                    // Zeroing distance ends the loop after this frame's move, and HandShotHit then
                    // damages m_hitObject.
                    distance = 0;
                }

            }
            else
            {
                // This local shadows the hit field.
                RaycastHit hit;
                // With nothing overlapping, a ray 2 m ahead against layer 13 records the last
                // non-trigger wall seen. Once a later ray finds nothing after a wall was recorded,
                // the projectile snaps back to that point and stops, reaching HandShotHit with
                // m_hitObject still null.
                if (Physics.Raycast(transform.position, velocity.normalized, out hit, 2, WallMask))
                {
                    if (!hit.collider.isTrigger)
                    {
                        hitWall = hit.collider;
                        hitPoint = hit.point;
                    }
                }
                else if (hitWall != null)
                {
                    transform.position = hitPoint;
                    break;
                }
            }
            distance -= speed * Time.deltaTime;
            transform.localPosition += velocity * (float)speed * Time.deltaTime;
            yield return 0;

        }
        // Reached alike on running out of range, an overlap hit or a wall stop.
        HandShotHit();
    }

    /// <summary>
    /// Ends a straight shot. Unlike AutoShotHit, it does not take the collider from target, and it
    /// clears m_hitObject and target after the effect.
    /// </summary>
    public void HandShotHit()
    {
        hit = true;
        ShowHitEffect();
        m_hitObject = null;
        target = null;
        GameObject._SetActiveRecursively(false);
    }

    /// <summary>
    /// 自动击中
    /// </summary>
    public virtual void AutoShotHit()
    {
        // When a target exists, its collider replaces any collider found by the overlap tests.
        hit = true;
        if (target != null)
            m_hitObject = target.GetComponent<Collider>();
        ShowHitEffect();
        DisableGameObject();
    }

    /// <summary>
    /// Same as AutoShotHit but leaves the object active; hit still stops the flight loops and the
    /// per-frame updates.
    /// </summary>
    public virtual void AutoShotHitNoDisable()
    {
        hit = true;
        if (target != null)
            m_hitObject = target.GetComponent<Collider>();
        ShowHitEffect();
    }


    protected void DisableGameObject()
    {
        target = null;
        GameObject._SetActiveRecursively(false);
    }

    /// <summary>
    /// 子弹击中
    /// </summary>
    /// <param name="target"></param>
    public virtual void ProjectileBallUpdate(Vector3 target)
    {
        if (hit)
        {
            return;
        }
        // The step is a fraction of the remaining gap, so the approach slows as it closes. Speed
        // 20 at 0.02 s frames covers 40% of the gap per frame, and above 1 it passes beyond the
        // point.
        Vector3 direction = target - thisT.position;
        Vector3 targetPos = thisT.position + direction * Settings.Speed * Time.deltaTime;
        thisT.LookAt(target);
        thisT.position = targetPos;
    }

    /// <summary>
    /// 显示击中效果
    /// </summary>
    public virtual void ShowHitEffect()
    {

        // Only an active hit object is damaged: the per-object delegate from xmGameManager
        // receives the damage and the weapon type as an int.
        if (m_hitObject != null && m_hitObject.gameObject.activeSelf)
        {
            if (xmGameManager.Instance.GetDamagedAction(m_hitObject.gameObject) != null)
                xmGameManager.Instance.GetDamagedAction(m_hitObject.gameObject)(m_damageValue, (int)m_WeaponType);


            Transform _t = null;
            // Enemy and Player layers get AttackEffect and anything else gets HitEffectWhite,
            // placed at the hit collider's bounds point nearest the projectile.
            if (m_hitObject.gameObject.layer == LayerMask.NameToLayer("Enemy") || m_hitObject.gameObject.layer == LayerMask.NameToLayer("Player"))
                _t = xmCacheManager.m_Instance.Get(CacheType.AttackEffect).transform;
            else
                _t = xmCacheManager.m_Instance.Get(CacheType.HitEffectWhite).transform;
            if (_t != null && m_hitObject != null)
            {
                _t.position = m_hitObject.ClosestPointOnBounds(thisT.position);
                _t.gameObject._SetActiveRecursively(true);
            }
        }


    }

    void Update()
    {
        // Stall check: every 0.5 s the position is sampled, and an unchanged position deactivates
        // the projectile. recordTime does not advance while disabled, so the first Update after
        // re-enabling samples at once against the old position.
        if (Time.time > recordTime + checkGap)
        {
            if (thisT.position == oldPos)
            {
                DisableGameObject();
            }
            else
            {
                recordTime = Time.time;
                oldPos = thisT.position;
            }
        }
    }

    [System.Serializable]
    public class InitSettings
    {

        public InitSettings()
        { }

        public InitSettings(InitSettings inSettings)
        {
            Damage = inSettings.Damage;
            Speed = inSettings.Speed;
            m_WeaponType = inSettings.m_WeaponType;
        }

        public int Damage;
        /// <summary>
        /// The default of 10 is replaced by 20 in xmProjectile.Awake.
        /// </summary>
        public float Speed = 10;
        public WeaponType m_WeaponType;
    }
}
