/*
 * Static helpers for Android and VR. They fetch the current Unity activity through JNI, hide or
 * show a UI button by disabling or enabling its components, and pick the running VR platform from
 * the loaded XR device name or a scene object.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;

namespace weltaRex
{
    internal class Utils 
    {
        public static AndroidJavaObject GetCurrentActivity()
        {
            // The using block disposes the class handle once the static field has been read; the
            // returned activity wrapper is left to the caller.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                return jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
        
	    public static void HideButton(UnityEngine.UI.Button button)
        {
            button.enabled              = false;
            
	        // GetComponentsInChildren also returns components on the button's own GameObject.
	        // Without the includeInactive argument it skips inactive children. The GameObjects
	        // stay active; only these components are switched off.
	        Image[] images              = button.GetComponentsInChildren<Image>();
	        if (images != null && 0 < images.Length)
	        {
	            for (Int32 i = 0; i < images.Length; i++)
	            {
	                images[i].enabled   = false;
	            }
	        }
	        
	        Text[] texts                = button.GetComponentsInChildren<Text>();
	        if (texts != null && 0 < texts.Length)
	        {
	            for (Int32 i = 0; i < texts.Length; i++)
	            {
	                texts[i].enabled    = false;
	            }
	        }
	    }

	    public static void ShowButton(UnityEngine.UI.Button button)
	    {
	        button.enabled              = true;
            
	        Image[] images              = button.GetComponentsInChildren<Image>();
	        if (images != null && 0 < images.Length)
	        {
	            for (Int32 i = 0; i < images.Length; i++)
	            {
	                images[i].enabled   = true;
	            }
	        }
	        
	        Text[] texts                = button.GetComponentsInChildren<Text>();
	        if (texts != null && 0 < texts.Length)
	        {
	            for (Int32 i = 0; i < texts.Length; i++)
	            {
	                texts[i].enabled    = true;
	            }
	        }
	    }
	    
	    public static VRPlatform GetVRPlatform()
	    {
	        String VRDeviceName     = GetVRDeviceName();

	        // The checks run in order and compare case-sensitively, so a name must match
	        // loadedDeviceName exactly. Only when none of the three names matches is the scene
	        // searched for a WaveVR object. An empty name falls through to that search and then to
	        // Unknown.
	        if (VRDeviceName.Equals(CARDBOARD_DEVICE_NAME))
	        {
	            return VRPlatform.CardBoard;
            }
	        else if (VRDeviceName.Equals(DAYDREAM_DEVICE_NAME))
	        {
	            return VRPlatform.DayDream;
	        }
	        else if (VRDeviceName.Equals(GEARVR_DEVICE_NAME))
	        {
	            return VRPlatform.GearVR;
	        }
	        else if (IsWaveVRExisting())
	        {
	            return VRPlatform.WaveVR;
	        }
	        else
	        {
	            return VRPlatform.Unknown;
	        }
	    }

	    private static String GetVRDeviceName()
	    {
	        // 5.6 : UnityEngine.VR.VREngine
	        // 2017.1 : UnityEngine.VR.VRSettings, 2017.2 : UnityEngine.XR.XRSettings
	        // DayDream Android can also choose daydream SDK by using Unity2017.1
            Type type           = Type.GetType("UnityEngine.VR.VRSettings, UnityEngine");
            // The older VRSettings type is tried first, and XRSettings only when it is not found.
            // The same public static loadedDeviceName property is then read by reflection from
            // whichever type was found.
            if (type == null)
            {
                type            = Type.GetType("UnityEngine.XR.XRSettings, UnityEngine");
            }

            if (type != null)
            {
                PropertyInfo property   = type.GetProperty("loadedDeviceName", BindingFlags.Static | BindingFlags.Public);
                if (property != null)
                {
                    return (String)property.GetValue(null, null);
                }
            }

	        // Reached when neither type nor the property was found; the empty string matches none
	        // of the platform names in GetVRPlatform.
	        return "";
	    }

	    private static bool IsWaveVRExisting()
	    {
	        // GameObject.Find matches by name and returns only active objects, so an inactive
	        // WaveVR object reports false.
	        return GameObject.Find(WAVEVR_DEVICE_NAME) != null;
	    }
	    
	    private static String CARDBOARD_DEVICE_NAME     = "cardboard";
	    private static String DAYDREAM_DEVICE_NAME      = "daydream";
        private static String GEARVR_DEVICE_NAME        = "Oculus";
        private const String  WAVEVR_DEVICE_NAME        = "WaveVR";
	}
}
