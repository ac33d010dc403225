using UnityEngine;
using System.Collections;

public class mjNPC_WelkGuard : CEEnemy {

	[HideInInspector]
	public CECharacter Target;
	[HideInInspector]
	public CECharacter LastTarget;
	
	public AudioClip 	sSink;
	public AudioClip	sBurned;
	public AudioClip	sSalute;
	public AudioClip	sGassed;
	public AudioClip	sFootstep1;
	public AudioClip	sFootstep2;
	public AudioClip	sFootstep3;
	public AudioClip	sFootstep4;
	public AudioClip	sFlavor1;
	public AudioClip	sFlavor2;
	public AudioClip	sFlavor3;
	public AudioClip	sFlavor4;
	public AudioClip	sFlavor5;
	public AudioClip	sFlavor6;
	public AudioClip	sFlavor7;
	public AudioClip	sDeaggro1;
	public AudioClip	sDeaggro2;
	public AudioClip	sDeaggro3;
	public MeshRenderer Shadow;

	private bool AlertReady;
	private int ResetTargetTimer;
	private int IdleCounter;
	private CECharacter me;
	private int Suspecting;
	private bool CanPlayFlavorClip;

	#region REUnitCore Callbacks ---------------

	public override void OnInitialized() {
		base.OnInitialized();
		ObeysAnimationStates = true;
		PathSeeker.removeFirst = true;
		WalkSpeed = 4.5f;
		
		// Factions can be named anything you wish -- Team1, Team2, HappyGuys, OurEnemies, etc
		SetFaction("Team2");
		
		// You have to activate the AI before it will do anything useful
		ActivateAI(0.25f);
		
		RoamToCurrentWaypoint();
		base.GetComponent<Animation>().Play("combat_idle");
		me = GetComponent<CECharacter>();
		AlertReady = true;
		ResetTargetTimer = 0;
		csGameManager.TotalEnemies++;
		
		StartCoroutine(FootstepsRoutine());
		StartCoroutine(FlavorClipDelay());
	}

	public override void OnWaypointReached() {
		base.OnWaypointReached();
	}
	
	// Called when our unit has reached its final destination
	// Only applies to unit-to-point movement, not unit-to-unit
	// This is NOT called every OnAITick() tick after the destination has been reached
	public override void OnDestinationReached() {
		base.OnDestinationReached();
		
		if(Target == null) {
			// Welk Guards run between waypoints, so we roam to the next one if we've stopped walking
			RoamToNextWaypoint();
		}
	}
	
