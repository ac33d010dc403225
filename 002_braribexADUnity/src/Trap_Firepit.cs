/*
 * Fire pit trap toggled by activation and by the base class's activation timer. Turning on starts
 * the fire emitter and a sound at once but sets IsActive only half a second later, while turning
 * off stops both at once. Contact burns the player unless they have died, have Mighty Muck active
 * or wear the Fire hat; with the Fire hat on, the fire goes out with a smoke effect instead.
 * Enemies are burned, caged critters only when the player is unprotected, and NPC_TCB3 characters
 * are left alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trap_Firepit : CETrap
{
    public ParticleEmitter fire;

    private IEnumerator TurnOn()
    {
        // Emission starts before IsActive is set, so an activation during the 0.5 second gap sees
        // IsActive false and starts another TurnOn.
        this.fire.emit = true;

        if (sActivate != null && csGameManager.GameplayActive)
        {
            csGameManager.PlaySound(sActivate, this.CachedTransform.position, 5.3f);
        }

        yield return new WaitForSeconds(0.5f);
        this.IsActive = true;
    }

    private void TurnOff()
    {
        this.fire.emit = false;
        this.IsActive = false;
    }

    public override void OnTriggerCharacter(Collider obj)
    {
        base.OnTriggerCharacter(obj);

        // Returns early when the collider or its object is gone.
        if (obj == null) { return; }
        if (obj.gameObject == null) { return; }

        CEPlayer ply = obj.gameObject.GetComponent<CEPlayer>();

        if (this.AffectsPlayer && ply != null)
        {
            // Hulk mode is ended before the player is burned.
            if (!ply.HasDied && !ply.MightyMuckActive && csGameManager.ActiveHat != "Fire")
            {
                if (ply.HulkMode == true)
                {
                    ply.HulkStop();
                }

                csGameManager.TrackEvent("Total Times Defeated", true);
                csGameManager.TrackEvent("Total Times Defeated by Fire Pits", true);
                AchievementsManager.CheckForAchievement("KOdByFirePit", ++csGameManager.KOdByFirePit);
                AchievementsManager.CheckForAchievement("KOdByTraps", ++csGameManager.KOdByTraps);
                ply.SetBurned();
            }
            else if (csGameManager.ActiveHat == "Fire")
            {
                // Absorb the heat.
                GameObject smk = Instantiate(csGameManager.SmokePrefab) as GameObject;
                // The smoke is placed 2 units toward the camera and parented to the trap; only
                // emission stops here, and IsActive keeps its value.
                Vector3 dir = (Camera.main.transform.position - CachedTransform.position).normalized;

                smk.transform.position = CachedTransform.position + (dir * 2);
                smk.transform.parent = CachedTransform;
                this.fire.emit = false;
            }
        }

        // ply == null keeps the player out of the enemy branch.
        if (this.AffectsEnemies && ply == null)
        {
            CECharacter ch = obj.GetComponent<CECharacter>();
            if (ch != null)
            {
                if (obj.GetComponent<NPC_RescuedCritter>() != null)
                {
                    // A caged critter burns only when the player exists and is not protected by
                    // Mighty Muck or the Fire hat, so the player's protection covers critters too.
                    if (csGameManager.Player != null && !csGameManager.Player.MightyMuckActive && csGameManager.ActiveHat != "Fire")
                    {
                        // Enemy should not be invulnerable from Traps.
                        csGameManager.TrackEvent("Total Caged Critters Defeated", true);
                        csGameManager.TrackEvent("Total Caged Critters Defeated by Fire Pits", true);
                        AchievementsManager.CheckForAchievement("CrittersSacrificed", ++csGameManager.CrittersSacrificed);
                        ch.Burn();
                    }
                }
                else if (obj.GetComponent<NPC_TCB3>() != null)
                {
                    // no attack
                }
                else
                {
                    // Enemy should not be invulnerable from Traps.
                    csGameManager.TrackEvent("Total Enemies Defeated", true);
                    csGameManager.TrackEvent("Total Enemies Defeated by Fire Pits", true);
                    AchievementsManager.CheckForAchievement("KOdEnemiesWithTraps", ++csGameManager.KOdEnemiesWithTraps);
                    ch.Burn();
                }
            }
        }
    }

    public override void OnActivate(GameObject source)
    {
        base.OnActivate(source);

        if (this.IsActive)
        {
            this.TurnOff();
        }
        else
        {
            StartCoroutine(TurnOn());
        }
    }

    public override void OnInitialized()
    {
        base.OnInitialized();

        // The serialized IsActive sets the starting state: true runs TurnOn, which becomes active
        // after 0.5 seconds, and false turns the pit off.
        if (this.IsActive)
        {
            StartCoroutine(TurnOn());
        }
        else
        {
            this.TurnOff();
        }

        this.StartActivationTimer();
    }
}
