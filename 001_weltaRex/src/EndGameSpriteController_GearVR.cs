using UnityEngine;

namespace weltaRex
{
	/// <summary>
	/// End game sprite controller serie unit.
	/// </summary>
	public class EndGameSpriteController_GearVR : EndGameSpriteController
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
