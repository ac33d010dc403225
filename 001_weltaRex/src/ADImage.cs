/*
 * Wraps a Java-side ad image (URL, pixel size, click action, extra events), forwarding each getter
 * over JNI to the held object.
 */
using UnityEngine;

namespace weltaRex
{
    public class ADImage
    {
        AndroidJavaObject javaObject;
        /// <summary>
        /// Returns null for a null Java object, which is how ADVideo.GetCover can report a missing
        /// cover to VideoPlacementUpdater.
        /// </summary>
        internal static ADImage CreateInstance(AndroidJavaObject javaObject)
        {
            if (javaObject == null)
            {
                return null;
            }
            return new ADImage(javaObject);
        }
        
        private ADImage(AndroidJavaObject javaObject)
        {
            this.javaObject = javaObject;
        }
        
        public string GetURL()
        {
            return javaObject.Call<string>("getURL");
        }
        public int GetWidth()
        {
            return javaObject.Call<int>("getWidth");
        }
        
        public int GetHeight()
        {
            return javaObject.Call<int>("getHeight");
        }
        
        public string GetOnClick()
        {
            return javaObject.Call<string>("getOnClick");
        }
        
        public int GetExtraEventCount()
        {
            return javaObject.Call<int>("getExtraEventCount");
        }

        /// <summary>
        /// Any exception from the Java call yields null instead of propagating.
        /// </summary>
        public ADExtraEvent GetExtraEvent(int index)
        {
            try
            {
                return ADExtraEvent.CreateInstance(javaObject.Call<AndroidJavaObject>("getExtraEvent", index));
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
