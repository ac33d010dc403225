/*
 * Wraps a Java-side 3D model entry of an ad and forwards each getter to the held object over JNI.
 * Counts and indexed getters work in pairs: read a count, then fetch items 0 to count-1. The
 * indexed getters return null rather than throwing when the Java call fails, and also when it
 * returns null.
 */
using UnityEngine;

namespace weltaRex
{
    public class AD3DModel
    {
        AndroidJavaObject javaObject;
        /// <summary>
        /// Returns null for a null Java object, so the indexed getters below pass a missing item
        /// through as null.
        /// </summary>
        internal static AD3DModel CreateInstance(AndroidJavaObject javaObject)
        {
            if (javaObject == null)
            {
                return null;
            }
            return new AD3DModel(javaObject);
        }
        
        private AD3DModel(AndroidJavaObject javaObject)
        {
            this.javaObject = javaObject;
        }
        
        public string GetURL()
        {
            return javaObject.Call<string>("getURL");
        }
        public int GetAnimationCount()
        {
            return javaObject.Call<int>("getAnimationCount");
        }
        /// <summary>
        /// Any exception from the Java call, for example from an index the Java side rejects, is
        /// swallowed and yields null. The extra-event and extra-asset getters below do the same.
        /// </summary>
        public AD3DModelAnimation GetAnimation(int index)
        {
            try
            {
                return AD3DModelAnimation.CreateInstance(javaObject.Call<AndroidJavaObject>("getAnimation", index));
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        public string GetOnClick()
        {
            return javaObject.Call<string>("getOnClick");
        }
        public int GetExtraEventCount()
        {
            return javaObject.Call<int>("getExtraEventCount");
        }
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
        public int GetExtraAssetCount()
        {
            return javaObject.Call<int>("getExtraAssetCount");
        }
        public ADExtraAsset GetExtraAsset(int index)
        {
            try
            {
                return ADExtraAsset.CreateInstance(javaObject.Call<AndroidJavaObject>("getExtraAsset", index));
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
