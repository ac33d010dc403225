/*
 * Trail marker pickup that acts only on its first activation, destroying its child objects. An
 * ordinary marker then removes itself. A prologue completion marker instead runs a coroutine that
 * records the crystal, ends gameplay and plays a hold-up animation; after three seconds it raises
 * the training count and completes the prologue level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrailMarkerScript : CEPickup
{
    public List<GameObject> Children;
    public bool IsPrologueCompletionMarker;
    public Transform HoldUpTarget;
    public GameObject GrabParticle;
    private bool HasActivated;

    public override void OnActivate(GameObject source)
    {
        if (!HasActivated)
        {
            // Set before the player check, so the first activation from any source uses up the
            // marker, even when the source is not the player.
            HasActivated = true;

            if (this.sActivate != null)
            {
                csGameManager.PlaySound(this.sActivate, Vector3.zero, 0.5f);
            }

            CEPlayer ply = source.gameObject.GetComponent<CEPlayer>();
            if (ply != null)
            {
                foreach (GameObject obj in this.Children)
                {
                    Destroy(obj);
                }

                if (IsPrologueCompletionMarker)
                {
                    // Trigger handling for prologue completion.
                    StartCoroutine("HoldItUp");
                }
                else
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }

    IEnumerator HoldItUp()
    {
        // The saved key is CLP followed by the prologue level; a stored 1 means this level's
        // crystal was already counted, so the count rises only once per level.
        string nm = "CLP" + csGameManager.CurrentPrologueLevel;

        if (PlayerPrefs.HasKey(nm) && PlayerPrefs.GetInt(nm) == 1)
        {
            Debug.Log("Crystal[" + nm + "]: already acquired.");
        }
        else
        {
            PlayerPrefs.SetInt(nm, 1);
            // currentCrystal is kept as a string, so it is parsed, incremented and written back.
            xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal)+1).ToString();
            Debug.Log("Crystal[" + nm + "]: Acquired!");
        }

        csGameManager.GameplayEnded = true;
        csGameManager.GameplayActive = false;

        // The particle is placed 2 units from the hold-up target toward the camera and parented to
        // the target, so it follows the target.
        GameObject prt = Instantiate(this.GrabParticle) as GameObject;
        Vector3 dir = (Camera.main.transform.position - this.HoldUpTarget.position).normalized;
        prt.transform.position = this.HoldUpTarget.position + (dir * 2f);
        prt.transform.parent = this.HoldUpTarget;

        csGameManager.Player.DoTriforceAnim(this.HoldUpTarget);

        PrologueHUD.DisableActiveTooltip();

        MeshRenderer rend = this.gameObject.GetComponentInChildren<MeshRenderer>();

        if (rend != null)
        {
            rend.enabled = false;
        }

        // The three second wait lets the hold-up animation play before the level is completed.
        yield return new WaitForSeconds(3);

        Debug.Log("Training Num ++");

        xmStartTabPanel.trainingNum++;

        // Storing the count keeps training progress for later sessions.
        PlayerPrefs.SetInt("TrainingNum", xmStartTabPanel.trainingNum);

        csGameManager.PrologueLevelCompleted();
    }
}
