/*
 * Tags every listed canvas as EventCanvas at Start; that tag must exist in the project's tag list.
 */
using UnityEngine;

namespace weltaRex
{
    public class WaveVREventCanvasEnabler : MonoBehaviour
    {
        public Canvas[] eventCanvases;

        void Start()
        {
            foreach (Canvas eventCanvas in eventCanvases)
            {
                eventCanvas.tag = "EventCanvas";
            }
        }
    }
}
