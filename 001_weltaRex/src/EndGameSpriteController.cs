using UnityEngine;

namespace weltaRex
{
	/// <summary>
	/// End game sprite controller serie unit.
	/// use to control 3 EndGameSprite. 
	/// set focus to move, notify focus changed or request playing video
	/// </summary>
	public class EndGameSpriteController : MonoBehaviour 
	{
		/// <summary>
		/// The canvases.
		/// </summary>
		public Canvas[] canvases;

		/// <summary>
		/// The left sprite.
		/// </summary>
		public EndGameSprite leftSprite;

		/// <summary>
		/// The middle sprite.
		/// </summary>
		public EndGameSprite middleSprite;

		/// <summary>
		/// The right sprite.
		/// </summary>
		public EndGameSprite rightSprite;

		protected bool isVisible = true;

		private EndGameSprite lastFocusSprite = null;

        /// <summary>
        /// Occurs when focus changed.
        /// </summary>
        public event System.Action<EndGameSprite> FocusChanged;

		/// <summary>
		/// Occurs when video scale button clicked.
		/// </summary>
		public event System.Action<EndGameSprite> VideoScaleButtonClicked;

		/// <summary>
		/// Occurs when tag button clicked.
		/// </summary>
		public event System.Action<EndGameSprite> TagButtonClicked;

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			AddSprite (leftSprite);
			AddSprite (middleSprite);
			AddSprite (rightSprite);
		}

		/// <summary>
		/// Sets the ad.
		/// </summary>
		/// <param name="leftSpriteAD">Left sprite A.</param>
		/// <param name="middleSpriteAD">Middle sprite A.</param>
		/// <param name="rightSpriteAD">Right sprite A.</param>
		public void SetAD(AD leftSpriteAD, AD middleSpriteAD, AD rightSpriteAD)
		{
			leftSprite.SetAD (leftSpriteAD);
			middleSprite.SetAD (middleSpriteAD);
			rightSprite.SetAD (rightSpriteAD);
		}

		/// <summary>
		/// Hide this instance.
		/// </summary>
		public virtual void Hide()
		{
			isVisible = false;
			foreach (var canvas in canvases) {
				canvas.enabled = false;
			}
		}

		/// <summary>
		/// Show this instance.
		/// </summary>
		public virtual void Show()
		{
			isVisible = true;
			foreach (var canvas in canvases) {
				canvas.enabled = true;
			}
		}

		/// <summary>
		/// Clears the focus.
		/// </summary>
		public  void ClearFocus()
		{
			if (lastFocusSprite != null) {
				lastFocusSprite.Unfocus ();
				lastFocusSprite = null;
			}
		}

		/// <summary>
		/// Hides all sprite videos.
		/// </summary>
		public void HideAllVideo()
		{
			leftSprite.HideVideo ();
			middleSprite.HideVideo ();
			rightSprite.HideVideo ();
		}

		/// <summary>
		/// Hides all sprite video loadings.
		/// </summary>
		public void HideAllVideoLoading()
		{
			leftSprite.HideVideoLoading ();
			middleSprite.HideVideoLoading ();
			rightSprite.HideVideoLoading ();
		}

		/// <summary>
		/// Adds the sprite.
		/// </summary>
		/// <param name="sprite">Sprite.</param>
		private void AddSprite(EndGameSprite sprite)
		{
			sprite.PointerEntered += Sprite_PointerEntered;
			sprite.PointerExited += Sprite_PointerExited;
			sprite.VideoScaleButtonClicked += Sprite_VideoScaleButtonClicked;
			sprite.TagButtonClicked += Sprite_TagButtonClicked;
		}

		private void Sprite_PointerEntered(EndGameSprite sprite)
		{
			RefreshFocusSprite (sprite);
		}

		private void Sprite_PointerExited(EndGameSprite sprite)
		{
			RefreshFocusSprite (null);
		}

		private void Sprite_VideoScaleButtonClicked(EndGameSprite sprite)
		{
			if (isVisible == true) {
				NotifyVideoScaleButtonClicked (sprite);
			}
		}

		private void Sprite_TagButtonClicked(EndGameSprite sprite)
		{
			if (isVisible == true) {
				NotifyTagButtonClicked (sprite);
			}
		}

		/// <summary>
		/// Refreshs the focus sprite.
		/// </summary>
		/// <param name="focusSprite">Focus sprite.</param>
		private void RefreshFocusSprite(EndGameSprite focusSprite)
		{
			if (isVisible == false) {
				return;
			}

			if (lastFocusSprite != focusSprite) {
				if (lastFocusSprite != null) {
					lastFocusSprite.Unfocus ();
				}
				if (focusSprite != null) {
					focusSprite.Focus ();
				}

				lastFocusSprite = focusSprite;
				NotifyFocusChanged ((EndGameSprite)lastFocusSprite);
			}
		}

        /// <summary>
        /// Notify the focus changed.
        /// </summary>
		private void NotifyFocusChanged(EndGameSprite sprite)
        {
            if (FocusChanged != null)
            {
				FocusChanged(sprite);
            }
        }

		/// <summary>
		/// Notify the video scale button clicked.
		/// </summary>
		/// <param name="sprite">Sprite.</param>
		private void NotifyVideoScaleButtonClicked(EndGameSprite sprite)
		{
			if (VideoScaleButtonClicked != null) {
				VideoScaleButtonClicked (sprite);
			}
		}

		/// <summary>
		/// Notify the tag button clicked.
		/// </summary>
		/// <param name="sprite">Sprite.</param>
		private void NotifyTagButtonClicked(EndGameSprite sprite)
		{
			if (TagButtonClicked != null) {
				TagButtonClicked (sprite);
			}
		}
	}
}
