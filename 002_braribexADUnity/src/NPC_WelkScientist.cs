/*
 * Drives one scientist enemy that patrols waypoints and reacts to the player on a timed AI tick.
 * OnInitialized sets the scientist to walk between waypoints instead of pathfinding, joins it to
 * faction "Team2", counts it in csGameManager.TotalEnemies and starts a footstep sound loop. Each
 * OnAITick checks in a fixed order: a close-range kill while the player is in HulkMode or
 * MightyMuckActive, a stun while the player is in GaseousMode, then sight checks whose reaction
 * depends on csGameManager.ActiveHat. A plain sighting starts AttackRoutine, which raises the
 * global alarm and sets the shared Alarmed flag. OnAITick clears that flag again once the global
 * alarm is off. Melt is a second death path, and the HasDied flag ends the footstep loop.
 */
using UnityEngine;
using System.Collections;

public class NPC_WelkScientist : CEEnemy
{
	public GameObject remote;
    /// <summary>
    /// Set by AttackRoutine once it has raised the global alarm, and cleared by OnAITick when
    /// csGameManager.Alarmed is false while this is still true.
    /// </summary>
    public bool Alarmed = false;
    public Animator y_animator;

	public AudioClip sSink;
	public AudioClip sGassed;
	public AudioClip sFootstep1;
	public AudioClip sFootstep2;
	public AudioClip sFootstep3;
	public AudioClip sFootstep4;

    /// <summary>
    /// Makes AttackRoutine add to the ScientistsAlerted achievement counter only once per
    /// scientist.
    /// </summary>
    private bool HasBeenAlerted;
    /// <summary>
    /// Counts consecutive idle ticks. On the sixth one the counter reaches 6 (&gt; 5),
    /// AtDestination is cleared and the counter is reset.
    /// </summary>
    private int IdleCounter = 0;
    /// <summary>
    /// Counts ticks in which a Ninja-hatted player is seen. The reaction plays at 0, and the fourth
    /// sighting (value 3) drops through to the attack branch, which resets it.
    /// </summary>
    private int Suspecting = 0;

    /// <summary>
    /// Limits the Nerd-hat reaction to once per scientist, because nothing resets it.
    /// </summary>
    private bool HasEMCd = false;


    public override void OnInitialized()
    {
        base.OnInitialized();

        // With pathing off, movement comes only from the waypoint roaming calls.
        PathingEnabled = false;
        ObeysAnimationStates = true;
        SetFaction("Team2");
        ActivateAI(0.25f);
        RoamToCurrentWaypoint();

        csGameManager.TotalEnemies++;

        StartCoroutine( FootstepsRoutine () );
    }

    public override void OnWaypointReached()
    {
        base.OnWaypointReached();
    }

    public override void OnDestinationReached()
    {
        base.OnDestinationReached();
        // Moving straight on to the next waypoint on arrival keeps the patrol going.
        RoamToNextWaypoint();
    }
    
