using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Containes the functionality for the player-controlled characters.
/// </summary>
public class CEPlayer : CECharacter {

	//ORIGINAL ATTACK RANGE
	public float AttackRange = 24;


	#region AnimationStates

	/// <summary>
	/// Animation states used by the player.
	/// </summary>
	public enum AnimationStates : int {
		IDLE = 0,
		RUN = 1,
		WALK = 2,
		ATTACK = 3,
		DEATH = 4
	}

	#endregion
	
	#region Vars



	private Dictionary<GameObject, Animator> m_PlayerAnimator = new Dictionary<GameObject, Animator>();
	/// <summary>
	/// Determines wether or not the player has focused within the current pathfinding block.
	/// </summary>
	private bool Focused;

	/// <summary>
	/// Determines wether or not the player has control.
	/// </summary>
	private bool ControlsDisabled;

	/// <summary>
	/// Determines wether or not the Player is in Hulk Mode.
	/// </summary>
	[HideInInspector]
	public bool HulkMode;

	/// <summary>
	/// Determines wether or not the player is in stealth.
	/// </summary>
	[HideInInspector]
	public bool StealthMode;

	/// <summary>
	/// Determines wether or not the player is currently hidden.
	/// </summary>
	[HideInInspector]
	public bool DisguiseMode;

	/// <summary>
	/// Determines wether or not the player is currently gaseous.
	/// </summary>
	[HideInInspector]
	public bool GaseousMode;


	/// <summary>
	/// How fast the player moves when Underway or using the Boost (DEPRACITED)
	/// </summary>
	public float BoostSpeed;

	/// <summary>
	/// The additional value added to the players speed. Used for whenever the player increases speed for a short duration.
	/// </summary>
	[HideInInspector]
	public float BonusSpeed;

	/// <summary>
	/// The default color of the players material.
	/// </summary>
	private Color DefaultColor;

	/// <summary>
	/// The player's current color prior to local color changes.
	/// </summary>
	private Color BaseColor;

	/// <summary>
	/// The color of the player's material when gaseous.
	/// </summary>
	private Color GaseousColor;

	/// <summary>
	/// The color of the player's material when in stealth mode.
	/// </summary>
	private Color GhostColor;

	/// <summary>
	/// How long the player remains stealthed.
	/// </summary>
	private float GhostTime;
	private float GhostTimeCurrent;
	
	/// <summary>
	/// A cached reference to the original critter model.
	/// </summary>
	private GameObject CachedCritterModel;
	
	/// <summary>
	/// A cached reference to the original hulk model.
	/// </summary>
	private GameObject CachedHulkModel;

	/// <summary>
	/// A cached reference to the original pifeng model.
	/// </summary>
	private GameObject CachedMightyMuckModel;

	/// <summary>
	/// A cached reference to the original tiantian model.
	/// </summary>
	private GameObject CachedTiantianModel;
	
	/// <summary>
	/// A cached reference to every mesh (and its materials) for the critter. Mostly used for flashing the critter.
	/// </summary>
	public Renderer[] CachedCritterRenderers;
	
	/// <summary>
	/// A cached reference to every mesh (and its materials) for the hulk. Mostly used for hiding or showing the hulk.
	/// </summary>
	private Renderer[] CachedHulkRenderers;

	/// <summary>
	/// A cached reference to the mighty muck meshes and materials.
	/// </summary>
	private Renderer[] CachedMightyMuckRenderers;

	/// <summary>
	/// The particle system that triggers when the player is made gaseous.
	/// </summary>
	private GameObject GaseousParticle;

	/// <summary>
	/// The stealth footprints game object that spawns when the player is in stealth mode.
	/// </summary>
	private GameObject StealthPrints;

	/// <summary>
	/// A trail that occurs when the player is speeding.
	/// </summary>
	private TrailRenderer DashTrail;

	/// <summary>
	/// A bone in the player model for holding the triforce.
	/// </summary>
	public Transform TriforceBone;

	/// <summary>
	/// The impact effect that occurs when the player hits an enemy with the hulk smash.
	/// </summary>
	public GameObject pHulkHit;

	/// <summary>
	/// The particle effect that hapens when the player is gaseous.
	/// </summary>
	public GameObject pGaseous;

	/// <summary>
	/// A lightning effect that occurs when the player is struck.
	/// </summary>
	public GameObject pZap;

	/// <summary>
	/// A bone within the character that the zap effect attaches to when it is struck.
	/// </summary>
	public Transform ZapBone;

	/// <summary>
	/// Players footstep sound effects.
	/// </summary>
	public AudioClip sFootstep1,sFootstep2,sFootstep3,sFootstep4,sFootstep5;

	/// <summary>
	/// Extra footstep effects for the Hulk.
	/// </summary>
	public AudioClip sHulkStep1,sHulkStep2;

	/// <summary>
	/// Sound effect played when the player dies.
	/// </summary>
	public AudioClip sDeath;

	/// <summary>
	/// Sound played when the player is burned.
	/// </summary>
	public AudioClip sBurned;

	/// <summary>
	/// Sound played when the player is sliced.
	/// </summary>
	public AudioClip sSliced;

	/// <summary>
	/// Sound effect played when the player is grabbed by a goalie.
	/// </summary>
	public AudioClip sSmashed;

	/// <summary>
	/// Sound effect played when the player melts to death.
	/// </summary>
	public AudioClip sSink;

	/// <summary>
	/// Determines wether the next extra footstep to play will be number 1 or 2.
	/// </summary>
	private bool isHulkStep1;
	
	/// <summary>
	/// Determines wether or not the player was burned (to play the correct death animation);
	/// </summary>
	private bool WasBurned;
	
	/// <summary>
	/// Determines wether or not the player melted (to play the correct death animation);
	/// </summary>
	private bool WasMelted;
	
	/// <summary>
	/// Determines wether or not the player was sliced (to play the correct death animation);
	/// </summary>
	private bool WasSliced;

	/// <summary>
	/// These are used in the Infinity Key scenario. Some Infinity Keys behave differently when activated mid-level than they do when the player is locked in the cage at the start of the level.
	/// </summary>
	private bool InfiniLightningActive, InfiniWelkUniformActive, InfiniGhostActive, InfiniHulkActive;

	/// <summary>
	/// Determines wether or not the Player is using the mighty muck crystal.
	/// </summary>
	public bool MightyMuckActive;

	/// <summary>
	/// The critter model to use when the critter is caught in acid.
	/// </summary>
	public GameObject MeltingCritterPrefab;
	
	/// <summary>
	/// The model of the critter after it has been sliced.
	/// </summary>
	public GameObject SlicedCritterPrefab;
	
	/// <summary>
	/// The model of the critter after it has been smashed.
	/// </summary>
	public GameObject CritterSplatPrefab;

	private bool FirstHatLoad = true;

	/// <summary>
	/// The renderer of the critter's main body.
	/// </summary>
	public Renderer PrimaryCritterRenderer;

	/// <summary>
	/// The default material of the critter's main body.
	/// </summary>
	public Material BaseCritterMaterial;

	/// <summary>
	/// The currently selected player model.
	/// </summary>
	public GameObject currentPlayer;

	public GameObject[] players;

	public SkinnedMeshRenderer[] materials;

	public SkinnedMeshRenderer[] crystalMats;

	public MeshRenderer pifengMat;
	/// <summary>
	/// Only used in... you know... that chapter.
	/// </summary>
	public UnityEngine.Renderer WelkHat;

	/// <summary>
	/// The helmet for the player.
	/// </summary>
	public GameObject Helmet;
	
	/// <summary>
	/// The helmet renderers.
	/// </summary>
	public Renderer[] HelmetRenderers;

	[HideInInspector]
	public bool WantsToGrab;
	
	/// <summary>
	/// Determines wether the player is currently grabbing a Goalie.
	/// </summary>
	private bool IsGrabbing;

	/// <summary>
	/// Determines wether or not the player is currently frozen.
	/// </summary>
	private bool IsFrozen;

	private bool hasMoved;

	private float DistanceTraveled;

	/// <summary>
	/// Determines wether or not the player is currently speeding.
	/// </summary>
	private bool Speeding;

	private int IdleCounter = 0;

	/// <summary>
	/// Determines wether or not the crystal power keeps being reactivated.
	/// </summary>
	private bool isUnstoppable;

	#endregion



	#region Public Overrides
	public Material skin, head;
	private Color skinColor;

	public Material redMaterial, purpleMaterial;
	
	private Shader UnlitShader, UnlitAlphaShader;

