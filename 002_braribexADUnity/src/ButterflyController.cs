/*
 * Moves a butterfly each frame through its CharacterController: it flees when the player comes
 * close, otherwise seeks the nearest FlowerPatch-tagged object, and is always nudged down. The
 * target patch is refreshed once a second by a coroutine chain. Fleeing lasts until the player is
 * beyond a distance rolled when the scare happened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButterflyController : MonoBehaviour
{
    public GameObject AnimatedMesh;

    private float Speed = 3f;

    private Transform CachedTransform;

    private CharacterController CC;

    private bool Fleeing;

    /// <summary>
    /// Squared distance that ends fleeing; the range 150 to 250 is about 12.2 to 15.8 units.
    /// </summary>
    private float FleeDistance;

    private Transform TargetPatch;

    private void Start()
    {
        this.CachedTransform = base.transform;
        if (this.AnimatedMesh != null)
        {
            UnityEngine.Random.seed++;
            // Plays the Take 001 clip at a random speed between 0.9 and 1.1 so instances do not
            // animate in step.
            this.AnimatedMesh.GetComponent<Animation>()["Take 001"].speed = UnityEngine.Random.Range(0.9f, 1.1f);
            this.AnimatedMesh.GetComponent<Animation>().Play();
        }
        this.CC = base.GetComponent<CharacterController>();
        this.TargetingLoop();
    }

    /// <summary>
    /// Picks the nearest patch, then SetTargetPatch calls back here after one second, so the target
    /// keeps refreshing for as long as the object lives.
    /// </summary>
    private void TargetingLoop()
    {
        this.TargetPatch = this.GetNearestFlowerPatch();
        base.StartCoroutine("SetTargetPatch");
    }

    private IEnumerator SetTargetPatch()
    {
        yield return new WaitForSeconds(1f);
        this.TargetingLoop();
    }

    private void Update()
    {
        this.Speed = 3f;
        if (csGameManager.Player != null)
        {
            float PlayerSqDist = (this.CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;
            // Squared distances avoid a square root: 400f / 20f is 20, about 4.47 units. While the
            // player stays that close, the flee distance is re-rolled every frame.
            if (this.Fleeing && PlayerSqDist > this.FleeDistance)
            {
                this.Fleeing = false;
            }
            else if (PlayerSqDist < 400f / 20f)
            {
                csGameManager.Player.SetWantsToGrab();
                this.Fleeing = true;
                UnityEngine.Random.seed++;
                this.FleeDistance = UnityEngine.Random.Range(150f, 250f);
            }
            if (this.Fleeing)
            {
                // At squared distance 20 the speed is 8 - 0.6 = 7.4; past about 166.7 the formula
                // falls below 3, so it is clamped at 3.
                this.Speed = 8f - PlayerSqDist * 0.03f;
                if (this.Speed < 3f)
                {
                    this.Speed = 3f;
                }
            }
        }
        else
        {
            this.Fleeing = false;
        }
        if (this.Fleeing)
        {
            // Fleeing is always false when the player is missing, so this read only happens with a
            // player present. The butterfly moves away at half speed while facing the player.
            Vector3 PlayerDir = (this.CachedTransform.position - csGameManager.Player.CachedTransform.position).normalized;
            this.CC.Move(PlayerDir * this.Speed * 0.5f * Time.deltaTime);
            this.FacePoint(this.CachedTransform.position + PlayerDir * -this.Speed);
        }
        else if (this.TargetPatch != null)
        {
            float FlowerSqDist = (this.CachedTransform.position - this.TargetPatch.position).sqrMagnitude;
            Vector3 FlowerDir = (this.CachedTransform.position - this.TargetPatch.position).normalized;
            FlowerDir.y = 0f;
            // Stops moving within a squared distance of 15, about 3.87 units, but keeps turning
            // toward the patch.
            if (FlowerSqDist > 15f)
            {
                this.CC.Move(-FlowerDir * this.Speed * Time.deltaTime);
            }
            this.TurnTowardPoint(this.CachedTransform.position - FlowerDir * this.Speed);
        }
        // A fixed 0.03-unit downward move each frame, not scaled by Time.deltaTime.
        this.CC.Move(Vector3.down * 0.03f);
    }

    /// <summary>
    /// Returns the FlowerPatch-tagged object with the smallest squared distance, the first one
    /// seeding the minimum; returns null when none exist, and Update then skips seeking.
    /// </summary>
    private Transform GetNearestFlowerPatch()
    {
        float NearestSqDist = 1E+14f;
        Transform NearestTransform = null;
        GameObject[] array = GameObject.FindGameObjectsWithTag("FlowerPatch");
        GameObject[] FlowerPatches = array;
        for (int i = 0; i < FlowerPatches.Length; i++)
        {
            GameObject FlowerPatch = FlowerPatches[i];
            Transform CurrentTransform = FlowerPatch.transform;
            if (NearestTransform == null)
            {
                NearestTransform = CurrentTransform;
                NearestSqDist = (this.CachedTransform.position - CurrentTransform.position).sqrMagnitude;
            }
            else
            {
                float CurrentSqDist = (this.CachedTransform.position - CurrentTransform.position).sqrMagnitude;
                if (CurrentSqDist < NearestSqDist)
                {
                    NearestSqDist = CurrentSqDist;
                    NearestTransform = CurrentTransform;
                }
            }
        }
        return NearestTransform;
    }

    /// <summary>
    /// Keeps only yaw on the horizontal plane; a zero direction is skipped because LookRotation
    /// needs a nonzero vector.
    /// </summary>
    public void FacePoint(Vector3 thePosition)
    {
        Vector3 Dir = thePosition - this.CachedTransform.position;
        Dir.y = 0f;
        if (Dir != Vector3.zero)
        {
            this.CachedTransform.rotation = Quaternion.LookRotation(Dir);
            this.CachedTransform.eulerAngles = new Vector3(0f, this.CachedTransform.eulerAngles.y, 0f);
        }
    }

    /// <summary>
    /// Gradual version of FacePoint that interpolates by Speed times deltaTime, so faster movement
    /// turns more quickly.
    /// </summary>
    public void TurnTowardPoint(Vector3 thePosition)
    {
        Vector3 Dir = thePosition - this.CachedTransform.position;
        Dir.y = 0f;
        if (Dir != Vector3.zero)
        {
            this.CachedTransform.rotation = Quaternion.Slerp(this.CachedTransform.rotation, Quaternion.LookRotation(Dir), this.Speed * Time.deltaTime);
            this.CachedTransform.eulerAngles = new Vector3(0f, this.CachedTransform.eulerAngles.y, 0f);
        }
    }
}
