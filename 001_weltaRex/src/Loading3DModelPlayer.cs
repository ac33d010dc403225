using UnityEngine;

namespace weltaRex
{
	/// <summary>
	/// View base for playing 3Dmodel loading animation
	/// </summary>
	public abstract class Loading3DModelPlayer : MonoBehaviour 
	{
		/// <summary>
		///  define behaviors when play
		/// </summary>
		public abstract void Play(string[] parameters);

		/// <summary>
		/// Determines whether this instance is triggered.
		/// </summary>
		/// <returns><c>true</c> if this instance is triggered; otherwise, <c>false</c>.</returns>
		public abstract bool IsTriggered();
	}
}