	/// <summary>
	/// Initializes the player character.
	/// </summary>
	public override void OnInitialized()
	{
		base.OnInitialized();

		skin = this.transform.FindChildByName("NormalMan/body").GetComponent<SkinnedMeshRenderer>().material;
		head = this.transform.FindChildByName("head_warrior1").GetComponent<SkinnedMeshRenderer>().material;
		ObeysAnimationStates = false;
		
		// Tell the game manager who the player is.
		csGameManager.Player = this;
		
		hulkTime = 5;

		// Cache shaders for use later.
		
		UnlitShader = Shader.Find("Selrolin/UnlitColoredTexture");
		UnlitAlphaShader = Shader.Find("Selrolin/Simple_UnlitColoredTexture_Trans");

		// Setup team assign...
		DistanceTraveled = 0;
		
		SetFaction("Team1");
		ActivateAI(0.03f);

		// Setup the selected character.
		SelectPlayer(xmGameData.selectPlayerId);
		CachedMightyMuckRenderers = new Renderer[] { pifengMat };
		pifengMat.enabled = false;
		for (int b = 1; b < crystalMats.Length; b++)
			crystalMats[b].enabled = false;


		// Setup animations
		SetAnimation(AnimationStates.IDLE);
		isUnstoppable = false;
		

		// No sleep timers for the player.
		IgnoreSleepTimer = true;

		// Disables helmet off.
		HatOff();
		
		// Cache some variables with commonly used colors.
		DefaultColor = Color.white;
		BaseColor = Color.white;
		GaseousColor = new Color(0.455f, 0.673f, 0.098f, 1f);
		GhostColor = new Color(5f, 5f, 5f, 0.15f);
		
		// Stealth time.
		GhostTime = 5f;
		
		// Don't keep moving until the player touches and drags.
		csGameManager.ContinueMoving = false;

		// Set the camera target to the player.
		if (csGameManager.ControlScheme != csGameManager.ControlSchemes.PathDrawing)
			if (LevelScript.Instance != null)
				if (LevelScript.Instance.mainCamRootTrans.GetComponent<CameraController>())
					LevelScript.Instance.mainCamRootTrans.GetComponent<CameraController>().SetTarget(CachedTransform);

		// No helmet in chapter 6. LAZY
		if (csGameManager.CurrentChapter == 6)
			if (Helmet != null)
				DisableRenderers(HelmetRenderers);
		
		// Start clunking around.
		StartCoroutine("FootstepsRoutine");
		
		ActivateHat(csGameManager.ActiveHat);
    }

	public Animator GetCurrentAnimator() {
		
		return m_PlayerAnimator[currentPlayer];
	}
	
	/// <summary>
	/// Determines which infinity key was used.
	/// </summary>
	/// <param name="item">Item.</param>
	public void UseItem(int item)
	{
		switch(item)
		{
		case 1:
			ActivateGhost();
			break;
		case 2:
			ActivateCrystalPower();
			break;
		case 3:
			isUnstoppable = true;
			GameObjectExtension._SetActiveRecursively(MazeController.m_Instance.pick_3, true);
			InvokeRepeating("ActivateCrystalPower", 0, 5f);
			break;
		default:
			break;
		}
	}
	

	#endregion
	int hulkTime;
	void RevertHulkTimer ()
	{
		hulkTime = 5;
	}
	void Update ()
	{
		OnEnterFrame();
	}

	private static Dictionary<string, int> vu = null;

	/// <summary>
	/// Selects the player model and applies its perks.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SelectPlayer (int id)
	{
		// If we are calling for Winged player, and the CURRENT hat is not Winged, set it.
		if (id == 4 && csGameManager.ActiveHat != "Winged") {
			csGameManager.ActiveHat = "Winged";
			Speed += 4;
		} else if (id != 4 && csGameManager.ActiveHat == "Winged" && Array.IndexOf(players, currentPlayer) == 4) {
			Speed -= 4;
		}

		// If we are calling for Ninja player, set it.
		if (id == 2) {
			csGameManager.ActiveHat = "Ninja";
			
			// Per the Ninja Player description: Makes the player visible from a greater distance.
			csGameManager.EnemyViewMod = .8f;
		} else {
			csGameManager.EnemyViewMod = 1.0f;
		}

		if (id == 3)
		{
			csGameManager.ActiveHat = "Nerd";
		}
		
		// If we are calling for Hazmat player, set it.
		if (id == 5) {
			csGameManager.ActiveHat = "Hazmat";
		}


		currentPlayer = players[id];
		CachedCritterModel = currentPlayer;
		if (m_PlayerAnimator.ContainsKey(currentPlayer) == false) {
			m_PlayerAnimator.Add(currentPlayer, currentPlayer.GetComponent<Animator>());
		}
		
		for (int a = 1; a < players.Length; a++)
		{
			if (id == a)
			{

				if(!players[a].activeSelf)
				{
					players[a].SetActive(true);
					crystalMats[a].enabled = false;
				}
				
			}
			else if (players[a] != null)
			{
				players[a].SetActive(false);
				crystalMats[a].enabled = false;
			}
		}
	}

	#region Callback Methods
	
	/// <summary>
	/// Triggered when the player reaches a waypoint.
	/// </summary>
	public override void OnWaypointReached()
	{
		base.OnWaypointReached();
	}
		
	/// <summary>
	/// Triggered when the unit reaches its destination.
	/// </summary>
	public override void OnDestinationReached()
	{
		base.OnDestinationReached();
		Focused = false;
	}
	
	public int CurrentLinePathIndex;
	public bool OnLastNode;
	/// <summary>
	/// Triggered by new evaluations in decision making.
	/// </summary>
	public override void OnAITick()
	{
		// Call AI.
		base.OnAITick();
		
		// If the player is in it's stealth mode, clear out any possible Assailants.
		if (StealthMode || DisguiseMode)
		{
			Assailants.Clear();
		}
		else
		{
			// Find intruders in the list, and add them to another list.
			List<CECharacter> FoundIntruders = new List<CECharacter>();
			foreach (CECharacter TheUnit in Assailants)
			{
				// If the unit is null, then the event must have been 
				// missed somehow or another. Clean it up.
				if (TheUnit == null)
				{
					FoundIntruders.Add(TheUnit);
				}
			}
			
			// Remove every intruder found from the assailant list.
			foreach (CECharacter TheUnit in FoundIntruders)
			{
				Assailants.Remove(TheUnit);
			}
		}
			
		// Alarm clearing.
		if (StealthMode && csGameManager.Alarmed)
		{
			AchievementsManager.CheckForAchievement("AlarmsCanceledByPickups", ++csGameManager.AlarmsCanceledByPickups);	
			csGameManager.Alarmed = false;
		}
			
		// Check if the player is idle. count up and if its more
		// than 5 ticks we're done.
		if (IsIdle)
		{
			IdleCounter++;
			if (IdleCounter > 5) AtDestination = true;
		}
		else
		{
			IdleCounter = 0;
		}
			
		// If the game is in play...
		if (csGameManager.GameplayActive && !Encumbered())
		{
			bool MovePlayer = false;
			
			#region LineFollow
			// Follow the drawn path.
			if (csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing)
			{	
				// Do not move if the select is currently active.
				if (SelectController.ControlSelectionActive) return;
				
				// Else, continue...
				
				// Check for currently drawing paths...
				if (!csGameManager.ActiveLineDrawer.isDrawing)
				{
					// The player arrived at a node. Now drop it, and set destination
					// to the next node.
					if (AtDestination) 
					{
						if (csGameManager.ActiveLineDrawer.Path.Count == 1 && !OnLastNode)
						{
							OnLastNode = true;
							SetDestination(csGameManager.ActiveLineDrawer.Path[0]);
						}
						else
						{
							while (AtDestination && csGameManager.ActiveLineDrawer.Path.Count > 1)
							{
								
								SetDestination(csGameManager.ActiveLineDrawer.Path[1]);
								csGameManager.ActiveLineDrawer.Path.RemoveAt(0);
								
							}
						}
						
						
					}
					
					// Update the critter path.
					csGameManager.ActiveLineDrawer.UpdateCritterPath();
					if (!AtDestination)
					{
						if (xmCurrentChallange.instance == null)
							csGameManager.Game.gameObject.AddComponent<xmCurrentChallange> ();
						if (xmCurrentChallange.isStimeModeStart == false)
						{
							xmCurrentChallange.instance.StartTimeMode ();
						}
						MovePlayer = false;
						SpeedMod = 1.0f;
						hasMoved = true;
						
						SetAnimation(AnimationStates.RUN);
					}
					else if (OnLastNode)
					{
						if (csGameManager.ActiveLineDrawer.Path.Count > 0)
						{
							csGameManager.ActiveLineDrawer.Path.RemoveAt(0);
						}
						
						csGameManager.ActiveLineDrawer.CamTarget.GetComponent<Renderer>().enabled = false;
					}
				}
			}		
			#endregion
			#region Joystick
			// Otherwise, control with the joystick.
			else if(Input.GetMouseButton(0) || csGameManager.ContinueMoving)
			{			
				MovePlayer = false;
				
				hasMoved = true;
	
				if (xmCurrentChallange.isStimeModeStart == false)
				{
					xmCurrentChallange.instance.StartTimeMode ();
				}
				// Disable pathfinding.
				PathingEnabled = false;
	
				// Figue out the vector.
				Vector3 WorldDirection = new Vector3();
				WorldDirection.x = (csGameManager.DTouch.x - csGameManager.DFocus.x) * csGameManager.InverseResolution.x;
				WorldDirection.z = (csGameManager.DTouch.y - csGameManager.DFocus.y) * csGameManager.InverseResolution.y * -1;
				WorldDirection.y = 0;
				
				// Dead zone.
				if (Mathf.Abs(WorldDirection.x) < 0.0125f && Mathf.Abs(WorldDirection.z) < 0.0125f)
				{
					SpeedMod = 0;
				}
				else
				{
					if (csGameManager.ContinueMoving)
					{
						WorldDirection = WorldDirection.normalized;
						
						if (WorldDirection.x > 0 && WorldDirection.z > 0)
						{
							if (WorldDirection.x > WorldDirection.z)
							{
								WorldDirection.x = 1;
								WorldDirection.z = 0;
							}
							else
							{
								WorldDirection.x = 0;
								WorldDirection.z = 1;
							}
								
						}
						else if (WorldDirection.x < 0 && WorldDirection.z < 0)
						{
							if (WorldDirection.x < WorldDirection.z)
							{
								WorldDirection.x = -1;
								WorldDirection.z = 0;
							}
							else
							{
								WorldDirection.x = 0;
								WorldDirection.z = -1;
							}
						}
						else if (WorldDirection.x > 0 && WorldDirection.z < 0)
						{
							if (WorldDirection.x > Mathf.Abs(WorldDirection.z))
							{
								WorldDirection.x = 1;
								WorldDirection.z = 0;
							}
							else
							{
								WorldDirection.x = 0;
								WorldDirection.z = -1;
							}
						}
						else if (WorldDirection.x < 0 && WorldDirection.z > 0)
						{
							if (Mathf.Abs(WorldDirection.x) > WorldDirection.z)
							{
								WorldDirection.x = -1;
								WorldDirection.z = 0;
							}
							else
							{
								WorldDirection.x = 0;
								WorldDirection.z = 1;
							}
						}
							
						SpeedMod = 1.0f;
	
						SetDestination(CachedTransform.position + WorldDirection * 1000);
					}
					else
					{
						SpeedMod = (csGameManager.DMagnitude);
	
						SetDestination(CachedTransform.position + WorldDirection * 1000);
					}
	
					// Trigger running animation.
					SetAnimation(AnimationStates.RUN);
				}
			}
			else
			{
				// No joystick activity... Just stand there.
			}
			
			// If no move is desired, update the play.
			if (MovePlayer && !Focused)
			{
				SpeedMod = 0;
				SetDestination(CachedTransform.position);

				Debug.Log("Play Idle");
				SetAnimation(AnimationStates.IDLE);
			}
			#endregion
		}
	}

