/*
 * Wraps a Java event object and exposes its name and action, each read from Java on every call.
 * CreateInstance returns null for a null object.
 */
using UnityEngine;

namespace weltaRex
{
	public class ADExtraEvent
	{
		private AndroidJavaObject javaObject;

		internal static ADExtraEvent CreateInstance(AndroidJavaObject javaObject)
		{
			if (javaObject == null)
			{
				return null;
			}
			else
			{
				return new ADExtraEvent(javaObject);
			}
		}
		private ADExtraEvent(AndroidJavaObject javaObject)
		{
			this.javaObject = javaObject;
		}

		public string GetName()
		{
			return javaObject.Call<string>("getName");
		}
		public string GetAction()
		{
			return javaObject.Call<string>("getAction");
		}
	}
}
