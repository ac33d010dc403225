/*
 * An enemy on the "Team2" faction turns about its vertical axis every frame while it patrols
 * waypoints, and on each AI tick it looks for the nearest "Team1" character. OnAITick checks that
 * the found character is within ViewDistance and inside a cone in front, and then PerformAttack
 * starts AttackRoutine. AttackRoutine spawns a LaserBlastPrefab instance aimed at the target,
 * records the defeat and hides the scanner renderer for two seconds. RadarDisabled keeps the
 * scanner hidden from initialization until the first destination is reached.
 */
using UnityEngine;
using System.Collections;

public class NPC_TCB3 : CEEnemy
{
    [HideInInspector]
    public CECharacter Target;

    /// <summary>
    /// When set, ScannerRenderer is hidden at initialization, and OnDestinationReached clears the
    /// flag and shows it again, so the flag only affects the first leg of the patrol.
    /// </summary>
    public bool RadarDisabled = false;

    public GameObject LaserBlastPrefab;
    public GameObject Scanner;

    public Transform ScannerAxis;
    public Renderer ScannerRenderer;

    /// <summary>
    /// Chooses the sign of the 80 degrees-per-second spin applied in OnEnterFrame.
    /// </summary>
    public bool RotatesClockwise = true;

    public override void OnInitialized()
    {
        base.OnInitialized();

        PathingEnabled = false;

        SetFaction("Team2");
        ActivateAI(0.2f);

        AlwaysPathfind = true;
        RotatesTowardDestination = false;

        // ScannerRenderer is dereferenced here, in OnDestinationReached and in AttackRoutine
        // without a null check, so it must be assigned in the inspector.
        if (RadarDisabled)
        {
            ScannerRenderer.enabled = false;
        }

        IgnoreSleepTimer = true;

        RoamToCurrentWaypoint();
    }

    public override void OnWaypointReached()
    {
        base.OnWaypointReached();

    }

    public override void OnDestinationReached()
    {
        base.OnDestinationReached();

        if (RadarDisabled)
        {
            RadarDisabled = false;
            ScannerRenderer.enabled = true;
        }

        RoamToNextWaypoint();
    }

    public override void OnAITick()
    {
        base.OnAITick();

        if (!Encumbered())
        {
            if (csGameManager.GameplayActive)
            {
                // The alarm adds 1000 to the search radius, and stealth or disguise set it to 0
                // before GetNearestUnit is called.
                float ViewRange = ViewDistance;
                if (csGameManager.Alarmed)
                {
                    ViewRange += 1000.0f;
                }

                if (csGameManager.Player.StealthMode || csGameManager.Player.DisguiseMode)
                {
                    ViewRange = 0.0f;
                }

                REUnit nearestUnit = GetNearestUnit("Team1", ViewRange);
                CECharacter foundCharacter = null;

                if (nearestUnit != null)
                {
                    foundCharacter = nearestUnit.gameObject.GetComponent<CECharacter>();
                }

                if (foundCharacter != null)
                {
                    Vector3 testPos = foundCharacter.CachedTransform.position;
                    // Raises the test point by half the height of the target's collider, so the
                    // sight check aims at the middle of the body; the target must carry a
                    // Collider.
                    testPos.y += foundCharacter.CachedTransform.GetComponent<Collider>().bounds.size.y * 0.5f;

                    if (!CheckLineOfSightFromRegistration(testPos))
                    {
                        // The squared distance is compared with ViewDistance squared, not
                        // ViewRange, so the alarm's extra 1000 widens the search but not the
                        // attack range.
                        float Distance = (CachedTransform.position - foundCharacter.CachedTransform.position).sqrMagnitude;
                        if (Distance <= (ViewDistance * ViewDistance))
                        {
                            Vector3 targetDir = CachedTransform.position - foundCharacter.CachedTransform.position;
                            // targetDir points from the target back to this unit, so a target
                            // straight ahead gives an angle of 180, which becomes 0 here. A target
                            // 40 degrees off to one side gives 140, then -40, and fails the
                            // 30-degree test, so the cone is 60 degrees wide.
                            float Angle = Vector3.Angle(CachedTransform.forward, targetDir) - 180.0f;
                            if (Mathf.Abs(Angle) < 30.0f)
                            {
                                // Set for any Team1 character that passes the checks, so
                                // TimesSeenByEnemies rises at most once for each instance.
                                if (!HasSeenPlayer)
                                {
                                    Debug.Log("seen");
                                    HasSeenPlayer = true;

                                    csGameManager.TimesSeenByEnemies++;
                                }

                                // KILLS YOU
                                PerformAttack(foundCharacter);
                            }
                        }
                    }
                }
                else
                {
                    // With no character found, the unit keeps patrolling: it moves on to the next
                    // waypoint once there, otherwise it heads to the current one.
                    if (AtDestination)
                    {
                        RoamToNextWaypoint();
                    }
                    else
                    {
                        RoamToCurrentWaypoint();
                    }
                }
            }
        }
    }

    public void PerformAttack(CECharacter target)
    {
        if (!target.HasDied)
        {
            // Starts a new coroutine on each call, and OnAITick calls this on every tick that the
            // living target stays in the cone.
            StartCoroutine(AttackRoutine(target));
        }
    }

    IEnumerator AttackRoutine(CECharacter target)
    {
        if (target != null)
        {
            ActionDelay(2.0f);

            csGameManager.PlaySound(sAlerted, Vector3.zero);

            GameObject FX = (GameObject)Instantiate(pAlerted, CachedTransform.position + (Vector3.up * CC.center.y * 2), Quaternion.identity);
            FX.transform.parent = CachedTransform;

            GameObject laser = (GameObject)Instantiate(LaserBlastPrefab);
            // The laser appears 3.8 units above this unit, and the prefab must carry a LaserBlast
            // component for the Target assignment.
            laser.transform.position = CachedTransform.position + new Vector3(0, 3.8f, 0);

            LaserBlast l = laser.GetComponent<LaserBlast>();
            l.Target = target.CachedTransform;

            // The scanner stays hidden for the two-second wait at the end of the routine, which
            // runs even when target is null.
            ScannerRenderer.enabled = false;

            if (target.gameObject == csGameManager.Player.gameObject)
            {
                csGameManager.TrackEvent("Total Times Defeated", true);
                csGameManager.TrackEvent("Total Times Defeated by TCB3", true);

                // The pre-increment passes the updated KOdByTCB count to the achievement check.
                AchievementsManager.CheckForAchievement("KOdByTCB", ++csGameManager.KOdByTCB);

                // While MightyMuckActive is true, the defeat events and the achievement count are
                // still recorded, but the player is not caught.
                if (!csGameManager.Player.MightyMuckActive)
                {
                    csGameManager.Player.SetCaught(CachedTransform);
                }

            }
            else
            {
                csGameManager.TrackEvent("Total Caged Critters Defeated", true);
                csGameManager.TrackEvent("Total Caged Critters Defeated by TCB3", true);

                AchievementsManager.CheckForAchievement("CrittersSacrificed", ++csGameManager.CrittersSacrificed);

                target.Die();
            }

        }

        yield return new WaitForSeconds(2);

        ScannerRenderer.enabled = true;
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

        if (RotatesClockwise)
        {
            // Multiplying by Time.deltaTime gives a steady 80 degrees per second about the up
            // axis, whatever the frame rate.
            CachedTransform.Rotate(Vector3.up * Time.deltaTime * 80.0f);
        }
        else
        {
            CachedTransform.Rotate(Vector3.up * Time.deltaTime * -80.0f);
        }
    }
}
