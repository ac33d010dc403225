/*
 * Drives a rescued critter that follows the player. Each AI tick it prunes its attacker list,
 * matches the player's speed plus bonus, heads for the player's position and sets the Animator's
 * run parameter to 1 or 0. All four death paths are skipped while the player's MightyMuckActive
 * flag is set. Otherwise the first one to run lowers the maze's rescued count, calls
 * CheckMission(6), counts a lost critter and destroys the object two seconds later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class NPC_RescuedCritter : CECharacter
{
    public GameObject CachedModel;
    public Renderer CachedCritterRenderer;

    public AudioClip sSink;
    public AudioClip sDeath;
    public AudioClip sBurned;
    public AudioClip sSliced;

    public GameObject SlicedCritterPrefab;

    public GameObject pZap;
    public Transform ZapBone;

    public Animation buddyAnimation;

    public Animator y_animator;

    public override void OnInitialized()
    {
        base.OnInitialized();
        ObeysAnimationStates = false;
        SetFaction("Team1");
        ActivateAI(0.0f);
        y_animator.Play("idle");
        UnityEngine.Random.seed++;
        float range = UnityEngine.Random.Range(0.0f, 0.1f);

        // The counter is raised before use, so if it starts at 0 the first critter gets leeways of
        // (1 + 1) × 1.2 = 2.4 and the second 3.6, each later one stopping farther out.
        csGameManager.RescuedCritters++;

        WaypointLeeway = ((csGameManager.RescuedCritters + 1) * 1.2f);
        CompletionLeeway = ((csGameManager.RescuedCritters + 1) * 1.2f);
    }

    public override void OnWaypointReached()
    {
        base.OnWaypointReached();
    }

    public override void OnDestinationReached()
    {
        base.OnDestinationReached();
    }

    public override void OnAITick()
    {
        base.OnAITick();

        // Same pruning as the escaping critter: cleared outright in stealth or disguise, otherwise
        // destroyed entries are removed in a second pass so the list is not changed during its own
        // foreach.
        if(csGameManager.Player.StealthMode || csGameManager.Player.DisguiseMode)
        {
            Assailants.Clear();
        }
        else
        {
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

        // Refreshed every tick so the critter keeps pace with the player even when the player's
        // speed or bonus changes.
        RunSpeed = csGameManager.Player.Speed+ csGameManager.Player.BonusSpeed;

        //If we're not busy with an action, follow the player.
        if(!Encumbered() && csGameManager.GameplayActive)
        {
            // The destination is reset to the player's current position on each tick, so the
            // critter keeps up with a moving player.
            SetDestination(csGameManager.Player.CachedTransform.position);
            if (AtDestination==false)
            {
                Speed = RunSpeed;
                float multiplier = Speed / RunSpeed;
                y_animator.SetInteger("run",1);

            }
            else
            {
                Speed = 0f;
                y_animator.SetInteger("run", 0);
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
        // While MightyMuckActive is set, none of the four death paths does anything.
        if(!HasDied && !csGameManager.Player.MightyMuckActive)
        {
            AudioManager.m_Instabce.death.Play();
            // Each death path undoes one rescue and has the maze controller check mission 6 again
            // straight away.
            MazeController.m_Instance.buddiesRescued--;
            MazeController.m_Instance.CheckMission(6);
            csGameManager.PlaySound(sDeath, Vector3.zero);
            HasDied = true;
            csGameManager.LostCritters++;
            Speed = 0f;
            y_animator.Play("die");
            UnityEngine.Object.Destroy(gameObject, 2.0f);
        }

    }

    public override void Burn()
    {
        base.Burn();
        if(!HasDied && !csGameManager.Player.MightyMuckActive)
        {
            AudioManager.m_Instabce.death.Play();
            MazeController.m_Instance.buddiesRescued--;
            MazeController.m_Instance.CheckMission(6);
            csGameManager.LostCritters++;
            HasDied = true;
            Speed = 0f;
            CachedCritterRenderer.material.color = new Color(0.2f,0.2f,0.2f,1f);
            y_animator.Play("die");
            csGameManager.PlaySound(sBurned, Vector3.zero);
            UnityEngine.Object.Destroy(gameObject, 2.0f);
        }
    }

    public override void Melt()
    {
        base.Melt();
        if(!HasDied && !csGameManager.Player.MightyMuckActive)
        {
            AudioManager.m_Instabce.death.Play();
            MazeController.m_Instance.buddiesRescued--;
            MazeController.m_Instance.CheckMission(6);
            csGameManager.LostCritters++;
            HasDied = true;
            Speed = 0f;
            y_animator.Play("die");
            // Melt plays the sink sound at 0.7 volume rather than a death sound.
            csGameManager.PlaySound(sSink, Vector3.zero,0.7f);
            UnityEngine.Object.Destroy(gameObject, 2.0f);
        }
    }

    public override void Slice()
    {
        base.Slice();
        if(!HasDied && !csGameManager.Player.MightyMuckActive)
        {
            MazeController.m_Instance.buddiesRescued--;
            MazeController.m_Instance.CheckMission(6);
            csGameManager.LostCritters++;
            HasDied = true;
            Speed = 0f;
            y_animator.Play("die");
            // Slice spawns the zap effect at ZapBone, copying its position and rotation and
            // parenting it there, and unlike the other paths plays no AudioManager death sound.
            GameObject electric = (GameObject)UnityEngine.Object.Instantiate(pZap);
            electric.transform.position = ZapBone.position;
            electric.transform.rotation = ZapBone.rotation;
            electric.transform.parent = ZapBone;
            csGameManager.PlaySound(sSliced, Vector3.zero);
            UnityEngine.Object.Destroy(gameObject, 2.0f);
        }
    }

}
