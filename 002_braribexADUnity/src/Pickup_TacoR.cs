/*
 * Collectible crystal that is picked up either when a player activates it or, each frame, when the
 * player comes within 4 units. The disabled flag guards both paths, so one pickup counts once, and
 * StartDelay holds pickup off for a quarter second. A pickup plays a sound, raises the earned
 * count, then grows and spins the crystal before destroying its parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pickup_TacoR : CEPickup
{
    public bool disabled = false;

    public override void OnInitialized()
    {
        base.OnInitialized();
    }

    public override void OnActivate(GameObject source)
    {
        if (!this.disabled)
        {
            CEPlayer ply = source.gameObject.GetComponent<CEPlayer>();
            if (ply != null)
            {
                this.disabled = true;
                csGameManager.PlayerCrystalsEarned++;
                csGameManager.PlaySound(sActivate, Vector3.zero, 0.5f);
                StartCoroutine(Pop());
            }
        }
    }

    public void StartDelay()
    {
        // Blocks both pickup paths until HandleDelay clears the flag 0.25 seconds later.
        this.disabled = true;
        StartCoroutine(HandleDelay());
    }

    IEnumerator HandleDelay()
    {
        yield return new WaitForSeconds(0.25f);
        this.disabled = false;
    }

    public override void OnEnterFrame()
    {
        if (!this.disabled)
        {
            float sqrDist = (csGameManager.Player.CachedTransform.position - this.CachedTransform.position).sqrMagnitude;
            // Squared distance avoids a square root: 16 means a radius of 4 units, so a player 3
            // units away (9) is caught and one 5 units away (25) is not.
            if (sqrDist < 16f)
            {
                this.disabled = true;
                csGameManager.PlayerCrystalsEarned++;
                csGameManager.PlaySound(sActivate, Vector3.zero, 0.5f);
                StartCoroutine(Pop());
            }
        }
    }

    private void MoveToObject(Transform t)
    {
        Vector3 normInc = (this.CachedTransform.position - t.position).normalized;
        // The direction points from t to this object, so subtracting it moves this object toward t
        // at 15 units per second.
        this.CachedTransform.position -= normInc * Time.deltaTime * 15f;
    }

    private IEnumerator Pop()
    {
        while (this.CachedTransform.localScale.x < 1.5f)
        {
            this.CachedTransform.localScale = new Vector3(
                this.CachedTransform.localScale.x + (Time.deltaTime * 2),
                this.CachedTransform.localScale.y + (Time.deltaTime * 2),
                this.CachedTransform.localScale.z + (Time.deltaTime * 2)
                );

            this.CachedTransform.localEulerAngles += new Vector3(0, Time.deltaTime * 1080f, 0);
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
        // The parent object is destroyed rather than this one, taking the crystal with it, so the
        // crystal needs a parent.
        Destroy(this.CachedTransform.parent.gameObject);
    }
}
