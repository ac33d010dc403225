/*
 * Wraps a Java asset object and exposes its name and URL, each read from Java on every call.
 * CreateInstance returns null for a null object.
 */
using UnityEngine;

namespace weltaRex
{
	public class ADExtraAsset
	{
		private AndroidJavaObject javaObject;

		internal static ADExtraAsset CreateInstance(AndroidJavaObject javaObject)
		{
			if (javaObject == null)
			{
				return null;
			}
			else
			{
				return new ADExtraAsset(javaObject);
			}
		}
		private ADExtraAsset(AndroidJavaObject javaObject)
		{
			this.javaObject = javaObject;
		}

		public string GetName()
		{
			return javaObject.Call<string>("getName");
		}
		public string GetURL()
		{
			return javaObject.Call<string>("getURL");
		}
	}
}
