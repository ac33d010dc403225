/*
 * Drives the critter on a score screen: PlayIntro swaps in the chosen hat, and the subclasses then
 * play their own intro animations. The retry, next and main actions cross-fade to an exit
 * animation and set isExiting. The spin actions play a short spin and then settle into an annoyed
 * pose unless an exit has begun, and isSpinning blocks new spins for two seconds after each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PostLevel_BaseScript : MonoBehaviour
{
    public GameObject Critter;

    public GameObject Background;

    public GameObject Helmet;

    public Renderer CritterRenderer;

    /// <summary>
    /// Set by every exit action and never cleared here, so once set the annoyed pose is skipped for
    /// the rest of the screen.
    /// </summary>
    private bool isExiting;

    /// <summary>
    /// True while PlayAnnoyedIdle runs; both spin methods return early while it is set.
    /// </summary>
    private bool isSpinning;

    public virtual void PlayIntro()
    {
        this.SetHat();
    }

    public void PlayReload()
    {
        this.Critter.GetComponent<Animation>().CrossFade("retry", 0.5f);
        this.isExiting = true;
    }

    public void PlayNext()
    {
        this.Critter.GetComponent<Animation>().CrossFade("continue", 0.5f);
        this.isExiting = true;
    }

    public void PlayMain()
    {
        this.Critter.GetComponent<Animation>().CrossFade("wave", 0.5f);
        this.isExiting = true;
    }

    public void SpinRight()
    {
        if (this.isSpinning)
        {
            return;
        }
        this.Critter.GetComponent<Animation>().CrossFade("spin_right", 0.1f);
        // A coroutine started by name runs synchronously up to its first yield, so in both spin
        // methods isSpinning is already true when the call returns.
        base.StartCoroutine("PlayAnnoyedIdle");
    }

    public void SpinLeft()
    {
        if (this.isSpinning)
        {
            return;
        }
        this.Critter.GetComponent<Animation>().CrossFade("spin_left", 0.1f);
        base.StartCoroutine("PlayAnnoyedIdle");
    }

    /// <summary>
    /// Holds the spin lock for two seconds: after one second it fades to the annoyed pose over a
    /// further second, unless an exit animation has begun, and after another second it allows
    /// spinning again.
    /// </summary>
    private IEnumerator PlayAnnoyedIdle()
    {
        this.isSpinning = true;
        yield return new WaitForSeconds(1f);
        if (!this.isExiting)
        {
            this.Critter.GetComponent<Animation>().CrossFade("annoyed", 1f);
        }
        yield return new WaitForSeconds(1f);
        this.isSpinning = false;
    }

    /// <summary>
    /// Maps the active hat name to a prefab path under Resources; Hazmat and Ninja also replace the
    /// critter's material. Any name not listed, including null, leaves the existing helmet in
    /// place.
    /// </summary>
    private void SetHat()
    {
        string text = csGameManager.ActiveHat;
		switch (text)
		{
		case "Clown":
			this.SwitchHats("Hats/tally_hat_clown_prefab");
			break;
		case "Cowboy":
			this.SwitchHats("Hats/tally_hat_cowboy_prefab");
			break;
		case "Fire":
			this.SwitchHats("Hats/tally_hat_fire_prefab");
			break;
		case "Fruit":
			this.SwitchHats("Hats/tally_hat_fruit_prefab");
			break;
		case "Hazmat":
			this.SwitchHats("Hats/tally_hat_hazmat_prefab");
			this.CritterRenderer.material = (Resources.Load("Hats/Materials/tally_hat_hazmat_crittermat") as Material);
			break;
		case "Headphones":
			this.SwitchHats("Hats/tally_hat_headphones_prefab");
			break;
		case "Kilowatt":
			this.SwitchHats("Hats/tally_hat_kilowatt_prefab");
			break;
		case "Nerd":
			this.SwitchHats("Hats/tally_hat_nerd_prefab");
			break;
		case "Ninja":
			this.SwitchHats("Hats/tally_hat_ninja_prefab");
			this.CritterRenderer.material = (Resources.Load("Hats/Materials/tally_hat_ninja_mat") as Material);
			break;
		case "Tophat":
			this.SwitchHats("Hats/tally_hat_tophat_prefab");
			break;
		case "Viking":
			this.SwitchHats("Hats/tally_hat_viking_prefab");
			break;
		case "Winged":
			this.SwitchHats("Hats/tally_hat_winged_prefab");
			break;
		case "Ninjette":
			this.SwitchHats("Hats/tally_hat_ninjette_prefab");
			break;
		case "Brutus":
			this.SwitchHats("Hats/tally_hat_brutus_prefab");
			break;
		case "Santa":
			this.SwitchHats("Hats/tally_hat_santa_prefab");
			break;
		case "Pirate":
			this.SwitchHats("Hats/tally_hat_pirate_prefab");
			break;
        case "Goggles":
            this.SwitchHats("Hats/tally_hat_nvg_prefab");
            break;
		}
    }

    /// <summary>
    /// Replaces Helmet with an instance of the prefab at path, copying position, rotation, parent
    /// and name, then destroys the old object and keeps the new one so a later swap replaces it in
    /// turn. Does nothing when Helmet is unset.
    /// </summary>
    private void SwitchHats(string path)
    {
        if (this.Helmet != null)
        {
            GameObject HelmetModel = UnityEngine.Object.Instantiate((GameObject)Resources.Load(path)) as GameObject;
            if (HelmetModel != null)
            {
                HelmetModel.transform.position = this.Helmet.transform.position;
                HelmetModel.transform.rotation = this.Helmet.transform.rotation;
                HelmetModel.transform.parent = this.Helmet.transform.parent;
                HelmetModel.name = this.Helmet.name;
                UnityEngine.Object.Destroy(this.Helmet.gameObject);
                this.Helmet = HelmetModel;
            }
        }
    }
}
