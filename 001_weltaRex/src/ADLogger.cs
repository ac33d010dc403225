/*
 * Forwards log lines at five levels to a Java logger singleton over JNI.
 */
using UnityEngine;

namespace weltaRex
{
    internal class ADLogger
    {
        private static readonly ADLogger instance = new ADLogger();

        public static ADLogger Instance
        {
            get
            {
                return instance;
            }
        }

        private AndroidJavaObject javaObject;

        /// <summary>
        /// Created through the static readonly initializer the first time the class is used, so
        /// every log call shares one Java Logger instance from getInstance.
        /// </summary>
        private ADLogger()
        {
            using (AndroidJavaClass adLoggerJavaClass = new AndroidJavaClass("com.braribex.ad.common.Logger"))
            {
                javaObject = adLoggerJavaClass.CallStatic<AndroidJavaObject>("getInstance");
            }
        }

        public void D(string log)
        {
            javaObject.Call("d", log);
        }
        
        public void V(string log)
        {
            javaObject.Call("v", log);
        }

        public void I(string log)
        {
            javaObject.Call("i", log);
        }

        public void E(string log)
        {
            javaObject.Call("e", log);
        }

        public void W(string log)
        {
            javaObject.Call("w", log);
        }
    }
}
