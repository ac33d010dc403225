/*
 * Ooze pit trap that opens when the player, not in disguise, steps onto it, and melts and pulls in
 * whoever is on it while it is open. Contact while closed records the collider in
 * ResidingColliders and, for the player, starts TurnOn, which waits, scrolls the pit texture open,
 * plays the trap sound, stays open for 4.5 seconds and then closes. While the pit is open,
 * OnEnterFrame replays the stored colliders through OnTriggerCharacter, whose melt branch adds
 * victims to a list. A coroutine started at initialization drags those victims toward the pit
 * centre, and the open and close texture coroutines cancel each other through IsOpening and
 * IsClosing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trap_TrapDoor : CETrap
{
    public GameObject AnimatedAsset;
    public bool IsOpen;
    public bool IsOpening;
    public bool IsClosing;
    /// <summary>
    /// Transforms being dragged toward the pit; only DrawIn adds to this list, and null entries are
    /// skipped.
    /// </summary>
    private List<Transform> Victims;

    private IEnumerator TurnOn()
    {
        // Timeline from contact: texture scroll and sound start at 1 second, and the pit opens at
        // 1 second, or at 1.5 seconds when sActivate is set and gameplay is active, then closes
        // 4.5 seconds later.
        yield return new WaitForSeconds(1.0f);
        // Started by name so that ClosePitTexture can stop it with StopCoroutine.
        StartCoroutine("OpenPitTexture");
        AudioManager.m_Instabce.trap.Play();
        if (this.sActivate != null && csGameManager.GameplayActive)
        {
            yield return new WaitForSeconds(0.5f);
        }

        this.IsOpen = true;

        yield return new WaitForSeconds(4.5f);

        this.TurnOff();
    }

    public override void OnEnterFrame()
    {
        // Colliders that touched the pit while it was closed are handled once it opens and then
        // forgotten; colliders arriving while it is open go through OnTriggerCharacter directly.
        if (this.IsOpen && this.ResidingColliders.Count > 0)
        {
            foreach (Collider obj in this.ResidingColliders)
            {
                this.OnTriggerCharacter(obj);
            }

            this.ResidingColliders.Clear();
        }
    }

    private void TurnOff()
    {
        // IsOpen is cleared at once, while the texture closes over several frames.
        StartCoroutine("ClosePitTexture");
        this.IsOpen = false;
    }

    public override void OnTriggerCharacter(Collider obj)
    {
        base.OnTriggerCharacter(obj);

        if (obj == null) { return; }
        if (obj.gameObject == null) { return; }

        if (!csGameManager.LastBonusCrystalCollected)
        {
            // Only an open pit does harm; a closed pit just records the contact.
            if (this.IsOpen)
            {
                CEPlayer ply = obj.gameObject.GetComponent<CEPlayer>();

                if (this.AffectsPlayer && ply != null)
                {
                    // The player is spared when dead, when Mighty Muck is active, or when wearing
                    // the Hazmat hat.
                    if (!ply.HasDied && !ply.MightyMuckActive && csGameManager.ActiveHat != "Hazmat")
                    {
                        if (ply.HulkMode == true)
                        {
                            ply.HulkStop();
                        }

                        csGameManager.TrackEvent("Total Times Defeated", true);
                        csGameManager.TrackEvent("Total Times Defeated by Ooze Pits", true);
                        AchievementsManager.CheckForAchievement("KOdByOozePit", ++csGameManager.KOdByOozePit);
                        AchievementsManager.CheckForAchievement("KOdByTraps", ++csGameManager.KOdByTraps);
                        ply.SetMelted();
                        // The player is both melted and dragged toward the pit centre.
                        this.DrawIn(ply.CachedTransform);
                    }
                }

                if (this.AffectsEnemies && ply == null)
                {
                    CECharacter ch = obj.GetComponent<CECharacter>();
                    if (ch != null)
                    {
                        if (obj.GetComponent<NPC_RescuedCritter>() != null)
                        {
                            // A caged critter melts only when the player exists and is not
                            // protected by Mighty Muck or the Hazmat hat.
                            if (csGameManager.Player != null && !csGameManager.Player.MightyMuckActive && csGameManager.ActiveHat != "Hazmat")
                            {
                                // Enemy should not be invulnerable from Traps.
                                csGameManager.TrackEvent("Total Caged Critters Defeated", true);
                                csGameManager.TrackEvent("Total Caged Critters Defeated by Ooze Pits", true);
                                AchievementsManager.CheckForAchievement("CrittersSacrificed", ++csGameManager.CrittersSacrificed);
                                // HasDied prevents a second melt and a second pull for the same
                                // character.
                                if (!ch.HasDied)
                                {
                                    ch.Melt();
                                    this.DrawIn(ch.CachedTransform);
                                }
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
                            csGameManager.TrackEvent("Total Enemies Defeated by Ooze Pits", true);
                            AchievementsManager.CheckForAchievement("KOdEnemiesWithTraps", ++csGameManager.KOdEnemiesWithTraps);

                            if (!ch.HasDied)
                            {
                                ch.Melt();
                                // Only ordinary enemies raise the maze's kill count; critters do
                                // not.
                                MazeController.m_Instance.enemiesKilled++;
                                this.DrawIn(ch.CachedTransform);
                            }
                        }
                    }
                }
            }
            else
            {
                // Each collider is recorded once, so OnEnterFrame replays it once when the pit
                // opens.
                if (!this.ResidingColliders.Contains(obj))
                {
                    this.ResidingColliders.Add(obj);
                }

                CEPlayer ply = obj.gameObject.GetComponent<CEPlayer>();
                // A disguised player is recorded but does not open the pit; each contact by an
                // undisguised player while the pit is closed starts another TurnOn.
                if (ply != null && !ply.DisguiseMode)
                {
                    StartCoroutine(TurnOn());
                }
            }
        }
    }

    public override void OnInitialized()
    {
        base.OnInitialized();
        // Offset 0 is the closed look, and the texture scrolls to -0.5 to open.
        AnimatedAsset.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
        this.IsActive = true;
        this.Victims = new List<Transform>();
        // Started by name; it runs for the life of the object.
        StartCoroutine("TractorLoop");
    }

    IEnumerator TractorLoop()
    {
        while (true)
        {
            // While there are victims the pull runs every physics step; otherwise the loop checks
            // again every 0.3 seconds.
            if (this.Victims.Count > 0)
            {
                this.TractorObjects();
                yield return new WaitForFixedUpdate();
            }
            else
            {
                yield return new WaitForSeconds(0.3f);
            }
        }
    }

    private void DrawIn(Transform theVictim)
    {
        if (!this.Victims.Contains(theVictim))
        {
            this.Victims.Add(theVictim);
        }
    }

    private void TractorObjects()
    {
        foreach (Transform t in this.Victims)
        {
            if (t != null) { this.TractorObject(t); }
        }
    }

    private void TractorObject(Transform t)
    {
        Vector3 normInc = (this.CachedTransform.position - t.position).normalized;
        // The vertical part is removed, so victims slide across the floor without being lifted or
        // sunk.
        normInc.y = 0;
        // Pulls victims toward the pit centre at 4 units per second.
        t.position += normInc * Time.deltaTime * 4f;
    }

    private IEnumerator OpenPitTexture()
    {
        // A running close is stopped first, so the two animations never fight over the offset.
        if(IsClosing== true)
        {
            StopCoroutine("ClosePitTexture");
            IsClosing = false;
        }
        IsOpening = true;
        while (IsOpening == true)
        {
            float texMove = AnimatedAsset.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y;
            // Steps the offset by -0.05 per frame, so starting from 0 it reaches -0.5 in about ten
            // frames and is then set to exactly -0.5.
            if (texMove > -0.5f)
            {
                AnimatedAsset.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0f, texMove - 0.05f));
                yield return null;
            }
            else
            {
                IsOpening = false;
                AnimatedAsset.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0f, -0.5f));
                yield break;
            }

        }
    }

    private IEnumerator ClosePitTexture()
    {
        if (IsOpening == true)
        {
            StopCoroutine("OpenPitTexture");
            IsOpening = false;
        }
        IsClosing = true;
        while(IsClosing == true)
        {
            float texMove = AnimatedAsset.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y;
            // Steps the offset by +0.05 per frame back to 0, then sets it to exactly 0, which ends
            // the close.
            if (texMove < 0)
            {
                AnimatedAsset.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0f, texMove + 0.05f));
                yield return null;
            }
            else
            {
                IsClosing = false;
                AnimatedAsset.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));                               
                yield break;
            }
               
        }       
    }
    
   
}
