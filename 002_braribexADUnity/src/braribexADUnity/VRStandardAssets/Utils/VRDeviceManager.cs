/*
 * Keeps one VR manager that survives scene loads and switches VR on when it wakes. The first
 * instance to wake, or the first one found by the Instance getter, becomes the shared static
 * instance and is marked to persist. A later copy destroys its own game object, but Destroy takes
 * effect at the end of the frame, so SetupVR still runs from that copy's Awake too.
 */
using UnityEngine;
using UnityEngine.VR;

namespace braribexADUnity.VRStandardAssets.Utils
{
    /// <summary>
    /// Main dependency for a scene. This prevents the need for having the more
    /// common components (ex. DeviceManager) in every scene.
    /// </summary>
    public class VRDeviceManager : MonoBehaviour
    {
        /// <summary>
        /// Singleton instance used to fetch public variables and methods regardless of scene.
        /// </summary>
        public static VRDeviceManager Instance
        {
            get
            {
                // Runs only when the getter is read before any Awake; the lookup needs a manager
                // in the loaded scene, since its game object is used at once.
                if(s_Instance == null)
                {
                    s_Instance = FindObjectOfType<VRDeviceManager>();
                    DontDestroyOnLoad(s_Instance.gameObject);
                }

                return s_Instance;
            }
        }

        [SerializeField]
        float m_RenderScale = 1.4f;
        /// <summary>
        /// Cache off the singleton class's instance.
        /// </summary>
        void Awake()
        {
            if(s_Instance == null)
            {
                s_Instance = this;
                DontDestroyOnLoad(this);
            }
            else if(this != s_Instance)
            {
                // Removes the whole duplicate object, not just this component, so the scene keeps
                // a single manager.
                Destroy(gameObject);
            }

            SetupVR();
        }

        /// <summary>
        /// Enables VR.
        /// </summary>
        void SetupVR()
        {
            VRSettings.enabled = true;
        }
        /// <summary>
        /// Cached singleton instance.
        /// </summary>
        static VRDeviceManager s_Instance;
    }
}