	// Called every OnAITick() if the AI is active. Use this to act on your AI unit.
	public override void OnAITick() {
		base.OnAITick();
		if(csGameManager.GameplayActive && !HasDied) {
			// If the Player is rampaging and within attack range, react by falling down
		
			// Get the distance between our guard and the Player
			float dist = (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;

			// Check if the Player is strong enough and in attack range to cause a reaction
			if((csGameManager.Player.HulkMode || csGameManager.Player.MightyMuckActive) && dist <= csGameManager.Player.AttackRange && !HasDied) {
				CurrentAnimationState = AnimationStates.ACTION;
				csGameManager.PlaySound(sDeath, Vector3.zero);
				csGameManager.EnemiesDefeated++;
				csGameManager.Player.HulkAttack(CachedTransform);
				HasDied = true;
				base.GetComponent<Animation>().Play("knockdown");
				csGameManager.TrackEvent("Total Enemies Defeated", true);
				csGameManager.TrackEvent("Total Enemies Defeated by Rampage", true);
				AchievementsManager.CheckForAchievement("WelkGuardsKOd", ++csGameManager.WelkGuardsKOd);

				// Destroy the gameobject
				Destroy(this.gameObject, 2);

				// Stop processing this tick
				return;
			}
			
			if(csGameManager.Player.GaseousMode && dist <= 30f && !Stunned) {
				Stun(3f);
				csGameManager.PlaySound(sGassed, Vector3.zero);
				base.GetComponent<Animation>().Play("dazed");
				
			// If we have a target, resume our control
			} else if(Target != null && ResetTargetTimer < 5) {
				ResetTargetTimer++;
				
				if(!csGameManager.Player.StealthMode) {
				
					// Get the distance between our Worker, and our current target
					dist = (CachedTransform.position - Target.CachedTransform.position).sqrMagnitude;
					
					// Are we close enough to our target?
					if(dist < this.ViewDistance * this.ViewDistance * 1.4f * csGameManager.EnemyViewMod || csGameManager.Alarmed) {
						
						// If Player is wearing Disguise, *salute*
						if(csGameManager.Player.DisguiseMode) {
							PerformSalute(Target);
							Speed = WalkSpeed;
						} else if(dist <= 20) {
							// Attack!
							if(!Target.HasDied) {
								// If Hulkmode is active, then wait for Lige to kick ass
								if(Target.gameObject != csGameManager.Player.gameObject || !csGameManager.Player.HulkMode) {
									PerformAttack(Target);
								}
							} else {
								// Lige did his job. Stand down and roam again
								DropTarget();
							}
						} else {
							// Chase Lige!
							SetDestination(Target.CachedTransform.position);
							Speed = RunSpeed;
						}
					} else {
						// We're close, but not quite there. Drop our target, and roam again
						if(ResetTargetTimer >= 3) {
							csGameManager.TrackEvent("Total Enemy Deaggros", true);
							csGameManager.TrackEvent("Total Welk Guard Deaggros", true);
							ActionDelay(2.5f);
							base.GetComponent<Animation>().Play("confused");
							DropTarget();
							PlayDeaggroClip();
						}
					}
					
				} else {
					// Player hid from a previously-visible guard
					GameObject fx = Instantiate(pConfused, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity) as GameObject;
					fx.transform.parent = CachedTransform;
					ActionDelay(2.5f);
					base.GetComponent<Animation>().Play("confused");
					DropTarget();
					PlayDeaggroClip();
					csGameManager.TrackEvent("Total Enemy Deaggros", true);
					csGameManager.TrackEvent("Total Welk Guard Deaggros", true);
					AchievementsManager.CheckForAchievement("EscapeAlertedGuardByPickup", ++csGameManager.EscapeAlertedGuardByPickup);
				}
				
			} else {
			
				// Since we've surrendered control, reset the protection counter
				ResetTargetTimer = 0;
			
				// We don't have a target. Whatever will we do until we get one?!
				
				// Get the distance we search
				float targetDist = this.ViewDistance;
				
				// If the alarm is raised, increase our distance by a lot
				if(csGameManager.Alarmed) {
					targetDist += 1000;
				}
				
				// If the player is hiding, we might as well not see him
				if(csGameManager.Player.StealthMode) {
					targetDist = 0;
				}
				
				// Gets the nearest unit of the specified faction within the specified distance. Not inlcuding obstructions, sadly.
				REUnit nearestUnit = GetNearestUnit("Team1", targetDist);
				CECharacter nearestTarget = null;
				if(nearestUnit != null) {
					nearestTarget = nearestUnit.gameObject.GetComponent<CECharacter>();
				}


				// Are we in range?
				bool targeting = false;
	
				if(nearestTarget != null) {
					// Check if we're in the guard's line of sight
					if(ObjectInFieldOfView(nearestTarget.CachedTransform) || csGameManager.Alarmed) {
					
						// Set or change targets
						targeting = true;
					} else if(nearestTarget.gameObject == csGameManager.Player.gameObject && csGameManager.Player.HulkMode && !BlockedByWall(nearestTarget.CachedTransform)) {
						// If we're Hulking out, he's wanting to get at us, even if we're not within 'a rather specific line of site'
						dist = (CachedTransform.position - nearestTarget.CachedTransform.position).sqrMagnitude;
						
						if(dist < this.ViewDistance * this.ViewDistance) {
							// Set or change targets
							targeting = true;
						}
					}
					
					if(targeting) {
						
						
						if(!csGameManager.Alarmed && csGameManager.ActiveHat == "Ninja" && Suspecting < 3) {
							if(Suspecting == 0) {
								ActionDelay(0.5f);
								base.GetComponent<Animation>().Play("confused");
								PlayDeaggroClip();
								GameObject fx = Instantiate(pAlerted, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity) as GameObject;
								fx.transform.parent = CachedTransform;
							}
							Suspecting++;
						} else {
						
							Suspecting = 0;
							
							// Is this a new target?
							if(nearestTarget != LastTarget && !nearestTarget.HasDied) {
							
								// If we're changing targets, drop the previous assailant
								if(LastTarget != null && LastTarget.Assailants.Contains(me)) {
									LastTarget.Assailants.Remove(me);
								}
								
								if(!csGameManager.Player.DisguiseMode) {
									
									if(!csGameManager.Alarmed && AlertReady) {
										csGameManager.PlaySound(sAlerted, Vector3.zero);
										AlertReady = false;
									}
									GameObject fx = Instantiate(pAlerted, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity) as GameObject;
									fx.transform.parent = CachedTransform;
								}
							}
							
							if(!HasSeenPlayer && !csGameManager.Player.DisguiseMode) {
								Debug.Log("seen");
								HasSeenPlayer = true;
								csGameManager.TimesSeenByEnemies++;
							}
							
							// Go for it gang!
							Target = nearestTarget;
							
							// Register as the current assailant
							if(!Target.Assailants.Contains(me)) {
								Target.Assailants.Add(me);
							}
							
							LastTarget = nearestTarget;
							AlwaysPathfind = false;
						}
						
					} else if(Target != null) {
						targeting = true;
					}
					
				}
				
				// Otherwise, continue to roam between waypoints
				if(!targeting) {
				
					if(IsIdle) {
						IdleCounter++;
						if(IdleCounter > 5) {
							DestinationInLineOfSight = true;
						}
					} else {
						IdleCounter = 0;
					}
					
					// Now and then, WelkGuard will mumble a random mumble!
					Random.seed++;
					int rand = Random.Range(1, 80);
					if(rand == 50) {
						PlayFlavorClip();
					}
					
					AlwaysPathfind = true;
					Speed = WalkSpeed;
					if(!AtDestination) {
						RoamToCurrentWaypoint();
					} else {
						RoamToNextWaypoint();
					}
					
				}
			}
		}
	}
	
	public void DropTarget() {
		
		CECharacter me = GetComponent<CECharacter>();
		
		// Remove the current assailant
		if(Target != null && Target.Assailants.Contains(me)) {
			Target.Assailants.Remove(me);
		}
		
		Target = null;
		LastTarget = null;
		
		AlertReady = true;
	}
	
	/// <summary>
	/// Method to perform the attack on our target
	/// </summary>
	public void PerformAttack(CECharacter target) {
		if(!target.HasDied) {
			StartCoroutine(AttackRoutine(target));
		}
	}
	
	private IEnumerator AttackRoutine(CECharacter target) {
		
		if(!Stunned && !HasDied) {
		
			ActionDelay(3);
			
			GetComponent<Animation>().Play("melee_attack1");
			
			if(target != null) {
	
				if(target.gameObject == csGameManager.Player.gameObject) {
					csGameManager.TrackEvent("Total Times Defeated", true);
					csGameManager.TrackEvent("Total Times Defeated by Welk Guard", true);
					AchievementsManager.CheckForAchievement("KOdByWelkGuard", ++csGameManager.KOdByWelkGuard);
					csGameManager.Player.SetCaught(CachedTransform);
				} else {
					csGameManager.TrackEvent("Total Caged Critters Defeated", true);
					csGameManager.TrackEvent("Total Caged Critters Defeated by Welk Guard", true);
					AchievementsManager.CheckForAchievement("CrittersSacrificed", ++csGameManager.CrittersSacrificed);
					target.Die();
				}
			}
				
			yield return new WaitForSeconds(0.3f);
			GameObject fx = Instantiate(pAttack, target.CachedTransform.position + Vector3.up * target.CC.center.y, Quaternion.identity) as GameObject;
			fx.transform.parent = target.CachedTransform;
			
		}
		
	}
	
	/// <summary>
	/// Method to perform the salute on our target
	/// </summary>
	public void PerformSalute(CECharacter target) {
		if(!this.HasDied && !target.HasDied && !Encumbered()) {
			StartCoroutine(SaluteRoutine(target));
		}
	}
	
	private IEnumerator SaluteRoutine(CECharacter target) {
		ActionDelay(2.5f);
		
		FacePoint(target.CachedTransform.position);
		yield return new WaitForSeconds(0.2f);
		GetComponent<Animation>().Play("salute");

		// Lige is such a punk for not knowing I'M HIS KING
		csGameManager.PlaySound(sSalute, Vector3.zero);
		
		// Wait until the guard lowers his spear
		yield return new WaitForSeconds(1.7f);

		// The king has been properly respected. Guard back off and continue on his way, feeling satisfied
		DropTarget();
	}
	
	public override void OnStatModified(string theStat, float byAmount) {
		base.OnStatModified(theStat, byAmount);
	}
	
	public override void OnDestroyed() {
		base.OnDestroyed();
	}

	/// <summary>
	/// Called every AI tick for frame by frame processing
	/// </summary>
	public override void OnEnterFrame() {
		base.OnEnterFrame();
	}

	#endregion ----------------------------------
	
	public override void Die() {
		Shadow.enabled = false;
		CurrentAnimationState = AnimationStates.ACTION;
		HasDied = true;
		base.GetComponent<Animation>().Play("knockdown");
		Destroy(this.gameObject, 2);
	}
	
	public override void Burn() {
		base.Burn();
		if(!HasDied) {
			AchievementsManager.CheckForAchievement("WelkGuardsKOd", ++csGameManager.WelkGuardsKOd);
			CurrentAnimationState = AnimationStates.ACTION;
			csGameManager.EnemiesDefeated++;
			HasDied = true;
			Speed = 0;
			base.GetComponent<Animation>().Play("burned");
			csGameManager.PlaySound(sBurned, Vector3.zero, 0.7f);
			Destroy(this.gameObject, 1.5f);
		}
	}
	
	public override void Melt() {
		
		base.Melt();
		
		if(!HasDied) {
			AchievementsManager.CheckForAchievement("WelkGuardsKOd", ++csGameManager.WelkGuardsKOd);
			CurrentAnimationState = AnimationStates.ACTION;
			csGameManager.EnemiesDefeated++;
			AudioManager.m_Instabce.death.Play();
			MazeController.m_Instance.enemiesKilled++;
			HasDied = true;
			Speed = 0;
			base.GetComponent<Animation>().Play("sink");
			csGameManager.PlaySound(sSink, Vector3.zero, 0.7f);
			Destroy(this.gameObject, 1.5f);
		}
	}
	
	private IEnumerator FootstepsRoutine() {
		
		while(!HasDied) {
		
			if(csGameManager.Player != null) {
		
				// Get the distance between our Worker and the Player
				float dist = (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;
				
				// Are we close to the player?
				if(dist < 40 * 40) {
					// Percentage of the animation's speed in relation to its default speed
					float animPerc = RunSpeed / Speed;
					
					// Play a footstep sound, but only if we're previously moving
					if(!IsIdle && csGameManager.GameplayActive) {
						float vol = 1 - dist * 0.000625f - 0.5f;
						if(vol < 0) {
							vol = 0;
						}
						csGameManager.PlaySound(GetRandomFootStep(), Vector3.zero, vol);
					}

					yield return new WaitForSeconds(0.225f * animPerc);
				}
			}
			
			yield return null;

		}
	}
	
	private AudioClip GetRandomFootStep() {
		Random.seed++;
		int rand = Random.Range(1, 5);
		switch(rand) {
			case 1: 	return sFootstep1;
			case 2: 	return sFootstep2;
			case 3: 	return sFootstep3;
			default:	return sFootstep4;
		}
	}
	
	private void PlayFlavorClip() {
		if(CanPlayFlavorClip) {
			
			Random.seed++;
			int rand = Random.Range(1, 8);
			switch(rand) {
				
				case 1:
					csGameManager.PlaySound(sFlavor1, Vector3.zero, 1 - (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
					break;
				case 2:
					csGameManager.PlaySound(sFlavor2, Vector3.zero, 1 - (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
					break;
				case 3:
					csGameManager.PlaySound(sFlavor3, Vector3.zero, 1 - (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
					break;
				case 4:
					csGameManager.PlaySound(sFlavor4, Vector3.zero, 1 - (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
					break;
				case 5:
					csGameManager.PlaySound(sFlavor5, Vector3.zero, 1 - (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
					break;
				case 6:
					csGameManager.PlaySound(sFlavor6, Vector3.zero, 1 - (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
					break;
				default:
					csGameManager.PlaySound(sFlavor7, Vector3.zero, 1 - (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
					break;
			}
			
			StartCoroutine(FlavorClipDelay());
			
		}
	}
	
	private void PlayDeaggroClip() {
		if(CanPlayFlavorClip) {
			
			Random.seed++;
			int rand = Random.Range(1, 4);
			switch(rand) {
				
				case 1:
					csGameManager.PlaySound(sDeaggro1, Vector3.zero, 1 - (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
					break;
				case 2:
					csGameManager.PlaySound(sDeaggro2, Vector3.zero, 1 - (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
					break;

				default:
					csGameManager.PlaySound(sDeaggro3, Vector3.zero, 1 - (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
					break;
			}
			
			StartCoroutine(FlavorClipDelay());
			
		}
	}
	
	private IEnumerator FlavorClipDelay() {
		CanPlayFlavorClip = false;
		Random.seed++;
		yield return new WaitForSeconds(Random.Range(3, 8));
		CanPlayFlavorClip = true;
	}
	
}
