/*
 * A melee guard on the "Team2" faction patrols waypoints and, on each AI tick, works through an
 * ordered set of checks. It may die to a rampaging player close by, or get stunned by gas. If it
 * already holds a Target, it chases, attacks, salutes a disguised player or loses interest.
 * Without a Target, it scans for the nearest "Team1" character and decides whether to lock on,
 * registering itself in that character's Assailants list. DropTarget undoes the lock and re-arms
 * the alert sound. Burn, Melt and Die play death animations and destroy the object. Two coroutines
 * started at initialization drive distance-scaled footsteps and a random cooldown shared by the
 * flavor and deaggro voice clips.
 */
using UnityEngine;
using System.Collections;

public class NPC_WelkGuard : CEEnemy
{
    /// <summary>
    /// The character currently chased, and null while patrolling; OnDestinationReached only moves
    /// on to the next waypoint when this is null.
    /// </summary>
    [HideInInspector]
    public CECharacter Target;
    /// <summary>
    /// The character last locked onto, used so the alert sound and effect only fire when a
    /// different character is acquired; DropTarget clears it.
    /// </summary>
    [HideInInspector]
    public CECharacter LastTarget;
    public AudioClip sSink;
    public AudioClip sBurned;
    public AudioClip sSalute;
    public AudioClip sGassed;
    public AudioClip sFootstep1;
    public AudioClip sFootstep2;
    public AudioClip sFootstep3;
    public AudioClip sFootstep4;
    public AudioClip sFlavor1;
    public AudioClip sFlavor2;
    public AudioClip sFlavor3;
    public AudioClip sFlavor4;
    public AudioClip sFlavor5;
    public AudioClip sFlavor6;
    public AudioClip sFlavor7;
    public AudioClip sDeaggro1;
    public AudioClip sDeaggro2;
    public AudioClip sDeaggro3;
    public MeshRenderer Shadow;

    /// <summary>
    /// Lets the alert sound play once for each lock-on; it is cleared after playing and set again
    /// in DropTarget.
    /// </summary>
    private bool AlertReady = false;
    /// <summary>
    /// Counts AI ticks while a Target is held. Once it reaches 5, the chase branch is skipped for
    /// one tick and the scan branch resets it and looks for a target again.
    /// </summary>
    private int ResetTargetTimer = 0;
    /// <summary>
    /// Counts consecutive idle AI ticks while not following anyone; more than 5 sets
    /// DestinationInLineOfSight.
    /// </summary>
    private int IdleCounter = 0;
    /// <summary>
    /// This guard's own CECharacter component, the key it uses in targets' Assailants lists.
    /// </summary>
    private CECharacter me;

    /// <summary>
    /// Counts the ticks a Ninja-hat player has been noticed before the guard commits; it is only
    /// reset to 0 when the guard actually locks on.
    /// </summary>
    private int Suspecting = 0;

    /// <summary>
    /// Shared cooldown for flavor and deaggro clips; it starts false because OnInitialized
    /// immediately runs FlavorClipDelay.
    /// </summary>
    private bool CanPlayFlavorClip = false;

    private Animation enemyAnimation;
    private Animator angerAnimator;
    private Animator y_enemyAnimator;



    public override void OnInitialized()
    {
        base.OnInitialized();

        ObeysAnimationStates = true;

        PathSeeker.removeFirst = true;

        WalkSpeed = 5.0f;
        RunSpeed = 12.0f;
        ViewDistance = 20.0f;
        FieldOfView = 70.0f;

        SetFaction("Team2");
        ActivateAI(0.25f);

        RoamToCurrentWaypoint();

        GetComponent<Animation>().Play("combat_idle");

        // Requires a child named "Enemy" with an Animation, which in turn holds a child named
        // "anger" with an Animator.
        enemyAnimation = transform.FindChild("Enemy").GetComponent<Animation>();
        y_enemyAnimator = GetComponentInChildren<Animator>();
        angerAnimator = enemyAnimation.transform.FindChild("anger").GetComponent<Animator>();

        me = GetComponent<CECharacter>();

        AlertReady = true;
        ResetTargetTimer = 0;

        
        // Each initialized guard adds one to the global enemy total.
        csGameManager.TotalEnemies++;

        StartCoroutine(FootstepsRoutine());


        StartCoroutine(FlavorClipDelay());
    }

    public override void OnWaypointReached()
    {
        base.OnWaypointReached();

    }
    
