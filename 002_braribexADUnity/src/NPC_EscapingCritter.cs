/*
 * Drives a critter that runs toward the object tagged FinishPoint and removes itself when it
 * arrives. Each AI tick first prunes its attacker list. Then, if it is not busy and gameplay is
 * active, it chooses the run, scared run or scared idle animation according to whether it has
 * arrived and whether anything is still attacking it. Die, Burn, Melt and Slice are alternative
 * death paths that share the HasDied flag, so only the first one to run plays its sound and effect
 * and schedules destruction two seconds later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class NPC_EscapingCritter : CECharacter
{

    public GameObject CachedModel;
    public Renderer CachedCritterRenderer;

    public AudioClip sDeath;
    public AudioClip sBurned;
    public AudioClip sSliced;

    public GameObject MeltingCritterPrefab;
    public GameObject SlicedCritterPrefab;

    public override void OnInitialized()
    {
        base.OnInitialized();
        ObeysAnimationStates = false;
        SetFaction("Team1");
        ActivateAI(0.2f);
        CachedModel.GetComponent<Animation>().Play("idle");
        // The global seed is bumped before the draw; range lies between 0 and 0.1 and shrinks the
        // model uniformly, e.g. 0.05 gives a scale of 0.95 on every axis.
        UnityEngine.Random.seed++;
        float range = UnityEngine.Random.Range(0.0f, 0.1f);
        CachedModel.transform.localScale = new Vector3(1f - range, 1f - range, 1f - range);

        // A FinishPoint-tagged object must exist in the scene, otherwise FindGameObjectWithTag
        // returns null and this line throws.
        Vector3 FinishPoint = GameObject.FindGameObjectWithTag("FinishPoint").transform.position;
        SetDestination(FinishPoint);
    }

    public override void OnWaypointReached()
    {
        base.OnWaypointReached();
    }

    public override void OnDestinationReached()
    {
        base.OnDestinationReached();
        // Arrival at the finish point removes the critter at once, with no delay.
        UnityEngine.Object.Destroy(gameObject);
    }

    public override void OnAITick()
    {
        base.OnAITick();

        // In stealth or disguise the attacker list is emptied outright; otherwise only entries
        // whose objects were destroyed, which compare equal to null, are removed.
        if(csGameManager.Player.StealthMode || csGameManager.Player.DisguiseMode)
        {
            Assailants.Clear();
        }
        else
        {
            // Removal happens in a second pass because changing Assailants inside its own foreach
            // would throw.
            List<CECharacter> deadAssailants = new List<CECharacter>();
            foreach(CECharacter character in Assailants)
            {
                if(character==null)
                {
                    deadAssailants.Add(character);
                }
            }
            foreach(CECharacter character in deadAssailants)
            {
                Assailants.Remove(character);
            }
        }

        //If we're not busy with an action, keep running towards the finish point.
        if(!Encumbered() && csGameManager.GameplayActive)
        {
            if (AtDestination==false)
            {
                Speed = RunSpeed;
                // Speed was just set to RunSpeed, so the multiplier comes out at 1 for any nonzero
                // RunSpeed and both run clips play at normal speed.
                float multiplier = Speed / RunSpeed;
                CachedModel.GetComponent<Animation>()["run"].speed = multiplier;
                CachedModel.GetComponent<Animation>()["scared_run"].speed = multiplier;
                // Any attacker left after the pruning above switches the critter to the scared
                // run.
                if(Assailants.Count>0)
                {
                    CachedModel.GetComponent<Animation>().Play("scared_run");
                }
                else
                {
                    CachedModel.GetComponent<Animation>().Play("run");
                }
            }
            else
            {
                Speed = 0f;
                CachedModel.GetComponent<Animation>().Play("scared_idle");
            }
        }

    }


    public override void OnStatModified(string theStat, float byAmount)
    {
        base.OnStatModified(theStat, byAmount);
    }

    public override void OnDestroyed()
    {
        base.OnDestroyed();
    }

    public override void OnEnterFrame()
    {
        base.OnEnterFrame();
    }

    public override void Die()
    {
        // HasDied makes the four death paths exclusive: whichever runs first wins and later calls
        // do nothing. Unlike Burn, Melt and Slice, Die does not call the base method.
        if(!HasDied)
        {
            csGameManager.PlaySound(sDeath, Vector3.zero);
            HasDied = true;
            Speed = 0f;
            CachedModel.GetComponent<Animation>().Play("death");
            UnityEngine.Object.Destroy(gameObject, 2.0f);
        }

    }

    public override void Burn()
    {
        base.Burn();
        if(!HasDied)
        {
            HasDied = true;
            Speed = 0f;
            // Tints the material dark grey (0.2 on each colour channel, full alpha) to show the
            // burn.
            CachedCritterRenderer.material.color = new Color(0.2f,0.2f,0.2f,1f);
            CachedModel.GetComponent<Animation>().Play("burned");
            csGameManager.PlaySound(sBurned, Vector3.zero);
            UnityEngine.Object.Destroy(gameObject, 2.0f);
        }
    }

    public override void Melt()
    {
        base.Melt();
        if(!HasDied)
        {
            HasDied = true;
            Speed = 0f;
            // The live renderer is hidden and the prefab copy takes the critter's position and
            // scale, parented under CachedTransform so it moves with it.
            CachedCritterRenderer.enabled = false;
            GameObject newCritter = (GameObject)UnityEngine.Object.Instantiate(MeltingCritterPrefab);
            newCritter.transform.position = CachedTransform.position;
            newCritter.transform.localScale = CachedTransform.localScale;
            newCritter.transform.parent = CachedTransform;

            Transform[] meltingCritterChildren = newCritter.GetComponentsInChildren<Transform>();
            // Any child named helmet in the spawned copy is hidden; such a child without a
            // Renderer would make this line throw.
            foreach(Transform child in meltingCritterChildren)
            {
                if(child.name == "helmet")
                {
                    child.GetComponent<Renderer>().enabled = false;
                }
            }
            csGameManager.PlaySound(sDeath, Vector3.zero);
            UnityEngine.Object.Destroy(gameObject, 2.0f);
        }
    }

    public override void Slice()
    {
        base.Slice();
        if(!HasDied)
        {
            HasDied = true;
            Speed = 0f;
            // Same replacement as Melt, using the sliced prefab and the sliced sound.
            CachedCritterRenderer.enabled = false;
            GameObject newCritter = (GameObject)UnityEngine.Object.Instantiate(SlicedCritterPrefab);
            newCritter.transform.position = CachedTransform.position;
            newCritter.transform.localScale = CachedTransform.localScale;
            newCritter.transform.parent = CachedTransform;

            Transform[] meltingCritterChildren = newCritter.GetComponentsInChildren<Transform>();
            foreach(Transform child in meltingCritterChildren)
            {
                if(child.name == "helmet")
                {
                    child.GetComponent<Renderer>().enabled = false;
                }
            }
            csGameManager.PlaySound(sSliced, Vector3.zero);
            UnityEngine.Object.Destroy(gameObject, 2.0f);
        }
    }

}