	/// <summary>
	/// Triggered when a stat is modified.
	/// </summary>
	public override void OnStatModified(string theStat, float byAmount)
	{
		base.OnStatModified(theStat, byAmount);
		
	}
	
	/// <summary>
	/// Triggered when the player is destroyed.
	/// </summary>
	public override void OnDestroyed()
	{
		base.OnDestroyed();
		
		// Clean up the stealth footprints.
		if (StealthPrints != null)
		{
			Destroy(StealthPrints);
		}
		csGameManager.TrackEvent("Total Distance Traveled", DistanceTraveled, true);
		
	}

	#endregion

	#region Death Mechanics
	/// <summary>
	/// Called when the player is captured by an enemy.
	/// </summary>
	public override void Die()
	{
		// Play capture sequence instead.
		SetCaught();
	}

	/// <summary>
	/// Sets the caught sequence.
	/// </summary>
	public void SetCaught()
	{
		if (!HasDied)
		{
			StartCoroutine(CaptureSequence());
		}
	}
	
	/// <summary>
	/// Sets the caught sequence.
	/// </summary>
	/// <param name="caughtBy">The enemy the player was caught by.</param>
	public void SetCaught(Transform caughtBy)
	{
		if (!HasDied)
		{
			// Face the player towards the enemy.
			FacePoint(caughtBy.position);
			
			// Play the capture sequence.
			StartCoroutine(CaptureSequence());
		}
    }
	
	/// <summary>
	/// Waits a moment before failing the level.
	/// </summary>
	/// <returns>The sequence.</returns>
	private IEnumerator CaptureSequence()
	{
		// Wait for a moment...
		yield return new WaitForSeconds(0.1f);

		// Just end the level as failed for now.
		csGameManager.LevelFailed();
	}
	
	/// <summary>
	/// Triggers a death sequence where the player is consumed in flames.
	/// </summary>
	public void SetBurned()
	{
		if (!HasDied)
		{
			StartCoroutine(BurnSequence());
		}
	}
	
	/// <summary>
	/// Fades the player to black.
	/// </summary>
	private IEnumerator BurnSequence()
	{  
		// Make the gameplay no longer actively running.
		csGameManager.GameplayActive = false;
		
		// Rip down the hulk.
		HulkStop();
		
		// Mark me as dead (and long gone)...
		HasDied = true;

		// Make sure time runs normally.
		Time.timeScale = 1.0f;
		
		// Don't move at all.
		Speed = 0;
		
		// Sizzle!
		WasBurned = true;

		// Death Animation.
		SetMaterialColor(new Color(0.2f, 0.2f, 0.2f, 1));
		SetAnimation(AnimationStates.DEATH);
		csGameManager.PlaySound(sBurned, Vector3.zero);
		
		// Wait a second and a half.
		yield return new WaitForSeconds(1.5f);
		
		// Tell the game the level is X_x
		csGameManager.LevelFailed();
	}
	
	/// <summary>
	/// Triggers a deather sequence where the player is dissolved in acid.
	/// </summary>
	public void SetMelted()
	{
		if (!HasDied)
		{
			StartCoroutine(MeltSequence());
		}
	}
	
	/// <summary>
	/// Melts the player
	/// </summary>
	/// <returns>The sequence.</returns>
	private IEnumerator MeltSequence()
	{
		// Stop taking input, or the game from progressing at all.
		csGameManager.GameplayActive = false;
		
		// Rip down the hulk if he's activated.
		HulkStop();
		
		// Whoops.
		HasDied = true;
		
		// Make sure time runs normally.
		Time.timeScale = 1.0f;
		
		// Stop.
		Speed = 0;
		
		// DIE. (but SUPPORT a death animation.)
		WasMelted = true;
		csGameManager.PlaySound(sSink, Vector3.zero);
		yield return new WaitForSeconds(0.1f);
		
		// Just dissolve and lose.
		csGameManager.LevelFailed();
	}
	
	/// <summary>
	/// Sets the player up for dieing via blade.
	/// </summary>
	public void SetSliced()
	{
		if (!HasDied)
		{
			StartCoroutine(SliceSequence());
		}
	}
	
	/// <summary>
	/// Dies in style HOT STYLE.
	/// </summary>
	/// <returns>The sequence.</returns>
	private IEnumerator SliceSequence()
	{
		// No gameplay. No input. No no no.
		csGameManager.GameplayActive = false;
		
		// Hulk BYE
		HulkStop();
		
		// Hello, world. Goodbye, player. LOL.
		HasDied = true;
		
		// Time flows. Irony.
		Time.timeScale = 1.0f;
		
		// Stop.
		Speed = 0;
		
		// Slice.
		WasSliced = true;

		// Death color and sound.
		SetMaterialColor(new Color(0.2f, 0.2f, 0.2f, 1));
		csGameManager.PlaySound(sSliced, Vector3.zero);
		
		// We want at least a second pause!
		yield return new WaitForSeconds(1.5f);
		
		// Oh well, no victory for you.
		csGameManager.LevelFailed();
	}
	
	/// <summary>
	/// Activates the splatter sequence.
	/// </summary>
	public void SetSplattered()
	{
		if (!HasDied)
		{
			StartCoroutine(SplatterSequence());
		}
	}
	
	/// <summary>
	/// Critterized.
	/// </summary>
	/// <returns>Whomp.</returns>
	private IEnumerator SplatterSequence()
	{
		// Not here, buddy.
		csGameManager.GameplayActive = false;
		
		// BYE, Daddio. time to go home.
		HulkStop();
		
		// oops.
		HasDied = true;
		
		// Make sure time runs normally.
		Time.timeScale = 1.0f;
		
		// IMMOVEABLE.
		Speed = 0;
		
		// Hide him.
		materials[Array.IndexOf(players, currentPlayer)].enabled = false;
		
		// Cool smash effect.
		GameObject splat = (GameObject)Instantiate(CritterSplatPrefab);
		splat.transform.position = CachedTransform.position + new Vector3(0, 0.3f, 0);
		splat.transform.parent = CachedTransform;
		
		// LOUDLY.
		csGameManager.PlaySound(sSmashed, Vector3.zero);
		
		// THUD!
		yield return new WaitForSeconds(1.5f);
		
		// Don't play this level, too painful. Nerd.
		csGameManager.LevelFailed();
	}

	#endregion
	
	#region Infinity Keys
	