    public override void OnDestinationReached()
    {
        base.OnDestinationReached();

        if (Target == null)
        {
            RoamToNextWaypoint();
        }
    }

    public override void OnAITick()
    {
        base.OnAITick();

        if (csGameManager.GameplayActive)
        {
            if (HasDied == false)
            {
                float Distance = (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;

                // The squared distance is compared with AttackRange directly, so AttackRange acts
                // as a squared radius here.
                if (csGameManager.Player.HulkMode || csGameManager.Player.MightyMuckActive)
                {
                    if (Distance <= csGameManager.Player.AttackRange)
                    {
                        if(HasDied == false)
                        {
                            CurrentAnimationState = AnimationStates.ACTION;
                            csGameManager.PlaySound(sDeath, Vector3.zero);

                            csGameManager.EnemiesDefeated++;

                            AudioManager.m_Instabce.hitEnemy.Play();
                            MazeController.m_Instance.enemiesKilled++;

                            csGameManager.Player.HulkAttack(CachedTransform);
                            HasDied = true;

                            GetComponent<Animation>().Play("knockdown");
                            y_enemyAnimator.Play("die");

                            csGameManager.TrackEvent("Total Enemies Defeated", true);
                            csGameManager.TrackEvent("Total Enemies Defeated by Rampage", true);

                            AchievementsManager.CheckForAchievement("WelkGuardsKOd", ++csGameManager.WelkGuardsKOd);

                            // The return skips the rest of the tick, and HasDied stops every later
                            // tick and the footstep loop during the two seconds before
                            // destruction.
                            Destroy(gameObject, 2.0f);

                            return;
                        }
                    }
                }

                if (csGameManager.Player.GaseousMode)
                {
                    // A squared distance of 30 means the gas reaches about 5.5 units. The Stunned
                    // check stops the stun and the sound from restarting on every tick.
                    if (Distance <= 30.0f)
                    {
                        if (!Stunned)
                        {
                            Stun(3.0f);
                            csGameManager.PlaySound(sGassed, Vector3.zero);

                            GetComponent<Animation>().Play("dazed");
                            return;
                        }
                    }
                }
                

                // The chase branch only runs on ticks where ResetTargetTimer is still below 5, and
                // the timer goes up by one on each of them.
                if (Target != null && ResetTargetTimer < 5)
                {
                    ResetTargetTimer++;

                    if (csGameManager.Player.StealthMode == false)
                    {
                        Distance = (CachedTransform.position - Target.CachedTransform.position).sqrMagnitude;
                        // With ViewDistance 20 and EnemyViewMod 1, the limit is 400 × 1.4 = 560,
                        // or about 23.7 units. While the alarm is on, the distance is ignored.
                        if (Distance < ((ViewDistance * ViewDistance) * 1.4f * csGameManager.EnemyViewMod) || csGameManager.Alarmed)
                        {
                            if (csGameManager.Player.DisguiseMode)
                            {
                                PerformSalute(Target);
                                Speed = WalkSpeed;
                            }
                            else if (Distance <= 20.0f)
                            {
                                if (Target.HasDied == false)
                                {
                                    if (Target.gameObject != csGameManager.Player.gameObject || csGameManager.Player.HulkMode == false)
                                    {
                                        PerformAttack(Target);
                                    }
                                }
                                else
                                {
                                    // A dead target makes the guard show the confused effect and
                                    // let go.
                                    GameObject FX = (GameObject)Instantiate(pConfused, CachedTransform.position + (Vector3.up * CC.center.y * 2), Quaternion.identity);
                                    FX.transform.parent = CachedTransform;
                                    DropTarget();
                                }
                            }
                            else
                            {
                                SetDestination(Target.CachedTransform.position);
                                Speed = RunSpeed;
                                MazeController.m_Instance.isDetected = true; //have a pawn detected player
                                MazeController.m_Instance.CheckMission(4);
                                y_enemyAnimator.Play("run@loop");
                            }
                        }
                        else if (ResetTargetTimer >= 3)
                        {
                            GameObject FX = (GameObject)Instantiate(pConfused, CachedTransform.position + (Vector3.up * CC.center.y * 2), Quaternion.identity);
                            FX.transform.parent = CachedTransform;

                            csGameManager.TrackEvent("Total Enemy Deaggros", true);
                            csGameManager.TrackEvent("Total Welk Guard Deaggros", true);

                            ActionDelay(2.5f);
                            GetComponent<Animation>().Play("confused");
                            y_enemyAnimator.Play("idle");
                            MazeController.m_Instance.isDetected = true; //have a pawn detected player
                            MazeController.m_Instance.CheckMission(4);

                            DropTarget();

                            PlayDeaggroClip();
                        }
                    }
                    else
                    {
                        // Player stealth makes a chasing guard lose interest at once, whatever the
                        // distance, and counts toward the EscapeAlertedGuardByPickup achievement.
                        GameObject FX = (GameObject)Instantiate(pConfused, CachedTransform.position + (Vector3.up * CC.center.y * 2), Quaternion.identity);
                        FX.transform.parent = CachedTransform;

                        ActionDelay(2.5f);
                        GetComponent<Animation>().Play("confused");

                        y_enemyAnimator.Play("idle");
                        MazeController.m_Instance.isDetected = true; //have a pawn detected player
                        MazeController.m_Instance.CheckMission(4);
                        DropTarget();
                        PlayDeaggroClip();

                        csGameManager.TrackEvent("Total Enemy Deaggros", true);
                        csGameManager.TrackEvent("Total Welk Guard Deaggros", true);

                        AchievementsManager.CheckForAchievement("EscapeAlertedGuardByPickup", ++csGameManager.EscapeAlertedGuardByPickup);
                    }

                }
                else
                {
                    // The scan branch also runs when a held Target's timer has reached 5, so the
                    // guard rescans every fifth tick while chasing.
                    ResetTargetTimer = 0;

                    float ViewRange = ViewDistance;
                    if (csGameManager.Alarmed)
                    {
                        ViewRange += 1000.0f;
                    }

                    // Unlike the TCB3 sentry, only stealth zeroes the range here; a disguised
                    // player can still be found and is saluted later in the chase branch.
                    if (csGameManager.Player.StealthMode)
                    {
                        ViewRange = 0.0f;
                    }

                    REUnit nearestUnit = GetNearestUnit("Team1", ViewRange);
                    CECharacter foundCharacter = null;

                    if (nearestUnit != null)
                    {
                        foundCharacter = nearestUnit.gameObject.GetComponent<CECharacter>();
                    }

                    bool Follow = false;

                    if (foundCharacter != null)
                    {
                        if (ObjectInFieldOfView(foundCharacter.CachedTransform) || csGameManager.Alarmed)
                        {
                            Follow = true;
                        }
                        else
                        {
                            // Outside the field of view, a player in HulkMode is still followed
                            // within ViewDistance, provided no wall blocks the view.
                            if (foundCharacter.gameObject == csGameManager.Player.gameObject && csGameManager.Player.HulkMode && BlockedByWall(foundCharacter.CachedTransform) == false)
                            {
                                Distance = (CachedTransform.position - foundCharacter.CachedTransform.position).sqrMagnitude;
                                if (Distance < (ViewDistance * ViewDistance))
                                {
                                    Follow = true;
                                }
                            }
                        }

                        if (Follow)
                        {
                            // With the Ninja hat and no alarm, the guard hesitates. On the first
                            // qualifying tick it looks confused (Suspecting 0 to 1), it does
                            // nothing on the next two (1 to 3), and on the fourth it falls through
                            // to the else branch and locks on.
                            if (!csGameManager.Alarmed && csGameManager.ActiveHat == "Ninja" && Suspecting < 3)
                            {
                                if (Suspecting == 0)
                                {
                                    ActionDelay(0.5f);
                                    GetComponent<Animation>().Play("confused");

                                    y_enemyAnimator.Play("idle");
                                    MazeController.m_Instance.isDetected = true; //have a pawn detected player
                                    MazeController.m_Instance.CheckMission(4);

                                    PlayDeaggroClip();

                                    GameObject FX = (GameObject)Instantiate(pAlerted, CachedTransform.position + (Vector3.up * CC.center.y * 2), Quaternion.identity);
                                    FX.transform.parent = CachedTransform;
                                }

                                Suspecting++;
                            }
                            else
                            {
                                Suspecting = 0;

                                // The alert sound and effect only play when a new, living
                                // character is acquired. The guard first leaves the old target's
                                // Assailants list so it is not registered with two characters.
                                if (foundCharacter != LastTarget && !foundCharacter.HasDied)
                                {
                                    if (LastTarget != null)
                                    {
                                        if (LastTarget.Assailants.Contains(me))
                                        {
                                            LastTarget.Assailants.Remove(me);
                                        }
                                    }

                                    if (csGameManager.Player.DisguiseMode == false)
                                    {
                                        if (csGameManager.Alarmed == false)
                                        {
                                            if (AlertReady)
                                            {
                                                csGameManager.PlaySound(sAlerted, Vector3.zero);
                                                AlertReady = false;
                                            }
                                        }

                                        GameObject FX = (GameObject)Instantiate(pAlerted, CachedTransform.position + (Vector3.up * CC.center.y * 2), Quaternion.identity);
                                        FX.transform.parent = CachedTransform;
                                    }
                                }

                                // The detection is registered at most once for each guard, and
                                // only after the maze timer passes 0.5 and while the player is not
                                // disguised.
                                if (!HasSeenPlayer && !csGameManager.Player.DisguiseMode && MazeController.m_Instance.timer >0.5f)
                                {
                                    MazeController.m_Instance.isDetected = true; //have a pawn detected player
                                    MazeController.m_Instance.CheckMission(4);

                                    AudioManager.m_Instabce.beDtected.Play();

                                    HasSeenPlayer = true;

                                    csGameManager.TimesSeenByEnemies++;
                                }

                                Target = foundCharacter;

                                // The Contains check keeps the guard from appearing twice in the
                                // list when it locks onto the same target again.
                                if (!Target.Assailants.Contains(me))
                                {
                                    Target.Assailants.Add(me);
                                }

                                LastTarget = foundCharacter;

                                AlwaysPathfind = false;
                            }
                        }
                        else if (Target != null)
                        {
                            // A seen but unqualified character does not end an existing chase.
                            Follow = true;
                        }
                    }

                    if (Follow == false)
                    {
                        // IdleCounter only grows while IsIdle holds, and any non-idle tick resets
                        // it.
                        if (IsIdle)
                        {
                            IdleCounter++;
                            if (IdleCounter > 5)
                            {
                                DestinationInLineOfSight = true;
                            }
                        }
                        else
                        {
                            IdleCounter = 0;
                        }

                        Random.seed++;
                        // Random.Range with ints excludes the upper bound, so Chance runs from 1
                        // to 79 and the flavor clip is tried on about 1 in 79 patrol ticks.
                        int Chance = Random.Range(1, 80);
                        if (Chance == 50)
                        {
                            PlayFlavorClip();
                        }

                        AlwaysPathfind = true;
                        Speed = WalkSpeed;

                        if (!AtDestination)
                        {
                            RoamToCurrentWaypoint();
                        }
                        else
                        {
                            RoamToNextWaypoint();
                        }
                    }
                }
            }
        }
    }

    void WalkAgain()
    {
        y_enemyAnimator.Play("walk");
    }

    public void DropTarget()
    {
        // The walk animation comes back two seconds later, after the confused, salute or idle
        // animation played by the caller.
        Invoke("WalkAgain", 2);
        // This local shadows the field me, but it resolves to the same component lookup.
        CECharacter me = GetComponent<CECharacter>();

        if (Target != null)
        {
            if (Target.Assailants.Contains(me))
            {
                Target.Assailants.Remove(me);
            }
        }

        Target = null;
        LastTarget = null;

        // Re-arms the alert sound for the next lock-on.
        AlertReady = true;
    }

    public void PerformAttack(CECharacter target)
    {
        // A coroutine starts on every call, and the chase branch calls this on each tick that the
        // living target stays within about 4.5 units.
        if (!target.HasDied)
        {
            StartCoroutine(AttackRoutine(target));
        }
    }

    /// <summary>
    /// The defeat is applied right away, and the hit effect appears 0.3 seconds later at the middle
    /// of the target's collider, parented to the target. Unlike TCB3, the player is caught even
    /// while MightyMuckActive.
    /// </summary>
    IEnumerator AttackRoutine(CECharacter target)
    {
        if (!Stunned)
        {
            if (!HasDied)
            {
                ActionDelay(3.0f);
                GetComponent<Animation>().Play("melee_attack1");
                y_enemyAnimator.Play("attack_sword_01");

                AudioManager.m_Instabce.beHit.Play();

                if (target != null)
                {
                    if (target.gameObject == csGameManager.Player.gameObject)
                    {
                        csGameManager.TrackEvent("Total Times Defeated", true);
                        csGameManager.TrackEvent("Total Times Defeated by Welk Guard", true);

                        AchievementsManager.CheckForAchievement("KOdByWelkGuard", ++csGameManager.KOdByWelkGuard);

                        csGameManager.Player.SetCaught(CachedTransform);

                    }
                    else
                    {
                        csGameManager.TrackEvent("Total Caged Critters Defeated", true);
                        csGameManager.TrackEvent("Total Caged Critters Defeated by Welk Guard", true);

                        AchievementsManager.CheckForAchievement("CrittersSacrificed", ++csGameManager.CrittersSacrificed);

                        target.Die();
                    }
                }

                yield return new WaitForSeconds(0.3f);

                GameObject FX = (GameObject)Instantiate(pAttack, target.CachedTransform.position + (Vector3.up * target.CC.center.y), Quaternion.identity);
                FX.transform.parent = target.CachedTransform;
            }
        }
    }

    public void PerformSalute(CECharacter target)
    {
        if (!HasDied && !target.HasDied && !Encumbered())
        {
            StartCoroutine(SaluteRoutine(target));
        }
    }

    IEnumerator SaluteRoutine(CECharacter target)
    {
        // Adding an action delay overrides the character's laziness.
        ActionDelay(2.5f);

        // The guard turns to the target first, then waits 0.2 seconds, salutes and waits 1.7
        // seconds. Together that is about 1.9 seconds, inside the 2.5-second action delay, before
        // DropTarget ends the encounter.
        FacePoint(target.CachedTransform.position);

        yield return new WaitForSeconds(0.2f);

        GetComponent<Animation>().Play("salute");
        y_enemyAnimator.Play("idle");
        MazeController.m_Instance.isDetected = true; //have a pawn detected player
        MazeController.m_Instance.CheckMission(4);
        csGameManager.PlaySound(sSalute, Vector3.zero);
        yield return new WaitForSeconds(1.7f);

        DropTarget();
    }


    public override void OnStatModified(string theStat, float byAmount)
    {
        base.OnStatModified(theStat, byAmount);
    }

    public override void OnDestroyed()
    {
        base.OnDestroyed();
    }

    public override void OnEnterFrame()
    {
        base.OnEnterFrame();
    }

    /// <summary>
    /// Unlike Burn and Melt, this neither calls the base method nor updates any defeat counter; it
    /// only hides the shadow, plays the death animations and destroys the object after two seconds.
    /// </summary>
    public override void Die()
    {
        Shadow.enabled = false;

        CurrentAnimationState = AnimationStates.ACTION;
        HasDied = true;

        GetComponent<Animation>().Play("knockdown");
        y_enemyAnimator.Play("die");

        Destroy(gameObject, 2.0f);
    }

    public override void Burn()
    {
        base.Burn();

        // The base method runs first. The HasDied guard then keeps a second burn from counting the
        // defeat or scheduling destruction twice.
        if (!HasDied)
        {
            AchievementsManager.CheckForAchievement("WelkGuardsKOd", ++csGameManager.WelkGuardsKOd);

            CurrentAnimationState = AnimationStates.ACTION;
            AudioManager.m_Instabce.death.Play();

            csGameManager.EnemiesDefeated++;

            MazeController.m_Instance.enemiesKilled++;

            HasDied = true;
            Speed = 0.0f;

            GetComponent<Animation>().Play("burned");
            y_enemyAnimator.Play("die");
            csGameManager.PlaySound(sBurned, Vector3.zero, 0.7f);

            Destroy(gameObject, 1.5f);
        }
    }

    public override void Melt()
    {
        base.Melt();

        // Same order and guard as Burn, with the sink animation and sound instead.
        if (!HasDied)
        {
            AchievementsManager.CheckForAchievement("WelkGuardsKOd", ++csGameManager.WelkGuardsKOd);

            CurrentAnimationState = AnimationStates.ACTION;

            csGameManager.EnemiesDefeated++;

            MazeController.m_Instance.enemiesKilled++;

            HasDied = true;
            Speed = 0.0f;

            GetComponent<Animation>().Play("sink");
            y_enemyAnimator.Play("die");

            csGameManager.PlaySound(sSink, Vector3.zero, 0.7f);

            Destroy(gameObject, 1.5f);
        }
    }

    /// <summary>
    /// The loop runs until the guard dies. It waits one frame per pass, and only while the player
    /// is within 40 units does it also sound a step and wait a stride.
    /// </summary>
    IEnumerator FootstepsRoutine()
    {
        while (HasDied == false)
        {
            if (csGameManager.Player != null)
            {
                float Distance = (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;
                if (Distance < (40 * 40))
                {
                    // At run speed the ratio is 1, giving a step every 0.225 seconds. At walk
                    // speed it is 12 / 5 = 2.4, giving a step every 0.54 seconds.
                    float SpeedRatio = RunSpeed / Speed;

                    if (IsIdle == false)
                    {
                        if (csGameManager.GameplayActive)
                        {
                            // The volume is 0.5 minus the squared distance over 1600. At 20 units
                            // it is 0.5 − 400/1600 = 0.25, and beyond about 28.3 units it is
                            // clamped to 0.
                            float vol = 1.0f - (Distance * (1.0f / Mathf.Pow(40, 2))) - 0.5f;
                            if (vol < 0.0f)
                            {
                                vol = 0.0f;
                            }
                            csGameManager.PlaySound(GetRandomFootStep(), Vector3.zero, vol);
                        }
                    }

                    yield return new WaitForSeconds(0.225f * SpeedRatio);
                }
            }

            yield return null;
        }
    }

    AudioClip GetRandomFootStep()
    {
        ++Random.seed;
        // The exclusive upper bound gives 1 to 4, one case per footstep clip; the return after the
        // switch falls back to the first clip.
        int theChoice = Random.Range(1, 5);

        switch (theChoice)
        {
            case 1:
                return sFootstep1;

            case 2:
                return sFootstep2;

            case 3:
                return sFootstep3;

            case 4:
                return sFootstep4;
        }

        return sFootstep1;
    }

    private void PlayFlavorClip()
    {
        if (CanPlayFlavorClip)
        {
            ++Random.seed;
            // The integer range 1 to 7 picks one of the seven flavor clips. The volume falls
            // linearly with squared distance, from 1 next to the player to 0 at 40 units.
            int theChoice = Random.Range(1, 8);

            switch (theChoice)
            {
                case 1:
                    csGameManager.PlaySound(sFlavor1, Vector3.zero, 1.0f - ((CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * (1.0f / Mathf.Pow(40, 2))));
                    break;

                case 2:
                    csGameManager.PlaySound(sFlavor2, Vector3.zero, 1.0f - ((CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * (1.0f / Mathf.Pow(40, 2))));
                    break;

                case 3:
                    csGameManager.PlaySound(sFlavor3, Vector3.zero, 1.0f - ((CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * (1.0f / Mathf.Pow(40, 2))));
                    break;

                case 4:
                    csGameManager.PlaySound(sFlavor4, Vector3.zero, 1.0f - ((CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * (1.0f / Mathf.Pow(40, 2))));
                    break;

                case 5:
                    csGameManager.PlaySound(sFlavor5, Vector3.zero, 1.0f - ((CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * (1.0f / Mathf.Pow(40, 2))));
                    break;

                case 6:
                    csGameManager.PlaySound(sFlavor6, Vector3.zero, 1.0f - ((CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * (1.0f / Mathf.Pow(40, 2))));
                    break;

                default:
                    csGameManager.PlaySound(sFlavor7, Vector3.zero, 1.0f - ((CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * (1.0f / Mathf.Pow(40, 2))));
                    break;
            }

            // Each clip played restarts the shared cooldown, which then blocks both flavor and
            // deaggro clips.
            StartCoroutine(FlavorClipDelay());
        }
    }

    private void PlayDeaggroClip()
    {
        if (CanPlayFlavorClip)
        {
            ++Random.seed;
            // The integer range 1 to 3 picks one of the three deaggro clips, with the same
            // distance-based volume as the flavor clips.
            int theChoice = Random.Range(1, 4);

            switch (theChoice)
            {
                case 1:
                    csGameManager.PlaySound(sDeaggro1, Vector3.zero, 1.0f - ((CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * (1.0f / Mathf.Pow(40, 2))));
                    break;

                case 2:
                    csGameManager.PlaySound(sDeaggro2, Vector3.zero, 1.0f - ((CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * (1.0f / Mathf.Pow(40, 2))));
                    break;

                default:
                    csGameManager.PlaySound(sDeaggro3, Vector3.zero, 1.0f - ((CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * (1.0f / Mathf.Pow(40, 2))));
                    break;
            }

            StartCoroutine(FlavorClipDelay());
        }
    }

    IEnumerator FlavorClipDelay()
    {
        // Closes the clip window first, then reopens it after a whole number of seconds from 3 to
        // 7, since the upper bound 8 is excluded.
        CanPlayFlavorClip = false;

        ++Random.seed;
        yield return new WaitForSeconds((float)Random.Range(3, 8));
        CanPlayFlavorClip = true;
    }
}
