/*
 * Runs a trap that passes character colliders to the overridable OnTriggerCharacter hook, but only
 * while IsActive. Colliders that enter while the trap is inactive are held in ResidingColliders
 * and removed when they leave. The next frame that finds the trap active passes every held
 * collider to the hook and empties the list. A coroutine can also fire Activate on a repeating
 * ActivationDelay period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class CETrap : REActor
{

    public bool AffectsPlayer;
    public bool AffectsEnemies;

    public Collider CurrentObject;
    public float ActivationDelay;
    public List<Collider> ResidingColliders;

    public virtual void OnTriggerCharacter(Collider obj)
    {

    }

    /// <summary>
    /// Each call starts another coroutine loop, so two calls give two independent repeating timers.
    /// </summary>
    public void StartActivationTimer()
    {
        LoopActivationTimer();
    }

    public void StartActivationTimer(float delay)
    {
        ActivationDelay = delay;
        LoopActivationTimer();
    }

    private void LoopActivationTimer()
    {
        StartCoroutine(ActivationTimer());
    }

    private System.Collections.IEnumerator ActivationTimer()
    {
        // Waits, fires, then re-arms itself; with ActivationDelay 2, for example, Activate(null)
        // runs at 2, 4, 6 seconds and so on.
        yield return new WaitForSeconds(ActivationDelay);
        Activate(null);
        LoopActivationTimer();
    }

    private void OnTriggerEnter(Collider obj)
    {
        if(IsActive)
        {
            OnTriggerCharacter(obj);
        }
        else
        {
            if(!ResidingColliders.Contains(obj))
            {
                ResidingColliders.Add(obj);
            }
        }
    }

    private void OnTriggerExit(Collider obj)
    {
        if(ResidingColliders.Contains(obj))
        {
            ResidingColliders.Remove(obj);
        }
    }

    public override void OnActivate(GameObject source)
    {
    }

    public override void OnInitialized()
    {
        base.OnInitialized();
        // OnTriggerEnter, OnTriggerExit and OnEnterFrame all use this list, so initialization has
        // to run before any trigger event reaches the trap.
        ResidingColliders = new List<Collider>();
    }

    public override void OnDestroyed()
    {
        base.OnDestroyed();
    }

    public override void OnEnterFrame()
    {
        base.OnEnterFrame();
        if(IsActive && ResidingColliders.Count>0)
        {
            Debug.Log("Clearing colliders");
            foreach(Collider collider in ResidingColliders)
            {
                OnTriggerCharacter(collider);
            }
            ResidingColliders.Clear();
        }
    }

}
