/*
 * Wraps a Java campaign object and forwards each getter to the Java method with the matching name.
 * CreateInstance returns null for a null object.
 */
using UnityEngine;
using System;

namespace weltaRex
{
	public class ADCampaign
	{
		private AndroidJavaObject javaObject;

		internal static ADCampaign CreateInstance(AndroidJavaObject javaObject)
		{
			if (javaObject == null)
			{
				return null;
			}
			else
			{
				return new ADCampaign(javaObject);
			}
		}
		private ADCampaign(AndroidJavaObject javaObject)
		{
			this.javaObject = javaObject;
		}

		public string GetID()
		{
			return javaObject.Call<string>("getID");
		}
		public string GetAppID()
		{
			return javaObject.Call<string>("getAppID");
		}
		public string GetDomain()
		{
			return javaObject.Call<string>("getDomain");
		}
		/// <summary>
		/// Any failure while reading the Java enum or its integer yields AD_CAMPAIGN_TYPE_UNKNOWN
		/// instead of an exception. Otherwise the integer is cast directly, so both enums must
		/// share their numbering.
		/// </summary>
		public ADCampaignType GetType()
		{
			try
			{
				using (var jobj = javaObject.Call<AndroidJavaObject>("getType"))
				{
					return (ADCampaignType)jobj.Call<int>("getValue");
				}
			}
			catch (Exception ) {
				return ADCampaignType.AD_CAMPAIGN_TYPE_UNKNOWN;
			}
		}
		public string GetURL()
		{
			return javaObject.Call<string>("getURL");
		}
		public bool GetWO()
		{
			return javaObject.Call<bool>("getWO");
		}
	}
}