	/// <summary>
	/// Activates the player into Gaseous Mode.
	/// </summary>
	public void ActivateGaseous()
	{
		if (GaseousMode) StopCoroutine("Gaseous");
		StartCoroutine("Gaseous");
	}
	
	/// <summary>
	/// Activates the player into Gaseous Mode using the Infinity Key approach.
	/// </summary>
	public void ActivateInfiniGaseous()
	{
		// If he's already gaseous, let's make things a little more timely.
		if (GaseousMode)
		{
			StopCoroutine("Gaseous");
			StopCoroutine("GaseousTimer");
		}
		
		// Standard Gaseous Poof Sprites!
		AddPoofEffect();
		
		// Set him up to be gaseous.
		if (GaseousParticle == null)
		{
			GaseousParticle = (GameObject)Instantiate(pGaseous);
			GaseousParticle.transform.position = CachedTransform.position;
			GaseousParticle.transform.parent = CachedTransform;
		}

		// Set base color to the gaseous color.
		BaseColor = GaseousColor;
		
		// Set the bitchin' color.
		if (!StealthMode)
			SetMaterialColor(BaseColor);
		
		// He's gaseous now.
		GaseousMode = true;
	}

	/// <summary>
	/// Makes the player gaseous.
	/// </summary>
	/// <returns>Gaseous!.</returns>
	private IEnumerator Gaseous()
	{
		// Standard Gaseous Poof Sprites!
		AddPoofEffect();
		
		// Set him up to be gaseous.
		if (GaseousParticle == null)
		{
			GaseousParticle = (GameObject)Instantiate(pGaseous);
			GaseousParticle.transform.position = CachedTransform.position + new Vector3(0,4,0);
			GaseousParticle.transform.parent = CachedTransform;
		}
		
		// Stop the gaseous timer if it is currently ticking away.
		StopCoroutine("GaseousTimer");
		
		// Make him gaseous.
		GaseousParticle.GetComponent<Renderer>().enabled = true;
		GaseousMode = true;
		
		// Set the material color so that the texture may use it.
		if (!StealthMode)
		{
			BaseColor = GaseousColor;
			SetMaterialColor(BaseColor);
		}
		
		// He's gaseous for 5.5 seconds.
		yield return new WaitForSeconds(5.5f);
		
		// After 5.5 seconds, activate the timer to flash the player out.
		ActivateGaseousTimer();
		
		// Wait 2 extra seconds for the flashing out.
		yield return new WaitForSeconds(2f);
		
		// He's fine again.
		BaseColor = DefaultColor;
		
		// Set the base color here.
		if (!StealthMode)
		{
			SetMaterialColor(BaseColor);
		}
		
		GaseousMode = false;
		Destroy(GaseousParticle);
	}
	
	/// <summary>
	/// Activates the timer for the player being gaseous.
	/// </summary>
	private void ActivateGaseousTimer()
	{
		StartCoroutine("GaseousTimer");	
	}
	
