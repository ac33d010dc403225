/*
 * Runs a guard enemy that roams waypoints, notices Team1 units, chases and strikes them, and can
 * be knocked out. OnAITick decides everything: a rampaging player in range defeats it at once, a
 * held Target is chased, attacked, saluted in disguise or dropped for up to five ticks before the
 * next search, and with nothing found it walks its waypoints. Attacks and salutes run as
 * coroutines gated by ActionDelay. DropTarget clears the shared Assailants entry and re-arms the
 * alert sound, and Melt and Slice repeat the rampage defeat bookkeeping. A separate coroutine
 * plays footsteps near the player until death.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class NPC_Guardamaton : CEEnemy
{

    [HideInInspector]
    public CECharacter Target;

    [HideInInspector]
    public CECharacter LastTarget;

    /// <summary>
    /// Lets the alert sound play only once per target: it is cleared when the sound plays and set
    /// again by DropTarget and at start.
    /// </summary>
    bool AlertReady = false;

    public AudioClip sSalute;
    public GameObject pDeath;

    public AudioClip sFootstep1;
    public AudioClip sFootstep2;
    public AudioClip sFootstep3;
    public AudioClip sFootstep4;

    /// <summary>
    /// Counts AI ticks spent on the current Target; once it reaches 5, the next tick runs the
    /// search branch, which resets it to 0.
    /// </summary>
    int ResetTargetTimer = 0;
    /// <summary>
    /// Consecutive idle AI ticks while roaming with nothing to chase.
    /// </summary>
    int IdleCounter = 0;

    /// <summary>
    /// Counts sightings while the Ninja hat is worn and no alarm is up; the guard only commits to a
    /// target once this reaches 3.
    /// </summary>
    int Suspecting = 0;

    /// <summary>
    /// The CECharacter component on this object, the entry this guard adds to and removes from a
    /// target's Assailants.
    /// </summary>
    CECharacter me;

    public override void OnInitialized()
    {
        base.OnInitialized();
        ObeysAnimationStates = true;
        SetFaction("Team2");
        ActivateAI(0.25f);
        RoamToCurrentWaypoint();
        me = GetComponent<CECharacter>();
        AlertReady = true;
        GetComponent<Animation>().Play("combat_idle");
        ResetTargetTimer = 0;
        // Each guard adds itself to the game-wide enemy total when initialized.
        csGameManager.TotalEnemies++;
        // Footsteps run on their own coroutine, independent of the AI tick, and stop once HasDied
        // is set.
        StartCoroutine(FootstepsRoutine());
    }

    public override void OnWaypointReached()
    {
        base.OnWaypointReached();
    }

    public override void OnDestinationReached()
    {
        base.OnDestinationReached();
        // Waypoint roaming only advances when no Target is held; while chasing, arrival just waits
        // for the next AI tick.
        if(Target==null)
        {
            RoamToNextWaypoint();
        }
    }

    public override void OnAITick()
    {
        base.OnAITick();
        if(csGameManager.GameplayActive && !HasDied)
        {
            //get knocked out by a rampaging player in range,
            //otherwise chase and attack the current target or drop it when out of sight or in stealth mode,
            //or look for a new target and roam between waypoints if none is found

            float distanceCheck = (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;
            //We're rampaging!
            if(csGameManager.Player.HulkMode || csGameManager.Player.MightyMuckActive)
            {
                // distanceCheck is a squared distance and is compared with AttackRange unchanged,
                // e.g. a guard 2 units away (squared distance 4) is in range when AttackRange is 4
                // or more.
                if(distanceCheck <= csGameManager.Player.AttackRange && !HasDied)
                {
                    CurrentAnimationState = AnimationStates.ACTION;
                    // Spawns the pDeath effect above the guard, raised by twice CC.center.y, and
                    // parents it so it follows the guard.
                    GameObject electric = (GameObject)UnityEngine.Object.Instantiate(pDeath,CachedTransform.position + Vector3.up*CC.center.y*2f, Quaternion.identity);
                    electric.transform.parent = CachedTransform;
                    csGameManager.PlaySound(sDeath, Vector3.zero);
                    csGameManager.EnemiesDefeated++;
                    AudioManager.m_Instabce.death.Play();
                    MazeController.m_Instance.enemiesKilled++;
                    csGameManager.Player.HulkAttack(CachedTransform);
                    HasDied = true;
                    GetComponent<Animation>().Play("death");
                    csGameManager.TrackEvent("Total Enemies Defeated",true);
                    csGameManager.TrackEvent("Total Enemies Defeated by Rampage", true);
                    // The counter is pre-incremented, so the achievement check receives the new
                    // total, e.g. 7 after the seventh knockout.
                    AchievementsManager.CheckForAchievement("GuardamatonsKOd", ++csGameManager.GuardamatonsKOd);
                    UnityEngine.Object.Destroy(gameObject,2.0f);
                    // Returning skips all targeting for this tick, since the guard is already
                    // defeated.
                    return;
                }
            }


            // A held target is kept for at most five ticks here; after that, control falls to the
            // search branch below, which may pick the same target again.
            if (Target != null && ResetTargetTimer<5)
            {
                ResetTargetTimer++;
                // Stealth ends the chase on this tick regardless of distance.
                if(csGameManager.Player.StealthMode == false)
                {
                    distanceCheck = (CachedTransform.position - Target.CachedTransform.position).sqrMagnitude;
                    // Squared distances again: ViewDistance 10 with EnemyViewMod 1 keeps the chase
                    // while the squared distance is under 140, about 11.8 units; an active alarm
                    // keeps it at any distance.
                    if(distanceCheck < ViewDistance * ViewDistance * 1.4f * csGameManager.EnemyViewMod || csGameManager.Alarmed)
                    {
                        // Disguise turns any contact into a salute at walking speed instead of an
                        // attack.
                        if (csGameManager.Player.DisguiseMode)
                        {
                            PerformSalute(Target);
                            Speed = WalkSpeed;
                        }
                        else if (distanceCheck <= 5.0f * 5.0f)
                        {
                            
                            // Reached within 5 units (squared distance up to 25); a target that
                            // has already died is dropped rather than attacked.
                            if (!Target.HasDied)
                            {
                                // Nothing happens here for a player in HulkMode; only the rampage
                                // check at the top of the tick reacts to it.
                                if (Target.gameObject == csGameManager.Player.gameObject && csGameManager.Player.HulkMode)
                                {
                                    //attacks from the player while in hulk mode are treated differently
                                }
                                else
                                {
                                    PerformAttack(Target);
                                }
                            }
                            else
                            {
                                //The target is already dead - probably killed by another Guardamaton, so just pull back
                                DropTarget();
                            }
                        }
                        else
                        {
                            // Beyond striking distance the guard runs to the target's current
                            // position, refreshed each tick.
                            SetDestination(Target.CachedTransform.position);
                            Speed = RunSpeed;
                        }
                    }
                    else if(ResetTargetTimer >= 3)
                    {
                        // Out of sight and not alarmed: the target is only dropped after being
                        // held for at least 3 ticks, so a brief loss of sight right after
                        // acquiring does not end the chase.
                        csGameManager.TrackEvent("Total Enemy Deaggros", true);
                        csGameManager.TrackEvent("Total Guardamaton Deaggros", true);
                        DropTarget();

                    }
                  
                }
                else
                {
                    // Stealth branch: spawns pConfused above the guard, pauses it for 1.5 seconds,
                    // plays the confused clip and drops the target.
                    GameObject electric = (GameObject)UnityEngine.Object.Instantiate(pConfused,CachedTransform.position + Vector3.up*CC.center.y*2f, Quaternion.identity);
                    electric.transform.parent = CachedTransform;
                    ActionDelay(1.5f);
                    GetComponent<Animation>().Play("confused");
                    DropTarget();
                    csGameManager.TrackEvent("Total Enemy Deaggros", true);
                    csGameManager.TrackEvent("Total Guardamaton Deaggros", true);
                }
            }
            else
            {
                //update our target
                ResetTargetTimer = 0;
                // The search radius is ViewDistance, raised by 1000 while alarmed and forced to 0
                // in stealth mode.
                float searchRange = ViewDistance;
                if(csGameManager.Alarmed)
                {
                    searchRange += 1000f;
                }
                //When the player is uncloaked, our possible targets are those within view distance or all enemies if alarmed
                if(csGameManager.Player.StealthMode == true)
                {
                    searchRange = 0f;
                }
                // Only Team1 units are candidates; the nearest one is converted to its CECharacter
                // component, which may be absent.
                REUnit unit = GetNearestUnit("Team1", searchRange);
                CECharacter character = null;
                if(unit!=null)
                {
                    character = unit.gameObject.GetComponent<CECharacter>();
                }
                bool freshTarget = false;
                if(character != null)
                {
                    // A candidate becomes a fresh target if it is inside the field of view or an
                    // alarm is up.
                    if(ObjectInFieldOfView(character.CachedTransform) || csGameManager.Alarmed)
                    {
                        freshTarget = true;
                    }
                    else
                    {
                        //a player in Hulk Mode is noticed within view distance even outside the field of view, unless blocked by a wall
                        if(character.gameObject == csGameManager.Player.gameObject && csGameManager.Player.HulkMode == true && !BlockedByWall(character.CachedTransform))
                        {
                            distanceCheck = (CachedTransform.position - character.CachedTransform.position).sqrMagnitude;
                            if(distanceCheck < ViewDistance * ViewDistance)
                            {
                                freshTarget = true;
                            }
                        }
                    }
                    if(freshTarget == true)
                    {
                        // With the Ninja hat and no alarm the guard hesitates: at Suspecting 0 it
                        // plays the confused reaction and pAlerted effect, then sightings count 1,
                        // 2, 3. The next fresh sighting finds Suspecting at 3, falls through to
                        // the else branch, acquires the target and resets the count.
                        if(csGameManager.Alarmed == false && csGameManager.ActiveHat == "Ninja" && Suspecting <3)
                        {
                            if(Suspecting == 0)
                            {
                                ActionDelay(0.5f);
                                GetComponent<Animation>().Play("confused");
                                GameObject electric = (GameObject)UnityEngine.Object.Instantiate(pAlerted,CachedTransform.position + Vector3.up*CC.center.y*2f, Quaternion.identity);
                                electric.transform.parent = CachedTransform;
                            }
                            Suspecting++;
                        }
                        else
                        {
                            //play alert sound for a new target
                            Suspecting = 0;
                            // Switching to a different, living target first removes this guard
                            // from the previous target's Assailants.
                            if(character != LastTarget && !character.HasDied)
                            {
                                if(LastTarget != null)
                                {
                                    if(LastTarget.Assailants.Contains(me))
                                    {
                                        LastTarget.Assailants.Remove(me);
                                    }
                                }
                                if(csGameManager.Player.DisguiseMode == false)
                                {
                                    // The sound is skipped under an alarm and, through AlertReady,
                                    // plays only once until DropTarget re-arms it; the pAlerted
                                    // effect still spawns on every switch.
                                    if(csGameManager.Alarmed == false && AlertReady == true)
                                    {
                                        csGameManager.PlaySound(sAlerted, Vector3.zero);
                                        AlertReady = false;
                                    }
                                    GameObject electric = (GameObject)UnityEngine.Object.Instantiate(pAlerted,CachedTransform.position + Vector3.up*CC.center.y*2f, Quaternion.identity);
                                    electric.transform.parent = CachedTransform;
                                }
                            }

                            // The first undisguised acquisition of any target sets HasSeenPlayer
                            // and adds one to TimesSeenByEnemies; later acquisitions do not.
                            if(HasSeenPlayer == false && csGameManager.Player.DisguiseMode == false)
                            {
                                Debug.Log("seen");
                                HasSeenPlayer = true;
                                csGameManager.TimesSeenByEnemies++;
                            }

                            Target = character;

                            // The Contains check keeps this guard listed once in the target's
                            // Assailants, whose count the critters use to pick their scared
                            // animation.
                            if(!Target.Assailants.Contains(me))
                            {
                                Target.Assailants.Add(me);
                            }

                            LastTarget = character;
                            // AlwaysPathfind is off while chasing; the roaming branch turns it
                            // back on.
                            AlwaysPathfind = false;
                        }

                    }
                    else if(Target != null)
                    {
                        // A candidate outside view still keeps an existing Target: marking the
                        // tick as fresh skips roaming, and because Target was never cleared the
                        // next tick resumes the chase.
                        freshTarget = true;
                    }
                }
                //no target found, so roam between waypoints
                if(freshTarget == false)
                {
                    //if we've been idle for a while, treat the destination as being in line of sight
                    if(IsIdle == true)
                    {
                        IdleCounter++;
                        if(IdleCounter > 5) //You've spent more than 1 second standing still already
                        {
                            DestinationInLineOfSight = true;
                        }
                    }
                    else
                    {
                        IdleCounter = 0;
                    }

                    AlwaysPathfind = true;
                    Speed = WalkSpeed;
                    // An unfinished route resumes the current waypoint; on arrival the guard moves
                    // on to the next one.
                    if(AtDestination == false)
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

    public void DropTarget()
    {
        // Same CECharacter lookup as me in OnInitialized, so the entry removed is the one added
        // during acquisition.
        CECharacter asasin = GetComponent<CECharacter>();
        if(Target != null)
        {
            if(Target.Assailants.Contains(asasin))
            {
                Target.Assailants.Remove(asasin);
            }
        }

        Target = null;
        // Clearing LastTarget too means the next acquisition counts as a new target and replays
        // the alert effect.
        LastTarget = null;
        AlertReady = true;
    }


    public void PerformAttack(CECharacter target)
    {
        // The coroutine is only started for a living target; further checks happen inside it.
        if(!target.HasDied)
        {
            StartCoroutine(AttackRoutine(target));
        }
    }

    private IEnumerator AttackRoutine(CECharacter target)
    {
        if(Stunned==false&&HasDied==false)
        {
            //This enemy is very slow to swing their silly sword.
            ActionDelay(3f);

            GetComponent<Animation>().Play("melee_attack1");

            CECharacter tempTarget = target;

            // After the 0.3 second wind-up, the hit lands only if the guard is still neither
            // stunned nor dead and the target object still exists.
            yield return new WaitForSeconds(0.3f);

            if(Stunned==false && HasDied==false)
            {
                if(tempTarget!=null)
                {
                    // A hit on the player splatters it and counts a player knockout; any other
                    // target dies outright through its own Die override.
                    if(tempTarget.gameObject == csGameManager.Player.gameObject)
                    {
                        csGameManager.TrackEvent("Total Times Defeated", true);
                        csGameManager.TrackEvent("Total Times Defeated by Guardamaton", true);
                        //target = player
                        csGameManager.Player.SetSplattered();
                        AchievementsManager.CheckForAchievement("KOdByGuardamaton",++csGameManager.KOdByGuardamaton);
                    }
                    else
                    {
                        csGameManager.TrackEvent("Total Caged Critters Defeated", true);
                        csGameManager.TrackEvent("Total Caged Critters Defeated by Guardamaton", true);
                        AchievementsManager.CheckForAchievement("CrittersSacrificed",++csGameManager.CrittersSacrificed);
                        tempTarget.Die();
                    }
                    // The pAttack effect is placed on the target, raised by its CC.center.y, and
                    // parented there.
                    GameObject electric = (GameObject)UnityEngine.Object.Instantiate(pAttack,tempTarget.CachedTransform.position + Vector3.up*tempTarget.CC.center.y, Quaternion.identity);
                    electric.transform.parent = tempTarget.CachedTransform;
                }
            }
        }
    }

    public void PerformSalute(CECharacter target)
    {
        // Salutes are refused while the guard is dead, the target is dead, or Encumbered reports
        // the guard busy.
        if(HasDied==false && target.HasDied==false && Encumbered() == false)
        {
            StartCoroutine(SaluteRoutine(target));
        }
    }

    private IEnumerator SaluteRoutine(CECharacter target)
    {
        // Timing: 0.2 s to face the target, then the salute and sound, then 1.7 s more, so the
        // target is dropped 1.9 s after the call, inside the 2.5 s ActionDelay.
        ActionDelay(2.5f);
        FacePoint(target.CachedTransform.position);
        yield return new WaitForSeconds(0.2f);
        GetComponent<Animation>().Play("salute");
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

    public override void Melt()
    {
        base.Melt();
        if(!HasDied)
        {
            // Melt and Slice repeat the rampage knockout bookkeeping without HulkAttack or event
            // tracking, after calling the base method, and remove the guard after 1.5 s rather
            // than 2.
            AchievementsManager.CheckForAchievement("GuardamatonsKOd", ++csGameManager.GuardamatonsKOd);
            CurrentAnimationState = AnimationStates.ACTION;
            csGameManager.EnemiesDefeated++;
            AudioManager.m_Instabce.death.Play();
            MazeController.m_Instance.enemiesKilled++;
            HasDied = true;
            Speed = 0f;
            GetComponent<Animation>().Play("death");

            GameObject electric = (GameObject)UnityEngine.Object.Instantiate(pDeath,CachedTransform.position + Vector3.up*CC.center.y*2f, Quaternion.identity);
            electric.transform.parent = CachedTransform;

            csGameManager.PlaySound(sDeath, Vector3.zero);
            UnityEngine.Object.Destroy(gameObject,1.5f);
        }
    }

    public override void Slice()
    {
        base.Slice();
        if(!HasDied)
        {

            // Identical to Melt apart from which base method is called.
            AchievementsManager.CheckForAchievement("GuardamatonsKOd", ++csGameManager.GuardamatonsKOd);
            CurrentAnimationState = AnimationStates.ACTION;
            csGameManager.EnemiesDefeated++;
            AudioManager.m_Instabce.death.Play();
            MazeController.m_Instance.enemiesKilled++;
            HasDied = true;
            Speed = 0f;
            GetComponent<Animation>().Play("death");

            GameObject electric = (GameObject)UnityEngine.Object.Instantiate(pDeath,CachedTransform.position + Vector3.up*CC.center.y*2f, Quaternion.identity);
            electric.transform.parent = CachedTransform;

            csGameManager.PlaySound(sDeath, Vector3.zero);
            UnityEngine.Object.Destroy(gameObject,1.5f);
        }
    }

    private IEnumerator FootstepsRoutine()
    {
        while(!HasDied)
        {
            if(csGameManager.Player!=null)
            {
                float distanceCheck = (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;
                // Footsteps only sound within 40 units of the player (squared distance under
                // 1600).
                if(distanceCheck<40f*40f)
                {
                    // The step interval grows as the guard slows: 0.4 s at full RunSpeed, 0.8 s at
                    // half of it.
                    float speedDif = RunSpeed/Speed;
                    if(!IsIdle && csGameManager.GameplayActive)
                    {
                        // 0.000625 is 1/1600, so volume is 0.5 minus squaredDistance/1600: 0.5
                        // beside the player, 0.25 at 20 units, and clamped to 0 beyond about 28.3
                        // units.
                        float volume = 1.0f-distanceCheck*0.000625f-0.5f;
                        if(volume<0f)
                        {
                            volume = 0f;
                        }
                        csGameManager.PlaySound(GetRandomFootStep(), Vector3.zero, volume);
                    }
                    yield return new WaitForSeconds(0.4f*speedDif);
                }
            }
            // Yielding a frame on each pass keeps the loop from spinning when the player is far
            // away or missing.
            yield return null;
        }
    }

    private AudioClip GetRandomFootStep()
    {
        UnityEngine.Random.seed++;
        // The integer Range excludes its maximum, so index runs from 1 to 4 and the default case
        // only ever receives 4.
        int index = UnityEngine.Random.Range(1, 5);
        switch(index)
        {
            case 1:
                return sFootstep1;

            case 2:
                return sFootstep2;

            case 3:
                return sFootstep3;

            default:
                return sFootstep4;
        }
    }

}
