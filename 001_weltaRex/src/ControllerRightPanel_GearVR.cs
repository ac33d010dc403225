/*
 * Enables the skip button's collider whenever the panel is visible, even before activation; base
 * Refresh decides interactability.
 */
using UnityEngine;

namespace weltaRex
{
    public class ControllerRightPanel_GearVR : ControllerRightPanel
    {
        public Collider skipADButtonCollider;
        protected override void Refresh()
        {
            base.Refresh();
            if(this.isVisible)
            {
                this.skipADButtonCollider.enabled = true;
            }
            else
            {
                this.skipADButtonCollider.enabled = false;
            }
        }
    }
}
