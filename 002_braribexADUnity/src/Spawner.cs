/*
 * Spawns copies of a prefab on a repeating timer while the player is near. OnInitialized sets a 1
 * second delay and starts a coroutine that waits, activates the spawner and then starts itself
 * again, so it repeats for the life of the object. Each activation spawns at most one character
 * and keeps no more than two alive, and each new character gets its spawn point as a roaming
 * waypoint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner : REActor
{
    public GameObject SpawnPrefab;
    public float ActivationDelay;
    private List<CECharacter> ActiveNPCs;

    public void StartActivationTimer()
    {
        LoopActivationTimer();
    }

    /// <summary>
    /// The new delay applies to this cycle and to every later one.
    /// </summary>
    public void StartActivationTimer(float delay)
    {
        this.ActivationDelay = delay;
        LoopActivationTimer();
    }

    private void LoopActivationTimer()
    {
        StartCoroutine(ActivationTimer());
    }

    private IEnumerator ActivationTimer()
    {
        yield return new WaitForSeconds(ActivationDelay);
        this.Activate(null);
        LoopActivationTimer();
    }

    public override void OnActivate(GameObject source)
    {
        base.OnActivate(source);

        //dist <= 66.33
        float sqrDist = (this.CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;
        // Destroyed characters compare equal to null, so removing them first frees a slot for a
        // new spawn.
        this.ActiveNPCs.RemoveAll(npc => npc == null);
        if (sqrDist < 4400f && this.ActiveNPCs.Count < 2)
        {
            GameObject chr = Instantiate(this.SpawnPrefab, this.CachedTransform.position, this.CachedTransform.rotation) as GameObject;
            CECharacter cec = chr.GetComponent<CECharacter>();
            if (cec != null)
            {
                this.ActiveNPCs.Add(cec);
                cec.RoamingWaypoints.Add(cec.CachedTransform.position);
            }
        }
    }

    public override void OnInitialized()
    {
        base.OnInitialized();
        this.ActiveNPCs = new List<CECharacter>();
            
        StartActivationTimer(1f);
    }
}
