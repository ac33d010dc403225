/*
 * Wraps an Android Java video-ad object and reads its properties by calling the matching Java
 * getters through JNI. Each getter calls into Java every time and caches nothing. CreateInstance
 * returns null for a null Java object, so callers such as ExpandADInAppUpdater null-check the
 * result.
 */
using UnityEngine;
using System;

// ad xml video element

// 2017/03/30, foundation step 1, wrapper native code

namespace weltaRex
{
    public class ADVideo
    {
        /// <summary>
        /// Java-side object that every getter calls into. The private constructor sets it once, and
        /// it is never null because CreateInstance filters out null.
        /// </summary>
        private AndroidJavaObject javaObject;

        internal static ADVideo CreateInstance(AndroidJavaObject javaObject)
        {
            if (javaObject == null)
            {
                return null;
            }

            return new ADVideo(javaObject);
        }

        private ADVideo(AndroidJavaObject javaObject)
        {
            this.javaObject = javaObject;
        }

        public string GetVideoType()
        {
            return this.javaObject.Call<string>("getType");
        }

        public string GetURL()
        {
            return this.javaObject.Call<string>("getURL");
        }

        public int GetWidth()
        {
            return this.javaObject.Call<int>("getWidth");
        }

        public int GetHeight()
        {
            return this.javaObject.Call<int>("getHeight");
        }

        public float GetSkip()
        {
            return this.javaObject.Call<float>("getSkip");
        }

        public long GetSize()
        {
            return this.javaObject.Call<long>("getSize");
        }

        public float GetTime()
        {
            return this.javaObject.Call<float>("getTime");
        }

        public ADImage GetCover()
        {
            // Any exception from the Java call, such as a missing cover, is swallowed and reported
            // as null, the same as a null cover object.
            try
            {
                // maybe no parameter, during Call, may throw exception
                AndroidJavaObject javaObject = this.javaObject.Call<AndroidJavaObject>("getCover");
                return ADImage.CreateInstance(javaObject);
            }
            catch(Exception)
            {
                return null;
            }
        }
    }
}
