using UnityEngine;

// implementation of loading AD for single video, 360video and ad with 3d objects in GearVR

// 2017/03/17, foundation step 0, focus on single video first
// 2017/03/30, foundation step 1, add support of GearVR

namespace weltaRex
{
    public class ExpandADSceneController_GearVR : ExpandADSceneController
    {
        public Collider[] sceneObjectColliders;

        internal override LoadingADPlayer360Video GetADPlayer360Video()
        {
            return new LoadingADPlayer360Video_GearVR
            {
                sceneObjectColliders = this.sceneObjectColliders
            };
        }
    }
}
