/*
 * Laser grid trap that stays on for Duration seconds after each activation, then passes activation
 * on to its Conductors so grids can be chained. OnActivate stops any pending TurnOn run and
 * toggles: an active grid turns off at once, and an inactive one starts TurnOn. Contact slices the
 * player unless they have died, have Mighty Muck active or wear the Kilowatt hat. It also slices
 * enemies and unprotected critters, spares NPC_TCB3, and does nothing once the last bonus crystal
 * is collected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trap_LaserGrid : CETrap
{
    public GameObject lasers;
    public bool ActivateOnStart;
    public float Duration;
    public List<Trap_LaserGrid> Conductors;
    /// <summary>
    /// Lets the lasers show on an activation made before gameplay is active; it is set only for
    /// ActivateOnStart and cleared on first use.
    /// </summary>
    private bool forceRender;

    private IEnumerator TurnOn()
    {
        // IsActive is set at once, while showing the lasers waits for gameplay to be active or for
        // forceRender.
        this.IsActive = true;

        if (csGameManager.GameplayActive || forceRender)
        {
            forceRender = false;
            this.lasers.GetComponent<Renderer>().enabled = true;
        }

        if (sActivate != null && csGameManager.GameplayActive)
        {
            csGameManager.PlaySound(sActivate, this.CachedTransform.position, 4f);
        }

        yield return new WaitForSeconds(this.Duration);

        // Checked again because IsActive may have been cleared during the wait.
        if (this.IsActive)
        {
            // Each conductor is activated with this grid as the source just before this grid goes
            // dark; a grid A listing B activates B as A turns off, and B can then activate its own
            // conductors.
            foreach (Trap_LaserGrid grid in Conductors)
            {
                grid.Activate(this.gameObject);
            }

            this.TurnOff();
        }
    }

    private void TurnOff()
    {
        this.IsActive = false;
        this.lasers.GetComponent<Renderer>().enabled = false;
    }

    public override void OnTriggerCharacter(Collider obj)
    {
        base.OnTriggerCharacter(obj);

        if (obj == null) { return; }
        if (obj.gameObject == null) { return; }

        // Once the last bonus crystal is collected, the grid harms no one.
        if (!csGameManager.LastBonusCrystalCollected)
        {
            CEPlayer ply = obj.gameObject.GetComponent<CEPlayer>();

            if (this.AffectsPlayer && ply != null)
            {
                if (!ply.HasDied && !ply.MightyMuckActive && csGameManager.ActiveHat != "Kilowatt")
                {
                    if (ply.HulkMode == true)
                    {
                        ply.HulkStop();
                    }

                    csGameManager.TrackEvent("Total Times Defeated", true);
                    csGameManager.TrackEvent("Total Times Defeated by Laser Grids", true);
                    AchievementsManager.CheckForAchievement("KOdByLaserGrid", ++csGameManager.KOdByLaserGrid);
                    AchievementsManager.CheckForAchievement("KOdByTraps", ++csGameManager.KOdByTraps);
                    ply.SetSliced();
                }
            }

            if (this.AffectsEnemies && ply == null)
            {
                CECharacter ch = obj.GetComponent<CECharacter>();
                if (ch != null)
                {
                    if (obj.GetComponent<NPC_RescuedCritter>() != null)
                    {
                        // Critters are sliced only when the player is present and unprotected,
                        // matching the player's own immunity rules.
                        if (csGameManager.Player != null && !csGameManager.Player.MightyMuckActive && csGameManager.ActiveHat != "Kilowatt")
                        {
                            // Enemy should not be invulnerable from Traps.
                            csGameManager.TrackEvent("Total Caged Critters Defeated", true);
                            csGameManager.TrackEvent("Total Caged Critters Defeated by Laser Grids", true);
                            AchievementsManager.CheckForAchievement("CrittersSacrificed", ++csGameManager.CrittersSacrificed);
                            ch.Slice();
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
                        csGameManager.TrackEvent("Total Enemies Defeated by Laser Grids", true);
                        AchievementsManager.CheckForAchievement("KOdEnemiesWithTraps", ++csGameManager.KOdEnemiesWithTraps);
                        ch.Slice();
                    }
                }
            }
        }
    }

    public override void OnActivate(GameObject source)
    {
        base.OnActivate(source);

        // A named StopCoroutine stops only coroutines started with the same name, as TurnOn is
        // below; stopping it keeps an earlier Duration wait from later turning the grid off or
        // passing activation on.
        this.StopCoroutine("TurnOn"); // no stacking

        if (this.IsActive)
        {
            this.TurnOff();
        }
        else
        {
            StartCoroutine("TurnOn");
        }
    }

    public override void OnInitialized()
    {
        base.OnInitialized();

        // Hides the lasers of grids that start inactive; an active grid is left as placed.
        if (!this.IsActive)
        {
            this.lasers.GetComponent<Renderer>().enabled = false;
        }

        if (this.ActivateOnStart)
        {
            // forceRender is set first, so the lasers appear even when this activation comes
            // before gameplay is active.
            this.forceRender = true;
            this.Activate(this.gameObject);
        }
    }
}
