/*
 * Keeps up to MaxButterflies butterflies alive by spawning one per activation. OnInitialized
 * creates the list and starts a timer that waits ActivationDelay, calls Activate with no source
 * and restarts itself, so activation repeats for as long as the object lives. Each OnActivate
 * first drops destroyed butterflies, so caught ones free a slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButterflySpawnerScript : REActor
{
    public GameObject SpawnPrefab;

    public int MaxButterflies;

    public float ActivationDelay;

    private List<Transform> ActiveButterflies;

    public void StartActivationTimer()
    {
        this.LoopActivationTimer();
    }

    /// <summary>
    /// Each call starts another independent timer loop, so calling it twice doubles the activation
    /// rate.
    /// </summary>
    public void StartActivationTimer(float delay)
    {
        this.ActivationDelay = delay;
        this.LoopActivationTimer();
    }

    private void LoopActivationTimer()
    {
        base.StartCoroutine(this.ActivationTimer());
    }

    private IEnumerator ActivationTimer()
    {
        yield return new WaitForSeconds(this.ActivationDelay);
        this.Activate(null);
        this.LoopActivationTimer();
    }

    public override void OnActivate(GameObject source)
    {
        base.OnActivate(source);
        List<Transform> ButterfliesToRemove = new List<Transform>();
        // Destroyed Unity objects compare equal to null, so caught butterflies show up here; they
        // are collected first because removing items during foreach would throw.
        foreach (Transform t in this.ActiveButterflies)
        {
            if (t == null)
            {
                ButterfliesToRemove.Add(t);
            }
        }
        foreach (Transform TransformToRemove in ButterfliesToRemove)
        {
            this.ActiveButterflies.Remove(TransformToRemove);
        }
        this.CreateButterfly();
    }

    public void CreateButterfly()
    {
        if (this.ActiveButterflies.Count < this.MaxButterflies)
        {
            UnityEngine.Random.seed++;
            // Random point in a fixed box, x from -25.35 to 43.35 and z from -15.35 to 33.35, at
            // height 7, with a whole-degree random yaw that overrides the spawner's rotation.
            Vector3 ButterflyPosition = new Vector3(UnityEngine.Random.Range(-25.35f, 43.35f), 7f, UnityEngine.Random.Range(-15.35f, 33.35f));
            UnityEngine.Random.seed++;
            Vector3 ButterflyRotation = new Vector3(0f, (float)UnityEngine.Random.Range(0, 360), 0f);
            GameObject NewButterfly = UnityEngine.Object.Instantiate(this.SpawnPrefab, ButterflyPosition, this.CachedTransform.rotation) as GameObject;
            NewButterfly.transform.localEulerAngles = ButterflyRotation;
            this.ActiveButterflies.Add(NewButterfly.transform);
        }
    }

    public override void OnInitialized()
    {
        base.OnInitialized();
        this.ActiveButterflies = new List<Transform>();
        this.StartActivationTimer(1f);
    }
}
