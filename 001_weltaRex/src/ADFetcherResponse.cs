/*
 * Wraps a Java-side fetch response so C# can read its error, ad count and ads, each getter
 * forwarding one JNI call to the held object.
 */
using UnityEngine;

namespace weltaRex
{
    public class ADFetcherResponse
    {
        AndroidJavaObject javaObject;
        /// <summary>
        /// A null Java object gives a null wrapper, so a caller gets null rather than a wrapper
        /// whose every call would fail.
        /// </summary>
        internal static ADFetcherResponse CreateInstance(AndroidJavaObject javaObject)
        {
            if (javaObject == null)
            {
                return null;
            }
            return new ADFetcherResponse(javaObject);
        }
        
        private ADFetcherResponse(AndroidJavaObject javaObject)
        {
            this.javaObject = javaObject;
        }
        
        public int GetID()
        {
            return javaObject.Call<int>("getID");
        }
        /// <summary>
        /// Any exception while reading the error falls back to the unknown type rather than
        /// throwing. That includes a null error object, whose Call throws inside the try.
        /// </summary>
        public ADFetcherErrorType GetError()
        {
            try
            {
                using (AndroidJavaObject error = javaObject.Call<AndroidJavaObject>("getError"))
                {
                    return (ADFetcherErrorType)error.Call<int>("getValue");
                }
            }
            catch (System.Exception)
            {
                return ADFetcherErrorType.ADFETCHER_ERROR_TYPE_UNKNOWN;
            }
        }
        public int GetADCount()
        {
            return javaObject.Call<int>("getADCount");
        }
        /// <summary>
        /// Any exception from the Java call yields null, which VideoPlacementUpdater checks before
        /// using the ad.
        /// </summary>
        public AD GetAD(int index)
        {
            try
            {
                return AD.CreateInstance(javaObject.Call<AndroidJavaObject>("getAD", index));
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
