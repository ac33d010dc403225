/*
 * Variant of LoadingController360 whose 360 ad player receives the scene colliders set in the
 * inspector; all other behaviour is inherited.
 */
using UnityEngine;

namespace weltaRex
{
    public class LoadingController360_GearVR : LoadingController360
    {
        public Collider[] sceneObjectColliders;

        internal override LoadingADPlayer360Video GetADPlayer360Video()
        {
            return new LoadingADPlayer360Video_GearVR(){ sceneObjectColliders = sceneObjectColliders};
        }
    }
}
