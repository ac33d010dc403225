/*
 * Detects a catch of the owning butterfly. With either of the player's power modes active, any
 * collider entering counts if the owner is within a squared distance of 55 (about 7.4 units) of
 * the player; otherwise only a collider tagged PlayerHand counts. A catch spawns effects, plays
 * one of five clips, updates the collected counters and achievements, and destroys the owner.
 */
using System;
using UnityEngine;

public class ButterflyHitTrigger : MonoBehaviour
{
    public GameObject Owner;

    public GameObject DeathParticle;

    public AudioClip s1;

    public AudioClip s2;

    public AudioClip s3;

    public AudioClip s4;

    public AudioClip s5;

    private void OnTriggerEnter(Collider obj)
    {
        if (csGameManager.Player.MightyMuckActive || csGameManager.Player.HulkMode)
        {
            float DistSquared = ((this.Owner.transform.position - csGameManager.Player.CachedTransform.position)).sqrMagnitude;
            if (DistSquared < 55f)
            {
                this.WasHit(obj.transform);
            }
        }
        else if (obj.gameObject.tag == "PlayerHand")
        {
            this.WasHit(obj.transform);
        }
    }

    private void WasHit(Transform t)
    {
        if (this.Owner != null)
        {
            // With MightyMuck the burst and an extra poof appear at the butterfly; otherwise the
            // burst appears at the hitting collider.
            GameObject ButterflySplosion = UnityEngine.Object.Instantiate(this.DeathParticle) as GameObject;
            if (csGameManager.Player.MightyMuckActive)
            {
                ButterflySplosion.transform.position = this.Owner.transform.position;
                GameObject Poof = UnityEngine.Object.Instantiate(csGameManager.PoofPrefab) as GameObject;
                Poof.transform.position = this.Owner.transform.position;
            }
            else
            {
                ButterflySplosion.transform.position = t.position;
            }
            this.PlayRandomSound();
            csGameManager.ButterfliesCollected++;
            csGameManager.TrackEvent("Total Butterflies Collected", true);
            // The running total is incremented first, and the new value is passed to the
            // achievement check.
            AchievementsManager.CheckForAchievement("TotalButterfliesCollected", csGameManager.TotalButterfliesCollected = csGameManager.TotalButterfliesCollected + 1);
            // The spawner's list then holds a destroyed reference, which it prunes on its next
            // activation.
            UnityEngine.Object.Destroy(this.Owner);
        }
    }

    private void PlayRandomSound()
    {
        // The integer Range excludes 6, so each of s1 to s5 has an equal chance.
        switch (UnityEngine.Random.Range(1, 6))
        {
        case 1:
            csGameManager.PlaySound(this.s1, Vector3.zero, 0.5f);
            break;
        case 2:
            csGameManager.PlaySound(this.s2, Vector3.zero, 0.5f);
            break;
        case 3:
            csGameManager.PlaySound(this.s3, Vector3.zero, 0.5f);
            break;
        case 4:
            csGameManager.PlaySound(this.s4, Vector3.zero, 0.5f);
            break;
        case 5:
            csGameManager.PlaySound(this.s5, Vector3.zero, 0.5f);
            break;
        }
    }
}
