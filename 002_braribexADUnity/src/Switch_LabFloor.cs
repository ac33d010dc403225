/*
 * Floor switch that swaps which of two plane renderers is visible each time it is activated,
 * starting from the state chosen by DefaultsToOn. Every hit is tracked and repeat hits are tracked
 * separately. Only the first hit counts toward the switches-hit achievement.
 */
using UnityEngine;

public class Switch_LabFloor : CESwitch
{
    public MeshRenderer TogglePlaneOff;
    public MeshRenderer TogglePlaneOn;
    bool HitOnce;
    bool hasBeenHit;
    public bool DefaultsToOn = false;

    public override void OnActivate(GameObject source)
    {
        base.OnActivate(source);
        csGameManager.TrackEvent("Total Switches Hit", true);
        // HitOnce and hasBeenHit are both set on the first hit: HitOnce drives the repeat-hit
        // event, and hasBeenHit drives the one-time achievement count.
        if (this.HitOnce == true)
        {
            csGameManager.TrackEvent("Total Switches Hit More Than Once", true);
        }
        else
        {
            this.HitOnce = true;
        }
        if (!hasBeenHit)
        {
            hasBeenHit = true;
            AchievementsManager.CheckForAchievement("SwitchesHit", ++csGameManager.SwitchesHit);
        }

        // The current state is read from TogglePlaneOff alone, and the two planes are always set
        // as a pair.
        if (this.TogglePlaneOff.enabled == true)
        {
            this.TogglePlaneOff.enabled = false;
            this.TogglePlaneOn.enabled = true;
        }
        else
        {
            this.TogglePlaneOff.enabled = true;
            this.TogglePlaneOn.enabled = false;
        }
        
    }

    public override void OnInitialized()
    {
        base.OnInitialized();
        if (this.DefaultsToOn)
        {
            this.TogglePlaneOff.enabled = false;
            this.TogglePlaneOn.enabled = true;
        }
        else
        {
            this.TogglePlaneOff.enabled = true;
            this.TogglePlaneOn.enabled = false;
        }
    }

    public override void OnDestroyed()
    {
        base.OnDestroyed();
    }

    public override void OnEnterFrame()
    {
        base.OnEnterFrame();
    }
}
