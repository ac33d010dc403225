/*
 * Wraps a Java-side ad object so Unity code can read its fields and fire its tracking events.
 * Simple getters forward straight to the Java method of the same name. Getters for nested objects
 * pass the Java result to that type's CreateInstance and turn any exception into null, so callers
 * check for null instead of catching. The Fire methods only forward to Java, and getJavaObject
 * hands the wrapped object back so ADController.HandleADPlayed can pass it to Java again.
 */
using UnityEngine;
using System;
using System.Net.Sockets;

namespace weltaRex
{
	public class AD
	{
		private AndroidJavaObject javaObject;

		/// <summary>
		/// This is the only way to build an AD. A null Java object gives null instead of a wrapper,
		/// which lets the nested getters and GetChildAD return null when Java has nothing to give.
		/// </summary>
		internal static AD CreateInstance(AndroidJavaObject javaObject)
		{
			if (javaObject == null)
			{
				return null;
			}
			else
			{
				return new AD(javaObject);
			}
		}
		private AD(AndroidJavaObject javaObject)
		{
			this.javaObject = javaObject;
		}

		public string GetTitle()
		{
			return javaObject.Call<string>("getTitle");
		}
		public string GetSubtitle()
		{
			return javaObject.Call<string>("getSubtitle");
		}
		public string GetBody()
		{
			return javaObject.Call<string>("getBody");
		}
		public string GetCTA()
		{
			return javaObject.Call<string>("getCTA");
		}
		/// <summary>
		/// The Java call returns an enum object, and its getValue integer is cast to ADType, so
		/// both sides must keep the same numbering. The using block disposes the temporary Java
		/// reference. Unlike the nested-object getters, this method does not catch exceptions.
		/// </summary>
		public ADType GetADType()
		{
			using (var jobj = javaObject.Call<AndroidJavaObject>("getADType"))
			{
				return (ADType)jobj.Call<int>("getValue");
			}
		}
		public float GetRating()
		{
			return javaObject.Call<float>("getRating");
		}
		public ADImage GetIcon()
		{
			// A failing Java call or wrap and a missing icon both come back as null.
			try
			{
				return ADImage.CreateInstance(javaObject.Call<AndroidJavaObject>("getIcon"));
			}
			catch (Exception ) {
				return null;
			}
		}
		public ADImage GetImage()
		{
			try
			{
				return ADImage.CreateInstance(javaObject.Call<AndroidJavaObject>("getImage"));
			}
			catch (Exception ) {
				return null;
			}
		}
		public ADVideo GetVideo()
		{
			try
			{
				return ADVideo.CreateInstance(javaObject.Call<AndroidJavaObject>("getVideo"));
			}
			catch (Exception ) {
				return null;
			}
		}
		public ADCampaign GetCampaign()
		{
			try
			{
				return ADCampaign.CreateInstance(javaObject.Call<AndroidJavaObject>("getCampaign"));
			}
			catch (Exception ) {
				return null;
			}
		}
		public string GetTargetURL()
		{
			return javaObject.Call<string>("getTargetURL");
		}
		public AD3DModel Get3DModel()
		{
			try
			{
				return AD3DModel.CreateInstance(javaObject.Call<AndroidJavaObject>("get3DModel"));
			}
			catch (Exception ) {
				return null;
			}
		}


		public ADImpressionTracker GetImpressionTracker()
		{
			try
			{
				return ADImpressionTracker.CreateInstance(javaObject.Call<AndroidJavaObject>("getImpressionTracker"));
			}
			catch (Exception ) {
				return null;
			}
		}
		public ADTracker GetClickTracker()
		{
			try
			{
				return ADTracker.CreateInstance(javaObject.Call<AndroidJavaObject>("getClickTracker"));
			}
			catch (Exception ) {
				return null;
			}
		}
		public VideoADTracker GetVideoADTracker()
		{
			try
			{
				return VideoADTracker.CreateInstance(javaObject.Call<AndroidJavaObject>("getVideoADTracker"));
			}
			catch (Exception ) {
				return null;
			}
		}
		public ThreeDModelADTracker Get3DModelADTracker()
		{
			try
			{
				return ThreeDModelADTracker.CreateInstance(javaObject.Call<AndroidJavaObject>("get3DModelADTracker"));
			}
			catch (Exception ) {
				return null;
			}
		}



		/// <summary>
		/// The key is passed to Java unchanged. A missing child or a failing call yields null
		/// through the same factory used for top-level ads.
		/// </summary>
		public AD GetChildAD(string key)
		{
			try
			{
				return CreateInstance(javaObject.Call<AndroidJavaObject>("getChildAD", key));
			}
			catch (Exception ) {
				return null;
			}
		}


		public void FireImpressionStartedTracking()
		{
			javaObject.Call("fireImpressionStartedTracking");
		}
		public void FireImpressionCompletedTracking()
		{
			javaObject.Call("fireImpressionCompletedTracking");
		}
		public void FireClickTracking()
		{
			javaObject.Call("fireClickTracking");
		}

		public void FireVideoStartedTracking()
		{
			javaObject.Call("fireVideoStartedTracking");
		}
		public void FireVideoCompletedTracking()
		{
			javaObject.Call("fireVideoCompletedTracking");
		}

		/// <summary>
		/// This side does no range check on index; it goes to Java as is.
		/// </summary>
		public void FireVideoPercentageTracking(int index)
		{
			javaObject.Call("fireVideoPercentageTracking", index);
		}
		public void FireVideoActionTracking(int index)
		{
			javaObject.Call("fireVideoActionTracking", index);
		}
		public void FireVideoDurationTracking(int index)
		{
			javaObject.Call("fireVideoDurationTracking", index);
		}
		public void Fire3DModelStartedTracking()
		{
			javaObject.Call("fire3DModelStartedTracking");
		}
		public void Fire3DModelCompletedTracking()
		{
			javaObject.Call("fire3DModelCompletedTracking");
		}
		public void Fire3DModelSkipTracking()
		{
			javaObject.Call("fire3DModelSkipTracking");
		}
		public void Fire3DModelDurationTracking()
		{
			javaObject.Call("fire3DModelDurationTracking");
		}
		public void Fire3DModelEngagementTracking()
		{
			javaObject.Call("fire3DModelEngagementTracking");
		}
		public void Fire3DModelFocusTracking()
		{
			javaObject.Call("fire3DModelFocusTracking");
		}


		/// <summary>
		/// Internal, so only code in this assembly, such as ADController.HandleADPlayed, can reach
		/// the raw Java object.
		/// </summary>
		internal AndroidJavaObject getJavaObject()
		{
			return javaObject; 
		}




	}
}