    public override void OnAITick()
    {
        base.OnAITick();

        // If we're playing the game then do these things
        if ( csGameManager.GameplayActive )
        {
            
            // This is a squared distance, so AttackRange and the 30 below are squared radii. For
            // example, 30 is about 5.5 units.
            float aDistance = (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;
            
            // Hulk Mode Kill!
			if ( csGameManager.Player.HulkMode || csGameManager.Player.MightyMuckActive ) { if ( aDistance <= csGameManager.Player.AttackRange && !HasDied ) {
                    
                    // Rampage kill. It applies once per scientist (the HasDied check), and the
                    // early return skips all sight logic for this tick.
                    CurrentAnimationState = AnimationStates.ACTION;
                    csGameManager.PlaySound( sDeath, Vector3.zero );
					
					csGameManager.EnemiesDefeated ++;
					AudioManager.m_Instabce.death.Play ();
					MazeController.m_Instance.enemiesKilled++;

                    csGameManager.Player.HulkAttack(CachedTransform);

                    remote.GetComponent<Renderer>().enabled = false;

                    // Stopping by name works here because PerformAttack starts the routine by
                    // name.
                    StopCoroutine("AttackRoutine");
                    // HasDied also ends FootstepsRoutine's loop and makes AttackRoutine skip
                    // raising the alarm.
                    HasDied = true;

                    y_animator.Play ("die");

					csGameManager.TrackEvent ("Total Enemies Defeated", true);
					csGameManager.TrackEvent ("Total Enemies Defeated by Rampage", true);
					AchievementsManager.CheckForAchievement( "ScientistsKOd", ++csGameManager.ScientistsKOd );

                    // The two-second delay lets the die animation play before the object is
                    // removed.
                    Destroy(gameObject, 2f);

                    return;
                }
            }

            // Gas Death!
            if (csGameManager.Player.GaseousMode) { if ( aDistance <= 30f ) {

                    // Stun for a bit
                    if ( !Stunned )
                    {
                        // Gas branch. The stun is only applied when not already stunned. The
                        // return below still runs every tick the player is gassing within range,
                        // so the scientist cannot spot the player then.
                        remote.GetComponent<Renderer>().enabled = false;
                        StopCoroutine("AttackRoutine");

                        Stun(4f);
                        csGameManager.PlaySound( sGassed, Vector3.zero );
                        GetComponent<Animation> ().Play ( "dazed" );
						y_animator.Play ("attack");

					}

                    return;
                }
            }

			// Sight and idle handling run only while Encumbered() returns false.
			if ( !Encumbered () ) {
				// Check if we're idle
				if ( IsIdle ) {
					
					IdleCounter ++;
					if ( IdleCounter > 5 )
					{
						AtDestination = false;
						IdleCounter = 0;
						return;
					}
				} else 
                    IdleCounter = 0;
                
				// Normal AI Listen/See code
				if ( !csGameManager.Alarmed && !Alarmed ) { // this is for the unalerted bots

					// Unalerted scientists notice the player only outside DisguiseMode and
					// StealthMode, and only within the field of view.
					if ( !csGameManager.Player.DisguiseMode && !csGameManager.Player.StealthMode && ObjectInFieldOfView ( csGameManager.Player.CachedTransform ) )
					{						
						if (csGameManager.ActiveHat == "Nerd")
						{
							if(HasEMCd == false)
							{
								HasEMCd = true;
								ActionDelay(2f);
                                GetComponent<Animation> ().Play ( "confused" );
								y_animator.Play("idle");
								MazeController.m_Instance.isDetected = true;
								MazeController.m_Instance.CheckMission(4);

								// Volume falls with squared distance as 1 - d²/1600. At 20 units
								// (400) it is 0.75, and at 40 units it reaches 0.
								csGameManager.PlaySound (Resources.Load("Game Sounds/emc2") as AudioClip, Vector3.zero, 1 - (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
							}
						}
						else if(csGameManager.ActiveHat == "Ninja" && Suspecting < 3) // seen by ninjas
						{
							// The confused reaction and alert marker appear only on the first
							// suspicious tick.
							if(Suspecting == 0)
							{
								ActionDelay(0.5f);
                                GetComponent<Animation> ().Play ( "confused" );
								y_animator.Play ("idle");
								MazeController.m_Instance.isDetected = true;
								MazeController.m_Instance.CheckMission(4);

								// The marker sits at twice the controller's centre height and is
								// parented so it follows the scientist.
								GameObject aAlert = Instantiate(pAlerted, CachedTransform.position + Vector3.up * CC.center.y * 2f, Quaternion.identity);
								aAlert.transform.parent = CachedTransform;
							}
							Suspecting++;
						} else
						{
							// Any other hat, or a Ninja after three suspicious ticks, leads here.
							// Suspicion resets and the attack routine restarts.
							Suspecting = 0;

							GameObject aAlert = Instantiate(pAlerted, CachedTransform.position + Vector3.up * CC.center.y * 2f, Quaternion.identity);
							aAlert.transform.parent = CachedTransform;


							PerformAttack();
						}
					} else {
						// With the player unseen, walking to the current waypoint is re-requested
						// every tick.
						Speed = WalkSpeed;
						RoamToCurrentWaypoint();
					}
				} else if ( Alarmed && !csGameManager.Alarmed ) {
            
                    // Cancel Action by Disabled Remote
                    Alarmed = false;
                    // The global alarm has ended while this scientist is still marked alarmed. The
                    // attack is cancelled and the patrol resumes.
                    remote.GetComponent<Renderer>().enabled = false;
				    y_animator.Play ("walk");
                    StopCoroutine("AttackRoutine");
                    Speed = WalkSpeed;
                    RoamToNextWaypoint();
                }
            }
        }
    }

    /// <summary>
    /// Stopping before starting means a repeated sighting restarts the routine from the beginning
    /// instead of running two copies.
    /// </summary>
    public void PerformAttack()
    {
        StopCoroutine("AttackRoutine");
        StartCoroutine("AttackRoutine");
    }

    /// <summary>
    /// Timeline from the start: alarm sound and halt at 0 s; the global alarm at 1.5 s if still
    /// valid; idle at 3.5 s; walking again at 5.5 s.
    /// </summary>
    IEnumerator AttackRoutine()
    {
		// Start Alarm
        ActionDelay(6.0f);
		AudioManager.m_Instabce.alarm.Play ();
        csGameManager.PlaySound(sAlerted, Vector3.zero);

        // TimesSeenByEnemies grows only once per scientist.
        if ( !HasSeenPlayer )
		{
            Debug.Log("seen");
			HasSeenPlayer = true;
            csGameManager.TimesSeenByEnemies++;
		}

        // Stop in place
        SetDestination(CachedTransform.position);
        Speed = 0f;

		y_animator.Play ("attack");
		MazeController.m_Instance.isDetected = true;
		MazeController.m_Instance.CheckMission(4);

        yield return new WaitForSeconds(1.5f);

        // A stun, death or pause during the first 1.5 seconds aborts the routine before the global
        // alarm is raised.
        if ( csGameManager.GameplayActive && !Stunned && !HasDied )
        {
            // Set alarmed
            Alarmed = true;
            csGameManager.ActivateAlarm();

            if ( !HasBeenAlerted )
            {
                HasBeenAlerted = true;
                AchievementsManager.CheckForAchievement( "ScientistsAlerted", ++csGameManager.ScientistsAlerted );
            }

            // Wait 2 more seconds with alert on
            yield return new WaitForSeconds(2f);

            remote.GetComponent<Renderer>().enabled = false;

			y_animator.Play ("idle");
            
			yield return new WaitForSeconds(2f);
			// The patrol resumes only after the full wait.
			RoamToCurrentWaypoint();
			Speed = WalkSpeed;

			y_animator.Play ("walk");
        } else {
            remote.GetComponent<Renderer>().enabled = false;
        }
    }

    public override void OnStatModified( string theStat, float byAmount )
    {
        base.OnStatModified( theStat, byAmount );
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
    /// Only the first melt counts as a kill. Later calls do nothing beyond the base Melt.
    /// </summary>
    public override void Melt()
    {
		base.Melt ();

		if (!HasDied) {

			AchievementsManager.CheckForAchievement ("ScientistsKOd", ++csGameManager.ScientistsKOd);

			CurrentAnimationState = AnimationStates.ACTION;

			csGameManager.EnemiesDefeated ++;
			AudioManager.m_Instabce.death.Play ();
			MazeController.m_Instance.enemiesKilled++;

			// This also stops the footstep loop and blocks the Hulk kill branch.
			HasDied = true;
			Speed = 0f;

			// Play Die Animation
			GetComponent<Animation> ().Play ("sink");
			y_animator.Play ("die");

			csGameManager.PlaySound (sSink, Vector3.zero, 0.7f);

			// The 1.5-second delay lets the sink animation finish.
			Destroy (gameObject, 1.5f);

		}
	}

	/// <summary>
	/// Loops until death. Outside 40 units (1600 squared) it re-checks every frame.
	/// </summary>
	IEnumerator FootstepsRoutine()
	{
		// Loop...
		while ( !HasDied )
		{
			if ( csGameManager.Player != null )
			{
				// Check if player is within distance
				float aDistance = (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;
				// Inside that range, steps are spaced 0.3 × RunSpeed / Speed seconds apart. For
				// example, at half of RunSpeed that is 0.6 s.
				if ( aDistance < 1600f )
				{
					// OK, we need to play FOOTSTEP
					float pAdjust = RunSpeed / Speed;
					
					// Play noises...
					if ( !IsIdle && csGameManager.GameplayActive ) {
						// The volume is 0.5 - d²/1600 and is clamped at 0. At 10 units (100) it is
						// 0.4375, and it is silent beyond about 28.3 units (800).
						float aVol = 1 - aDistance * 0.000625f - 0.5f;
						if ( aVol < 0 ) aVol = 0;
						csGameManager.PlaySound( GetRandomFootStep(), Vector3.zero , aVol);
					}
					if ( Speed > 0f ) yield return new WaitForSeconds (0.3f * pAdjust);
				}
			}
			
			yield return null;
		}
	}
	
	AudioClip GetRandomFootStep()
	{
		// Seed Adjust
		Random.seed ++;
		// The integer Range excludes its maximum, so 1 to 4 are returned, each equally likely.
		switch ( Random.Range( 1 , 5 ) )
		{
		case 1: return sFootstep1;
		case 2: return sFootstep2;
		case 3: return sFootstep3;
		default: return sFootstep4;
		}
	}
}
