/*
 * Base MonoBehaviour holding the ad and position identifier strings, which ExpandADInSceneUpdater
 * trims before use.
 */
using UnityEngine;

namespace weltaRex
{
	public abstract class OutterADSceneUpdaterBase : MonoBehaviour
	{
        public string AD_ID = "";

		public string Position_ID = "";
	}
}
