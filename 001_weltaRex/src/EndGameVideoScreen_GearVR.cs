using UnityEngine;

namespace weltaRex
{
	/// <summary>
	/// End game video screen.
	/// </summary>
	public class EndGameVideoScreen_GearVR : EndGameVideoScreen
	{
		/// <summary>
		/// The colliders.
		/// </summary>
		public Collider[] colliders;

		/// <summary>
		/// Hide this instance.
		/// </summary>
		public override void Hide()
		{
			base.Hide ();

			foreach (var collider in colliders) {
				collider.enabled = false;
			}
		}

		/// <summary>
		/// Show this instance.
		/// </summary>
		public override void Show()
		{
			base.Show ();

			foreach (var collider in colliders) {
				collider.enabled = true;
			}
		}
	}
}
