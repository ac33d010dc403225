/*
 * Adds the ad's width and height, 4 by 3 by default.
 */
using UnityEngine;

namespace weltaRex
{
    public abstract class ExpandADUpdaterBase : OutterADSceneUpdaterBase
    {
        public float Width = 4.0f;
        public float Height = 3.0f;
	}
}
