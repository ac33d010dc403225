/*
 * Thin wrapper over a Java animation object whose only exposed value, its name, is read from Java
 * on every call. CreateInstance returns null instead of wrapping a null object.
 */
using UnityEngine;

namespace weltaRex
{
	public class AD3DModelAnimation
	{
		private AndroidJavaObject javaObject;

		internal static AD3DModelAnimation CreateInstance(AndroidJavaObject javaObject)
		{
			if (javaObject == null)
			{
				return null;
			}
			else
			{
				return new AD3DModelAnimation(javaObject);
			}
		}
		private AD3DModelAnimation(AndroidJavaObject javaObject)
		{
			this.javaObject = javaObject;
		}

		public string GetName()
		{
			return javaObject.Call<string>("getName");
		}
	}
}
