/*
 * Keeps the start button's collider in step with the button, enabled only while the panel is
 * visible and loading has completed.
 */
using UnityEngine;

namespace weltaRex
{
    public class ControllerLeftPanel_GearVR : ControllerLeftPanel
    {
        public Collider gameStartButtonCollider;
        protected override void Refresh()
        {
            base.Refresh();
            if(this.isVisible)
            {
                this.gameStartButtonCollider.enabled = this.isLoadingCompleted;
            }
            else
            {
                this.gameStartButtonCollider.enabled = false;
            }
        }
    }
}