	/// <summary>
	/// Counts down the time that the Player is gaseous.
	/// </summary>
	/// <returns>Tick tock.</returns>
	private IEnumerator GaseousTimer()
	{
		// Simple, right?
		GaseousParticle.GetComponent<Renderer>().enabled = true;
		if (!StealthMode) SetMaterialColor(BaseColor);
		
		// Flip on and off, slowly first, then faster.
		yield return new WaitForSeconds(0.1f);
		GaseousParticle.GetComponent<Renderer>().enabled = false;
		if (!StealthMode) SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.1f);
		GaseousParticle.GetComponent<Renderer>().enabled = true;
		if (!StealthMode) SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		GaseousParticle.GetComponent<Renderer>().enabled = false;
		if (!StealthMode) SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.1f);
		GaseousParticle.GetComponent<Renderer>().enabled = true;
		if (!StealthMode) SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		GaseousParticle.GetComponent<Renderer>().enabled = false;
		if (!StealthMode) SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.1f);
		GaseousParticle.GetComponent<Renderer>().enabled = true;
		if (!StealthMode) SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		GaseousParticle.GetComponent<Renderer>().enabled = false;
		if (!StealthMode) SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.1f);
		GaseousParticle.GetComponent<Renderer>().enabled = true;
		if (!StealthMode) SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		GaseousParticle.GetComponent<Renderer>().enabled = false;
		if (!StealthMode) SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.1f);
		GaseousParticle.GetComponent<Renderer>().enabled = true;
		if (!StealthMode) SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		GaseousParticle.GetComponent<Renderer>().enabled = false;
		if (!StealthMode) SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.05f);
		GaseousParticle.GetComponent<Renderer>().enabled = true;
		if (!StealthMode) SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.05f);
		GaseousParticle.GetComponent<Renderer>().enabled = false;
		if (!StealthMode) SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.05f);
		GaseousParticle.GetComponent<Renderer>().enabled = true;
		if (!StealthMode) SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.05f);
		GaseousParticle.GetComponent<Renderer>().enabled = false;
		if (!StealthMode) SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.05f);
		GaseousParticle.GetComponent<Renderer>().enabled = true;
		if (!StealthMode) SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.05f);
		GaseousParticle.GetComponent<Renderer>().enabled = false;
		if (!StealthMode) SetMaterialColor(DefaultColor);
	}
	
	/// <summary>
	/// Makes the player invincible with a lightning trail, and attacks dud.
	/// </summary>
	public void ActivateLightning()
	{
		if(!InfiniLightningActive && !MightyMuckActive)
		{
			if (Speeding)
				StopCoroutine("Lightning");
			StartCoroutine("Lightning");
			
			Invoke ("PlayLightingSoundDelay", 0.3f);
		}
	}
	
	private void PlayLightingSoundDelay()
	{
		csGameManager.PlaySound(csGameManager.sGirlLaugh1, Vector3.zero);
	}
	
	/// <summary>
	/// Makes the player invincible with a lightning trail, and attacks dud.
	/// </summary>
	public void ActivateInfiniLightning()
	{
		// If he's already speeding, let's make things a little more timely.
		if (Speeding) StopCoroutine("Lightning");
		InfiniLightningActive = true;
		AddPoofEffect();
		
		if (DashTrail == null)
		{
			DashTrail = CachedTransform.FindChild("Trailbone").gameObject.AddComponent<TrailRenderer>();
			DashTrail.startWidth = 4;
			DashTrail.endWidth = 0;
			DashTrail.time = 1;
			DashTrail.material = (Material)Resources.Load("Effects/DashMat");
		}
		
		// Tell him to move FAST!
		Speeding = true;
		BonusSpeed = 13f;
		AttackRange = 48;
	}
	
	/// <summary>
	/// Makes the player invincible with a lightning trail, and attacks dud.
	/// </summary>
	/// <returns>Zzzzzzzzztttt.</returns>
	private IEnumerator Lightning()
	{
		// Tell him to move FAST!
		Speeding = true;
		
		// Add a poof effect.
		AddPoofEffect();
		
		if (DashTrail == null)
		{
			DashTrail = CachedTransform.FindChild("Trailbone").gameObject.AddComponent<TrailRenderer>();
			DashTrail.startWidth = 4;
			DashTrail.endWidth = 0;
			DashTrail.time = 1;
			DashTrail.material = (Material)Resources.Load("Effects/DashMat");
		}
		
		if(!MightyMuckActive)
		{
            BonusSpeed = 13f;
			AttackRange = 48;
		}
		
		// Lightning lasts 7.5 seconds.
		yield return new WaitForSeconds(7.5f);
		
		// After some period, knock back in dem speeds.
		DashTrail.startWidth--;
		Destroy(DashTrail);
        Speeding = false;
		if(!MightyMuckActive)
		{
			BonusSpeed = 0f;
            if(xmGameData.selectPlayerId == 4)
            {
                BonusSpeed = xmGameData.shiTouAddSpeed;

            }
			AttackRange = 24;
		}
	}
	
	/// <summary>
	/// Gives the player a hidden costume item.
	/// </summary>
	public void ActivateWelkUniform()
	{
		if(!InfiniWelkUniformActive && !MightyMuckActive)
		{
			if (DisguiseMode)
			{
				StopCoroutine("WelkUniform");
			}
			StartCoroutine("WelkUniform");
		}
	}

	/// <summary>
	/// Turns on a costume item for the player without taking it away.
	/// </summary>
	public void ActivateInfiniWelkUniform()
	{
		//This lets the player know that there's going to be a change.
		if (DisguiseMode)
		{
			StopCoroutine("WelkUniform");
		}
		InfiniWelkUniformActive = true;
		AddPoofEffect();

		DisguiseMode = true;
		HatOn();
		
		// Turnoff alarms.
		csGameManager.Alarmed = false;
	}

	/// <summary>
	/// Gives the player a dress. Take that, you warden you!
	/// </summary>
	/// <returns>Who's laughing now?</returns>
	private IEnumerator WelkUniform()
	{
		// Add a poof effect.
		AddPoofEffect();
		
		DisguiseMode = true;
		
		ActivateDisguiseTimer();
		
		// Turnoff alarms.
		csGameManager.Alarmed = false;

		// The disguise lasts 7.5 seconds.
		yield return new WaitForSeconds(7.5f);
		
		// He's fine again.
		DisguiseMode = false;
		HatOff();
        xmGameUI.instance.hatSlider.HatOff();

	}

	/// <summary>
	/// Displays the helmet.
	/// </summary>
	private void HatOn()
	{
		if (!HulkMode && !MightyMuckActive)
		{
			if (Helmet != null)
			{
				DisableRenderers(HelmetRenderers);
			}
		}
	}
	
	/// <summary>
	/// Hides the helmet.
	/// </summary>
	private void HatOff()
	{
	}
	
	/// <summary>
	/// Activates the disguise timer.
	/// </summary>
	private void ActivateDisguiseTimer()
	{
		// Just in case the ticker has already started up
		// and he's just sneaking in some stealth time.
		if (DisguiseMode)
			StopCoroutine("DisguiseTimer");
		
		// Now hide him in color to give the player
		// a concept of what's going on.
		StartCoroutine("DisguiseTimer");
	}
	
	/// <summary>
	/// Flashes the player to let the player know his costume has ended.
	/// </summary>
	/// <returns>Beep?.</returns>
	private IEnumerator DisguiseTimer()
	{
		HatOn();
		
		if ((GhostTime) > 1.5f)
			yield return new WaitForSeconds(5.5f);

		yield return new WaitForSeconds(0.1f);
		HatOff();
		
		yield return new WaitForSeconds(0.1f);
		HatOn();
		
		yield return new WaitForSeconds(0.1f);
		HatOff();
		
		yield return new WaitForSeconds(0.1f);
		HatOn();
		
		yield return new WaitForSeconds(0.1f);
		HatOff();
		
		yield return new WaitForSeconds(0.1f);
		HatOn();
		
		yield return new WaitForSeconds(0.1f);
		HatOff();
		
		yield return new WaitForSeconds(0.1f);
		HatOn();
		
		yield return new WaitForSeconds(0.1f);
		HatOff();
		
		yield return new WaitForSeconds(0.1f);
		HatOn();
		
		yield return new WaitForSeconds(0.1f);
		HatOff();
		
		yield return new WaitForSeconds(0.05f);
		HatOn();
		
		yield return new WaitForSeconds(0.05f);
		HatOff();
		
		yield return new WaitForSeconds(0.05f);
		HatOn();
		
		yield return new WaitForSeconds(0.05f);
		HatOff();
		
		yield return new WaitForSeconds(0.05f);
		HatOn();
		
		yield return new WaitForSeconds(0.05f);
		HatOff();
		
		yield return new WaitForSeconds(0.05f);
		HatOn();
		
		yield return new WaitForSeconds(0.05f);
		HatOff();

        GameObjectExtension._SetActiveRecursively(MazeController.m_Instance.pick_1, false);
	}
	
	/// <summary>
	/// Turns the player invisible.
	/// </summary>
	public void ActivateGhost()
	{
		if (InfiniGhostActive == false)
		{
			if (StealthMode)
			{
				StopCoroutine("Ghost");
				StopCoroutine("GhostTimer");
			}

			Invoke("PlayGhostSoundDelay", 0.3f);

			StartCoroutine("Ghost");

			GameObjectExtension._SetActiveRecursively(MazeController.m_Instance.pick_1, true);
		}
	}
	
	private void PlayGhostSoundDelay()
	{
		csGameManager.PlaySound(csGameManager.sGirlLaugh2, Vector3.zero);
	}
	
	/// <summary>
	/// Turns the player invisible using the Infinity Key approach.
	/// </summary>
	public void ActivateInfiniGhost()
	{
		// If the player is in it's stealth mode, restart it.
		if (StealthMode)
		{
			StopCoroutine("Ghost");
			StopCoroutine("GhostTimer");
		}
		
		// We're hiding the player!
		InfiniGhostActive = true;
		
		// Add observation wheels for feedback to the user.
		AddPoofEffect();
		SetMaterialColor(GhostColor);
		
		// Observation wheels, hardcore <3's. Can't have normal footsteps anymore.
		if (Screen.width >= 960)
			if (StealthPrints == null)
			{
				StealthPrints = (GameObject)Instantiate(Resources.Load("Effects/StealthFootprints"));
				StealthPrints.GetComponent<StealthFootprints>().Owner = this.gameObject;
			}
		
		// Player is hiding now.
		StealthMode = true;
		csGameManager.Alarmed = false;
	}
	
	/// <summary>
	/// Hides the player and applies an effect to the material.
	/// </summary>
	/// <returns>The waiting of the time.</returns>
	private IEnumerator Ghost()
	{
		// Add observation wheels for feedback to the user.
		AddPoofEffect();
		
		// Fix his colormap texture.
		ActivateGhostTimer();

		// Observation wheels, hardcore <3's. Can't have normal footsteps anymore.
		if (StealthPrints == null)
		{
			StealthPrints = (GameObject)Instantiate(Resources.Load("Effects/StealthFootprints"));
			StealthPrints.GetComponent<StealthFootprints>().Owner = this.gameObject;
		}
		
		// Player is hiding now.
		StealthMode = true;
		csGameManager.Alarmed = false;
		
		// No more observation footsteps!!!!
		yield return new WaitForSeconds(5f);
		if (StealthPrints != null)
		{
			Destroy(StealthPrints);
		}
		
		// Player is no longer hiding.
		yield return new WaitForSeconds(1.5f);
		StealthMode = false;
	}
	
	/// <summary>
	/// Activates the timer for the player being stealthed.
	/// </summary>
	private void ActivateGhostTimer()
	{
		if (StealthMode) StopCoroutine("GhostTimer");
		StartCoroutine("GhostTimer");
	}

	private void BecomeGhost()
	{
		skin.shader = Shader.Find("Projector/Light");
		head.shader = Shader.Find("Projector/Light");
	}

	private void GhostRevert()
	{
		skin.shader = Shader.Find("Toon/Lighted");
		head.shader = Shader.Find("Toon/Lighted");
	}
	
	/// <summary>
	/// Counts down the time that the Player is stealthed.
	/// </summary>
	/// <returns>tick tock.</returns>
	private IEnumerator GhostTimer()
	{
		BecomeGhost();
		yield return new WaitForSeconds(5);
		
		// Flip on and off, slowly first, then faster.
		yield return new WaitForSeconds(0.1f);
		GhostRevert();

		yield return new WaitForSeconds(0.1f);
		BecomeGhost();

		yield return new WaitForSeconds(0.1f);
		GhostRevert();

		yield return new WaitForSeconds(0.1f);
		BecomeGhost();

		yield return new WaitForSeconds(0.1f);
		GhostRevert();

		yield return new WaitForSeconds(0.1f);
		BecomeGhost();

		yield return new WaitForSeconds(0.1f);
		GhostRevert();

		yield return new WaitForSeconds(0.1f);
		BecomeGhost();

		yield return new WaitForSeconds(0.1f);
		GhostRevert();

		yield return new WaitForSeconds(0.1f);
		BecomeGhost();

		yield return new WaitForSeconds(0.1f);
		GhostRevert();

		yield return new WaitForSeconds(0.05f);
		BecomeGhost();

		yield return new WaitForSeconds(0.05f);
		GhostRevert();

		yield return new WaitForSeconds(0.05f);
		BecomeGhost();

		yield return new WaitForSeconds(0.05f);
		GhostRevert();

		yield return new WaitForSeconds(0.05f);
		BecomeGhost();

		yield return new WaitForSeconds(0.05f);
		GhostRevert();

		yield return new WaitForSeconds(0.05f);
		BecomeGhost();

		yield return new WaitForSeconds(0.05f);
		GhostRevert();
	}

	#endregion
	
	#region MisterBig
	
	/// <summary>
	/// Makes the player super powerful! Mwahahaheheheheheh!
	/// </summary>
	public void ActivateCrystalPower()
	{
		if (!HasDied && !InfiniHulkActive && !MightyMuckActive)
		{  
			// If he's already hulkin', let's make things a little more timely.
			if (HulkMode)
			{
				StopCoroutine("HulkTimer");
				StopCoroutine("HulkRevertRoutine");
			}
			
			if (!isUnstoppable)
			{
				//Don't add the poof effect if isUnstoppable is true.
				AddPoofEffect();
			}
			GameObjectExtension._SetActiveRecursively(MazeController.m_Instance.pick_2, true);
			GhostTime = 7.0f;
			HulkMode = true;
			StartCoroutine("HulkTimer");
		}
	}
	
	/// <summary>
	/// Makes the player super powerful! But for only about two seconds! Mwahahaheheheheh!
	/// </summary>
	public void ActivateMinorCrystalPower()
	{
		if (!HasDied && !InfiniHulkActive)
		{  
			// If he's already hulkin', let's make things a little more timely.
			if (HulkMode)
			{
				StopCoroutine("HulkTimer");
				StopCoroutine("HulkRevertRoutine");
			}
			
			hulkTime = 2;
			HulkMode = true;
			StartCoroutine("HulkTimer");
		}
	}

	/// <summary>
	/// Makes the player super powerful using the Infinity Key approach.
	/// </summary>
	public void ActivateInfiniHulk()
	{
		// If he's already hulkin', let's make things a little more timely.
		if (HulkMode)
		{
			StopCoroutine("HulkTimer");
			StopCoroutine("HulkRevertRoutine");
		}
		
		// We're in hulk mode now.
		InfiniHulkActive = true;
		
		// Add a poof effect.
		AddPoofEffect();
		
		// Hulk Mode is on brah...
		HulkMode = true;
		HulkOn();
		Invoke ("PlayHulkSound", 0.3f);
		StartCoroutine("HulkTimer");
	}

	private void PlayHulkSound()
	{
		csGameManager.PlaySound(csGameManager.sGirlLaugh3, Vector3.zero);
	}

	public void ActivateMightyMuck()
	{
		// Turn the hulk off if it is on.
		if (HulkMode)
		{
			StopCoroutine("HulkTimer");
			StopCoroutine("HulkRevertRoutine");
			HulkOff();
		}

		Invoke("PlaySuperSound", 0.3f);
		SelectPlayer(1);
		pifengMat.enabled = true;

		MightyMuckActive = true;
		InfiniHulkActive = true;
		InfiniLightningActive = true;

		pifengMat.enabled = true;
		AddPoofEffect();

		if (DashTrail == null)
		{
			DashTrail = CachedTransform.FindChild("Trailbone").gameObject.AddComponent<TrailRenderer>();
			DashTrail.startWidth = 4;
			DashTrail.endWidth = 0;
			DashTrail.time = 1;
			DashTrail.material = (Material)Resources.Load("Effects/DashMat");
		}

		BonusSpeed = 17f;
		AttackRange = 55;
	}

	private void PlaySuperSound()
	{
		csGameManager.PlaySound(csGameManager.sSuper, Vector3.zero, 1f);
	}

	/// <summary>
	/// Mad popular!
	/// </summary>
	private void HulkOn()
	{
		if (!HasDied && !MightyMuckActive)
		{
			currentPlayer.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
		}
	}
	
	/// <summary>
	/// Hide under a rock, freak!
	/// </summary>
	private void HulkOff()
	{
		currentPlayer.transform.localScale = new Vector3(1, 1, 1);
		if (!MightyMuckActive)
		{
			EnableRenderers(CachedCritterRenderers);
			EnableRenderers(HelmetRenderers);
			
			if(DisguiseMode)
			{
				HatOn();
			}
			else
			{
				HatOff();
			}
		}
	}
	
	/// <summary>
	/// Counts down the time that the player is a hulk.
	/// </summary>
	/// <returns>The man.</returns>
	private IEnumerator HulkTimer()
	{
		// It's time to hulk out.
		HulkOn();
		HulkScale(1.8f);
		
		// Smash their face in.
		int duration = hulkTime;
		RevertHulkTimer();
		yield return new WaitForSeconds(duration);
		
		// Kill the hulk.
		HulkRevert();
	}
	
	/// <summary>
	/// Stops the Hulk from beating people up.
	/// </summary>
	public void HulkRevert()
	{
		StopCoroutine("HulkTimer");
		StopCoroutine("HulkRevertRoutine");
		StartCoroutine("HulkRevertRoutine");
	}
	
	/// <summary>
	/// Stops the hulk. Put's critter back in their place.
	/// </summary>
	public void HulkStop()
	{
		if (!HulkMode) return;
		
		StopCoroutine("HulkTimer");
		StopCoroutine("HulkRevertRoutine");
		
		HulkOff();
		HulkMode = false;
	}
	
	/// <summary>
	/// Turns the player into a critter.
	/// </summary>
	/// <returns>Zero from three quarters.</returns>
	private IEnumerator HulkRevertRoutine()
	{
		yield return new WaitForSeconds(0.1f);

		// Shrink him down.
		HulkScale(1.9f);
		yield return new WaitForSeconds(0.1f);
		
		HulkScale(1.8f);
		yield return new WaitForSeconds(0.1f);
		
		HulkScale(1.7f);
		yield return new WaitForSeconds(0.1f);
		
		HulkScale(1.6f);
		yield return new WaitForSeconds(0.1f);
		
		HulkScale(1.5f);
		yield return new WaitForSeconds(0.1f);
		
		HulkScale(1.4f);
		yield return new WaitForSeconds(0.1f);
		
		HulkScale(1.3f);
		yield return new WaitForSeconds(0.1f);
		
		HulkScale(1f);
		yield return new WaitForSeconds(0.1f);

		// Now flash him.
		HulkOff();
		yield return new WaitForSeconds(0.1f);
		HulkOn();
		yield return new WaitForSeconds(0.1f);
		HulkOff();
		yield return new WaitForSeconds(0.05f);
		HulkOn();
		yield return new WaitForSeconds(0.05f);
		HulkOff();
		yield return new WaitForSeconds(0.05f);
		HulkOn();
		yield return new WaitForSeconds(0.05f);
		HulkOff();
		yield return new WaitForSeconds(0.05f);
		HulkOn();
		yield return new WaitForSeconds(0.05f);
		HulkOff();
		yield return new WaitForSeconds(0.05f);
		HulkOn();
		yield return new WaitForSeconds(0.05f);
		HulkOff();

        GameObjectExtension._SetActiveRecursively(MazeController.m_Instance.pick_2, false);

        // Now that Smashy Boy doesn't exist anymore (for now).
        HulkMode = false;
		
		// Helmet Time.
		if(DisguiseMode)
		{
			HatOn();
		}
		else
		{
			HatOff();
		}
	}	
	
	
	/// <summary>
	/// Centrally scales the player
	/// </summary>
	private void HulkScale(float scale)
	{
		currentPlayer.transform.localScale = new Vector3(scale, scale, scale);
	}
	
	/// <summary>
	/// Sets the material color.
	/// </summary>
	public void SetMaterialColor(Color theColor)
	{
		int selected = Array.IndexOf(players, currentPlayer);
		if(theColor.a != 1.0f)
		{
			// Alpha transparent shader.
			materials[selected].material.shader = UnlitAlphaShader;
			materials[selected].material.SetColor("_MyColor", theColor);
		}
		else
		{
			// Normal shader.
			materials[selected].material.shader = UnlitShader;
			materials[selected].material.SetColor("_Color", theColor);
		}
	}

	/// <summary>
	/// When the player hits an enemy using the hulk smash, this creates a target for the hit effect, and plays that effect.
	/// </summary>
	/// <param name="target">The enemy that was hit.</param>
	public void HulkAttack(Transform target)
	{
		GameObject impact = (GameObject)Instantiate(pHulkHit, target.position + Vector3.up * target.GetComponent<Collider>().bounds.size.y, Quaternion.identity);
		impact.transform.parent = target.transform;
	}
	
	/// <summary>
	/// The acutal hulk attack. Has the player stand still, and play a special attack animation.
	/// </summary>
	/// <returns>REALLY flashy.</returns>
	private IEnumerator DoHulkAttack()
	{
		// Stunned so it doesn't conflict with player's abilities.
		Stunned = true;
		SetDestination(CachedTransform.position);
		SetAnimation(AnimationStates.ATTACK);
		yield return new WaitForSeconds(0.3f);
		SetAnimation(AnimationStates.IDLE);
		Stunned = false;
	}

	public void StopAtEndPoint()
	{
		SetAnimation(AnimationStates.IDLE);
	}

	/// <summary>
	/// Sets the animation for the player.
	/// </summary>
	/// <param name="anim">Animation.</param>
	public void SetAnimation(AnimationStates anim)
	{      
		// If the player is not doing things like a triforce animation...
		if (!IsFrozen)
		{
			if(MightyMuckActive)
			{
				switch(anim)
				{
				case AnimationStates.IDLE:
                    currentPlayer.GetComponent<Animation>().CrossFade("superidle",0.15f);
                    break;
				case AnimationStates.RUN:
                    currentPlayer.GetComponent<Animation>()["superfly"].speed = (Speed + BonusSpeed) / RunSpeed;
					m_PlayerAnimator[currentPlayer].Play("superfly");
					break;
				}
			}
			
			if (HulkMode)
			{
				switch (anim)
				{
				case AnimationStates.IDLE:
					m_PlayerAnimator[currentPlayer].SetInteger("RunState", 0);
					break;
				case AnimationStates.RUN:
					m_PlayerAnimator[currentPlayer].SetInteger("RunState", 1);
					break;
				}
			}
			
			if (!IsGrabbing)
			{
				switch(anim)
				{
				case AnimationStates.DEATH:
					// Show the end page.
					xmMenuInGame.instance.OpenPage (MENUTYPE.Fail, null);

					if (WasMelted) {
						currentPlayer.GetComponent<Animation>().Play("sink"); // I had to hard-code the animation name to avoid conflicts in Hulk/normal modes
					} else if (WasBurned) {
						currentPlayer.GetComponent<Animation>().Play("burned");
					} else if (WasSliced) {
						currentPlayer.GetComponent<Animation>().Play("zapped");
					} else {
						m_PlayerAnimator[currentPlayer].SetBool ("IsDead", true);
					}
					
					break;
				case AnimationStates.IDLE:
					if(!DisguiseMode && !GaseousMode && Assailants.Count > 0) {
						m_PlayerAnimator[currentPlayer].SetInteger("RunState", 0);
					} else {
						m_PlayerAnimator[currentPlayer].SetInteger("RunState", 0);
					}
					break;
				case AnimationStates.RUN:
					float speed = (Speed + BonusSpeed) * SpeedMod / RunSpeed;
					if(!DisguiseMode && !GaseousMode && Assailants.Count > 0) {
						if (csGameManager.challangeData != null)
						{
							if (csGameManager.challangeData.gameType == 1)
							{
								xmGameData.gameType1Done = false;
                                xmCurrentChallange.instance.UpdateChallange();
							}
							else if (csGameManager.challangeData.gameType == 2)
							{
								xmGameData.gameType1Done = true;
                                xmCurrentChallange.instance.UpdateChallange();
							}
						}
						if (HulkMode)
						{
							currentPlayer.GetComponent<Animation>().Play ("run");
						}
						else
						{
							m_PlayerAnimator[currentPlayer].SetInteger("RunState", 2);
						}
					} else {
						m_PlayerAnimator[currentPlayer].SetInteger("RunState", 1);
					}
					break;
				}
			}
		}
	}

	public void SetWantsToGrab()
	{
		if (!IsGrabbing)
			WantsToGrab = true;
	}
	
	/// <summary>
	/// Wait 0.6 seconds before you are done grabbing.
	/// </summary>
	/// <returns>The timer.</returns>
	private IEnumerator GrabTimer()
	{
		IsGrabbing = true;
		yield return new WaitForSeconds(0.6f);
		IsGrabbing = false;
	}
	
	/// <summary>
	/// Places a triforce in the player's hands and plays the triforce animation.
	/// </summary>
	/// <param name="t">The triforce prefab in the player's hand.</param>
	public void DoTriforceAnim(Transform t)
	{
		// Fix their ass. Stop their hulk.
		IsFrozen = true;
		HulkStop();
		
		if (MightyMuckActive)
		{
			DisableRenderers(CachedMightyMuckRenderers);
			DisableRenderers(CachedHulkRenderers);
			EnableRenderers(CachedCritterRenderers);
			EnableRenderers(HelmetRenderers);
			WelkHat.enabled = false;
		}
		
		// Stop moving.
		Speed = 0;
		
		// A Triforce appeared!
		crystalMats[Array.IndexOf(players, currentPlayer)].enabled = true;

		// Crrrrrrritterrrr!.
		currentPlayer.GetComponent<Animation>().Play("friforce");
		
		// Now, puzzle the two together.
		t.parent = TriforceBone;
		t.localPosition = new Vector3(-0.88f, -0.97f, -0.16f);
		t.localEulerAngles = new Vector3(50.2f, 6.76f, 56.4f);

		// The critter loves the camera.
		FacePoint(Camera.main.transform.position);
		
		// Zoom.
		if (csGameManager.CameraController != null)
		{
			csGameManager.CameraController.AnimateTriforceZoom();
		}
		
		// Clear the path.
		if (csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing)
		{
			csGameManager.ActiveLineDrawer.Path.Clear();
			csGameManager.ActiveLineDrawer.CamTarget.GetComponent<Renderer>().enabled = false;
			csGameManager.ActiveLineDrawer.UpdateCritterPath();
		}
	}

	public void DoBonusTriforceAnim(Transform t)
	{
		// Fix their ass. Stop their hulk.
		IsFrozen = true;
		HulkStop();
		
		// Stop moving.
		Speed = 0;

		// A Triforce appeared!
		crystalMats[Array.IndexOf(players, currentPlayer)].enabled = true;
		
		// Crrrrrrritterrrr!.
		currentPlayer.GetComponent<Animation>().Play("friforce");
		
		// Now, puzzle the two together.
		t.parent = TriforceBone;
		t.localPosition = new Vector3(-0.88f, -0.97f, -0.16f);
		t.localEulerAngles = new Vector3(50.2f, 6.76f, 56.4f);
		
		// The critter loves the camera.
		FacePoint(Camera.main.transform.position);
		
		// Clear the path.
		if (csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing)
		{
			csGameManager.ActiveLineDrawer.Path.Clear();
			csGameManager.ActiveLineDrawer.CamTarget.GetComponent<Renderer>().enabled = false;
			csGameManager.ActiveLineDrawer.UpdateCritterPath();
		}
	}
	
	
	/// <summary>
	/// Does the triforce zoom, always zooming to the critter.
	/// </summary>
	/// <param name="t">The triforce transform in the player's hands.</param>
	public void DoTriforceAnimTemp(Transform t)
	{
		StartCoroutine("ActivateDoTriforceAnimTemp", t);
	}
	
	/// <summary>
	/// Exact same triforce stuff, only Zooms to the critter.
	/// </summary>
	private IEnumerator ActivateDoTriforceAnimTemp(Transform t)
	{
		// Store old speed.
		float spd = Speed;
		
		// Fix their ass. Stop their hulk.
		IsFrozen = true;
		
		// Stop.
		Speed = 0;
		
		// Hulk off.
		HulkStop();
		
		if (MightyMuckActive)
		{
			DisableRenderers(CachedMightyMuckRenderers);
			DisableRenderers(CachedHulkRenderers);
			EnableRenderers(CachedCritterRenderers);
			EnableRenderers(HelmetRenderers);
			WelkHat.enabled = false;
		}
		
		// Start winning.
		CachedCritterModel.GetComponent<Animation>().Play("triforce");
		
		// Puzzle these two together.
		t.parent = TriforceBone;
		t.localPosition = new Vector3(-0.88f, -0.97f, -0.16f);
		t.localEulerAngles = new Vector3(50.2f, 6.76f, 56.4f);
		
		// <3 camera.
		FacePoint(Camera.main.transform.position);
		
		// Zoom in our bro.
		if (csGameManager.CameraController != null)
		{
			csGameManager.CameraController.AnimateZoomToCritter(3);
		}
		
		// Clear paths.
		if (csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing)
		{
			csGameManager.ActiveLineDrawer.Path.Clear();
			csGameManager.ActiveLineDrawer.CamTarget.GetComponent<Renderer>().enabled = false;
			csGameManager.ActiveLineDrawer.UpdateCritterPath();
		}
		
		// Now wait....
		yield return new WaitForSeconds(3.0f);

		Destroy(t.gameObject);
		// Resume motion.
		IsFrozen = false;
		Speed = spd;
		
		// We should put the player back in his last mode...
		if (MightyMuckActive)
		{
			DisableRenderers(CachedCritterRenderers);
			DisableRenderers(HelmetRenderers);
			DisableRenderers(CachedHulkRenderers);
			
			EnableRenderers(CachedMightyMuckRenderers);
		}
		else if (InfiniHulkActive)
			ActivateInfiniHulk();
	}
	
	#endregion
	
	#region ParticleEffects
	
	/// <summary>
	/// Adds a poof effect.
	/// </summary>
	private void AddPoofEffect()
	{
		GameObject poof = (GameObject)Instantiate(csGameManager.PoofPrefab);
		Vector3 dir = (Camera.main.transform.position - CachedTransform.position).normalized;
		poof.transform.position = CachedTransform.position + dir * 2f;
		poof.transform.parent = CachedTransform;
	}
	
	/// <summary>
	/// Adds the transform effect, but we're not using this.
	/// </summary>
	private void AddTransformEffect()
	{
		GameObject up = (GameObject)Instantiate(Resources.Load("Effects/Transform"));
		up.transform.position = CachedTransform.position;
		up.transform.parent = CachedTransform;
	}
	
	#endregion
	
	#region Special
	
	/// <summary>
	/// Requests footsteps within a certain interval.
	/// </summary>
	/// <returns>Clunk. Clunk. Clunk.</returns>
	private IEnumerator FootstepsRoutine()
	{
		while (!HasDied && (csGameManager.CurrentChapter != 5 && !MightyMuckActive))
		{
			if ((Speed + BonusSpeed) * SpeedMod > 0.7f)
			{
				float MovementFactor = RunSpeed / (Speed + BonusSpeed);
				
				if (!IsIdle && !StealthMode && csGameManager.GameplayActive &&
					csGameManager.ActiveHat != "Ninja")
				{
					if (HulkMode)
					{					
						isHulkStep1 = !isHulkStep1;
						
						if (isHulkStep1)
						{
							csGameManager.PlaySound(sHulkStep1, Vector3.zero);
						}
						else
						{
							csGameManager.PlaySound(sHulkStep2, Vector3.zero);
						}
						
						yield return new WaitForSeconds(0.2f * MovementFactor);
					}
					else
					{
						csGameManager.PlaySound(GetRandomFootStep(), Vector3.zero, 0.45f);
					}
				}
				
				yield return new WaitForSeconds(0.3f * MovementFactor);
			}
			else
			{
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Gets the random foot step.
	/// </summary>
	/// <returns>The random foot step.</returns>
	private AudioClip GetRandomFootStep()
	{
		UnityEngine.Random.seed++;
		switch (UnityEngine.Random.Range(1, 6))
		{
			case 1: return sFootstep1;
			case 2: return sFootstep2;
			case 3: return sFootstep3;
			case 4: return sFootstep4;
			default: return sFootstep5;
		}
	}
	#endregion
	
	#region Movement
	
	public override void OnEnterFrame()
	{
		base.OnEnterFrame();

		if (csGameManager.CurrentChapter == 6)
		{
			int ignoreLayer = 1 << REGame.CollisionLayer;
			ignoreLayer |= 1 << REGame.StaticObjectsLayer;
			
			RaycastHit hit;
			if (Physics.Raycast(CachedTransform.position, -CachedTransform.up, out hit, 10, ignoreLayer))
			{
				Quaternion q = Quaternion.FromToRotation(Vector3.up, hit.normal);
	            CachedTransform.rotation = q * Quaternion.AngleAxis(CachedTransform.rotation.eulerAngles.y, Vector3.up);
			}
		}
		
		if (!hasMoved)
		{
			csGameManager.TimeLevelStarted = Time.time;
			csGameManager.TimeLevelPaused = 0;
		}

	}
	
	public override void AdvanceTowardPoint(Vector3 thePosition)
	{   
		// Create a normal to the point.
		Vector3 Normal = thePosition - CachedTransform.position;
		Normal.y = 0;
		Normal.Normalize();
		
		// For controller support and such...
		if (RotatesTowardDestination)
			TurnTowardPoint(thePosition);
		
		// Okay... Controller based, then.
		if (CC && (csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing || csGameManager.CurrentChapter == 6))
		{
			CC.Move(Normal * (Speed + BonusSpeed) * SpeedMod * Time.deltaTime);
		}
		else if (CC)
		{
			// Or not.
			Vector3 PrevLoc = CachedTransform.position;
			float radial = (Speed + BonusSpeed) * SpeedMod * Time.deltaTime;
			CC.Move(Normal * radial);
			csGameManager.TotalDistanceTraveled += radial;
			DistanceTraveled += radial;
			float ActualMovement = Mathf.Abs((CachedTransform.position - PrevLoc).sqrMagnitude); // sqrt not needed, saves CPU.
			float ConstrainFactor = ActualMovement / (radial * radial);
			
			// Make some wall movement simulation.........
			if (ConstrainFactor < 0.9f)
			{
				Vector3 ConstraindNormal = (CachedTransform.position - PrevLoc).normalized;
				CC.Move(ConstraindNormal * 0.7f * radial * (1.0f - ConstrainFactor));
			}
		}
	}
	
	#endregion
	
	#region Hats

	/// <summary>
	/// Activates the hat.
	/// </summary>
	/// <param name="type">Type.</param>
	public void ActivateHat(string type)
	{
		if (type != csGameManager.ActiveHat || FirstHatLoad)
		{
			if (!FirstHatLoad)
			{
				DeactivateHat(csGameManager.ActiveHat);
			}
			FirstHatLoad = false;
			csGameManager.ActiveHat = type;
			Debug.Log("Activating Hat: " + type);
			switch(type)
			{
			case "Clown":
				SwitchHats("Hats/tally_hat_clown_prefab");
				csGameManager.SetTheme(csGameManager.sClownTheme);
				break;
			case "Cowboy":
				SwitchHats("Hats/tally_hat_cowboy_prefab");
				csGameManager.SetTheme(csGameManager.sCowboyTheme);
				break;
			case "Fire":
				SwitchHats("Hats/tally_hat_fire_prefab");
				break;
			case "Fruit":
				SwitchHats("Hats/tally_hat_fruit_prefab");
				csGameManager.SetTheme(csGameManager.sFruitTheme);
				break;
			case "Hazmat":
				SwitchHats("Hats/tally_hat_hazmat_prefab");
				if (PrimaryCritterRenderer != null)
				{
					PrimaryCritterRenderer.material = Resources.Load("Hats/Materials/tally_hat_hazmat_crittermat") as Material;
				}
				break;
			case "Headphones":
				SwitchHats("Hats/tally_hat_headphones_prefab");
				csGameManager.SetTheme(csGameManager.sHeadphonesTheme);
				break;
			case "Kilowatt":
				SwitchHats("Hats/tally_hat_kilowatt_prefab");
				break;
			case "Nerd":
				SwitchHats("Hats/tally_hat_nerd_prefab");
				break;
			case "Ninja":
				SwitchHats("Hats/tally_hat_ninja_prefab");
				if (PrimaryCritterRenderer != null)
				{
					PrimaryCritterRenderer.material = Resources.Load("Hats/Materials/tally_hat_ninja_mat") as Material;
				}
				csGameManager.EnemyViewMod = 0.8f;
				break;
			case "Tophat":
				SwitchHats("Hats/tally_hat_tophat_prefab");
				csGameManager.SetTheme(csGameManager.sTophatTheme);
				break;
			case "Viking":
				SwitchHats("Hats/tally_hat_viking_prefab");
				csGameManager.SetTheme(csGameManager.sVikingTheme);
				break;
			case "Winged":
				SwitchHats("Hats/tally_hat_winged_prefab");
				Speed += 4;
				break;
			case "Ninjette":
				SwitchHats("Hats/tally_hat_ninjette_prefab");
				csGameManager.SetTheme(csGameManager.sNinjetteTheme);
				break;
			case "Brutus":
				SwitchHats("Hats/tally_hat_brutus_prefab");
				csGameManager.SetTheme(csGameManager.sBrutusTheme);
				break;
			case "Santa":
				SwitchHats("Hats/tally_hat_santa_prefab");
				csGameManager.SetTheme(csGameManager.sHolidayTheme);
				break;
			case "Pirate":
				SwitchHats("Hats/tally_hat_pirate_prefab");
				csGameManager.SetTheme(csGameManager.sPirateTheme);
				break;
			case "Goggles":
				SwitchHats("Hats/tally_hat_nvg_prefab");
				HUD.CrystalGogglesActive = true;
				break;
			}
		}
	}
	
	/// <summary>
	/// Relative to ActivateHat. This Deactivates the current hat.
	/// </summary>
	/// <param name="type">Type.</param>
	private void DeactivateHat(string type)
	{	
		Debug.Log("Deactivating Hat: " + type);
		switch(type)
		{
		case "Boom":
			break;			
		case "Clown":
			csGameManager.SetThemeToBase();
			break;
		case "Cowboy":
			csGameManager.SetThemeToBase();
			break;
		case "Crazy":
			break;
		case "Fire":
			
			break;
		case "Fruit":
			csGameManager.SetThemeToBase();
			break;
		case "Hazmat":
			if (PrimaryCritterRenderer != null)
			{
				PrimaryCritterRenderer.material = BaseCritterMaterial;
			}
			break;
		case "Headphones":
			csGameManager.SetThemeToBase();
			break;
		case "Kilowatt":
			break;
		case "Nerd":
			break;
		case "Ninja":
			if (PrimaryCritterRenderer != null)
			{
				PrimaryCritterRenderer.material = BaseCritterMaterial;
			}	
			
			csGameManager.EnemyViewMod = 0.8f;
			break;
		case "Tophat":
			csGameManager.SetThemeToBase();
			break;
		case "Viking":
			csGameManager.SetThemeToBase();
			break;
		case "Winged":
			Speed -= 4;
			break;
		case "Ninjette":
			csGameManager.SetThemeToBase();
			break;
			
		case "Brutus":
			csGameManager.SetThemeToBase();
			break;
		case "Santa":
			csGameManager.SetThemeToBase();
			break;
		case "Pirate":
			csGameManager.SetThemeToBase();
			break;

		case "Goggles":
			HUD.CrystalGogglesActive = false;
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// Swaps the hats.
	/// </summary>
	/// <param name="path">Path.</param>
	private void SwitchHats(string path)
	{
		if (Helmet != null)
		{
			GameObject newHat = (GameObject)Instantiate(Resources.Load(path));
			if(newHat!=null)
			{
				newHat.transform.position = Helmet.transform.position;
				newHat.transform.rotation = Helmet.transform.rotation;
				newHat.transform.parent = Helmet.transform.parent;
				newHat.name = Helmet.name;


				GameObject.Destroy(Helmet.gameObject);
				Helmet = newHat;
				HelmetRenderers = Helmet.GetComponentsInChildren<Renderer>(true);

				if (StealthMode) SetMaterialColor(GhostColor);

				if (HulkMode || MightyMuckActive || DisguiseMode)
				{
					DisableRenderers(HelmetRenderers);
				}
			}
		}
	}
	
	#endregion
}
