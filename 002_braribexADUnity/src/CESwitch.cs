/*
 * Turns a trigger volume into a switch: while IsActive, a collider whose object carries a CEPlayer
 * component calls Activate with that object, and the remaining overrides only forward to the base
 * class.
 */
using UnityEngine;
using UnityEngine.UI;


public class CESwitch : REDirector
{

    private void OnTriggerEnter(Collider obj)
    {
        if(IsActive && obj.gameObject.GetComponent<CEPlayer>() != null)
        {
            Activate(obj.gameObject);
        }
    }

    public override void OnActivate(GameObject source)
    {
        base.OnActivate(source);
    }

    public override void OnInitialized()
    {
        base.OnInitialized();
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
