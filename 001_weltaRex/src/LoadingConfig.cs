/*
 * Inspector settings for the loading flow: ad and position IDs, the first scene's name and the
 * game details the loading canvas shows; Start adds a UserDataCollector and hands it AppVersion.
 */
using UnityEngine;

namespace weltaRex
{
    public class LoadingConfig : MonoBehaviour
    {
        public string AD_ID;
        public string Position_ID;
        public Sprite AppImage;
        public string FirstSceneName;
        public string AppTitle = "Game Title";
        public string AppProvider = "Game Studio";
        public string AppRelease = "15 Jun, 2016 Released";
        public string AppVersion = "1.0";

        internal static LoadingConfig Instance;
        /// <summary>
        /// Each construction replaces the static Instance, so other code reads the most recently
        /// created config.
        /// </summary>
        private LoadingConfig()
        {
            Instance = this;
        }

        void Start()
        {
            UserDataCollector userDataCollector = gameObject.AddComponent<UserDataCollector>();
            userDataCollector.appVersion = AppVersion;
        }
    }
}
