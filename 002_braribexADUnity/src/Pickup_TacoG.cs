/*
 * Hidden collectible crystal that appears only while crystal goggles are on, with its collection
 * saved per level. On initialization each instance takes an id from a shared static counter. If
 * its saved flag is already set it is destroyed at once; otherwise it starts hidden and joins the
 * static GTacos list. The static goggle methods walk that list to show or hide every registered
 * crystal, and a player touch saves the flag, counts the crystal and runs a grow-and-spin
 * coroutine that leaves the list and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pickup_TacoG : CEPickup
{
    public GameObject poof;
    /// <summary>
    /// Shared by all instances and raised once per OnInitialized, so ids follow initialization
    /// order and the saved key depends on it.
    /// </summary>
    public static int scid = 0;
    private int cid;
    private string cname;

    public bool disabled = false;

	/// <summary>
	/// Crystals still waiting to be collected: added in OnInitialized and removed at the end of
	/// Pop.
	/// </summary>
	public static List<Pickup_TacoG> GTacos = new List<Pickup_TacoG>();

    public static void CrystalGogglesActivated()
    {
        foreach (Pickup_TacoG taco in GTacos)
        {
            // Destroyed Unity objects compare equal to null, so entries destroyed without going
            // through Pop are skipped here.
            if (taco != null)
            {
                taco.OnCrystalGogglesActivated();
            }
        }
    }

    public static void CrystalGogglesDeactivated()
    {
        foreach (Pickup_TacoG taco in GTacos)
        {
            if (taco != null)
            {
                taco.OnCrystalGogglesDeactivated();
            }
        }
    }

    public void OnCrystalGogglesActivated()
    {
        // Undoes the hiding done in OnInitialized, so the crystal can be seen and touched again.
        Renderer[] rendererList = this.gameObject.GetComponentsInChildren<Renderer>();

        foreach (Renderer rend in rendererList)
        {
            rend.enabled = true;
        }

        if (this.CachedCollider != null)
        {
            this.CachedCollider.enabled = true;
        }

        // The crystal is shown from scale zero and grows in; see CrystalIntro.
        StartCoroutine(CrystalIntro());
    }

    public void OnCrystalGogglesDeactivated()
    {
        Renderer[] rendererList = this.gameObject.GetComponentsInChildren<Renderer>();

        foreach (Renderer rend in rendererList)
        {
            rend.enabled = false;
        }

        this.CachedCollider.enabled = false;
    }

    public override void OnInitialized()
    {
        base.OnInitialized();

        // The counter is raised before the saved check, so an already collected crystal still uses
        // up its id and does not shift the ids of the crystals after it.
        scid++;
        cid = scid;
        // The key is PL, the current level, C and the id; for example, level 3 and id 2 give
        // PL3C2.
        cname = "PL" + csGameManager.CurrentLevel + "C" + cid;

        if (PlayerPrefs.HasKey(cname) && PlayerPrefs.GetInt(cname) == 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            // Not yet collected: the crystal starts invisible and untouchable until the goggles
            // are turned on.
            Renderer[] rendererList = this.gameObject.GetComponentsInChildren<Renderer>();

            foreach (Renderer rend in rendererList)
            {
                rend.enabled = false;
            }

            this.CachedCollider.enabled = false;

            GTacos.Add(this);
        }
    }

    public override void OnActivate(GameObject source)
    {
        if (!this.disabled)
        {
            CEPlayer ply = source.gameObject.GetComponent<CEPlayer>();
            if (ply != null)
            {
                // Set before the coroutine starts, so further touches during the pop animation do
                // nothing.
                disabled = true;
                // Storing 1 under this key makes OnInitialized destroy the crystal on later loads.
                PlayerPrefs.SetInt(cname,1);
                csGameManager.TrackEvent("Total Stealth Crystals Collected", true);
                csGameManager.PlayerCrystalsEarned++;
                csGameManager.PlaySound(sActivate, Vector3.zero, 0.5f);
                StartCoroutine(Pop());
            }
        }
    }

    IEnumerator Pop()
    {
        AddPoofEffect();

        // Each axis grows 2 units per second while the crystal spins 1080 degrees per second; from
        // scale 1 it reaches 1.5 in about 0.25 seconds.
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

		// The crystal leaves the goggles list before it is destroyed, so later goggle toggles no
		// longer reach it.
		if(GTacos.Contains(this))
		{
			GTacos.Remove(this);
		}

		Destroy(this.gameObject);
    }

    IEnumerator CrystalIntro()
    {
        // Scale restarts at zero and grows to 1 at 2 units per second, which takes about half a
        // second, spinning as in Pop.
        this.CachedTransform.localScale = Vector3.zero;

        while (this.CachedTransform.localScale.x < 1f)
        {
            this.CachedTransform.localScale = new Vector3(
                this.CachedTransform.localScale.x + (Time.deltaTime * 2),
                this.CachedTransform.localScale.y + (Time.deltaTime * 2),
                this.CachedTransform.localScale.z + (Time.deltaTime * 2)
                );

            this.CachedTransform.localEulerAngles += new Vector3(0, Time.deltaTime * 1080f, 0);
            yield return new WaitForEndOfFrame();
        }
    }

    void AddPoofEffect()
    {
        GameObject ps = Instantiate(this.poof) as GameObject;
        // The poof is placed 2 units from the crystal toward the main camera, so it shows in front
        // of the crystal.
        Vector3 dir = (Camera.main.transform.position - this.CachedTransform.position).normalized;

        ps.transform.position = this.CachedTransform.position + (dir * 2);
    }
}
