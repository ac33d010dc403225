/*
 * Inspector-set ad ID, position ID and next scene name; Awake stores the latest instance in static
 * Instance.
 */
using UnityEngine;

namespace weltaRex
{
	public class EndGameConfig : MonoBehaviour
    {
        public string AD_ID;
        public string Position_ID;
        public string NextSceneName;

        internal static EndGameConfig Instance;

        private EndGameConfig()
        {
        }

        private void Awake()
        {
            Instance = this;
        }
	}
}
