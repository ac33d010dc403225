using UnityEngine;
using UnityEngine.UI;

namespace weltaRex
{
	/// <summary>
	/// End game video screen.
	/// </summary>
	public class EndGameVideoScreen : MonoBehaviour 
	{
		/// <summary>
		/// The canvases.
		/// </summary>
		public Canvas[] canvases;

		/// <summary>
		/// The raw image for video.
		/// </summary>
		public RawImage rawImage;

		/// <summary>
		/// The progress image.
		/// </summary>
		public Image progressImage;

		/// <summary>
		/// The current time text.
		/// </summary>
		public Text currentTimeText;

		/// <summary>
		/// The total time text.
		/// </summary>
		public Text totalTimeText;

		/// <summary>
		/// The game title text.
		/// </summary>
		public Text gameTitleText;

		/// <summary>
		/// The video loading animator.
		/// </summary>
		public Animator videoLoadingAnimator;

		/// <summary>
		/// The tag button.
		/// </summary>
		public Button tagButton;

		public VideoVisionTrackingBase videoVisionTracking;

		/// <summary>
		/// The color space.
		/// </summary>
		public ColorSpace colorSpace = ColorSpace.Linear;

		/// <summary>
		/// Whether this instance is visible.
		/// </summary>
		private bool isVisible = true;

		/// <summary>
		/// The progress image scale vector.
		/// </summary>
		private Vector3 progressImageScale = new Vector3 (0, 1, 1);

		/// <summary>
		/// Occurs when tag button clicked.
		/// </summary>
		public event System.Action TagButtonClicked;

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			Utils.HideButton (tagButton);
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
		/// Sets the game title.
		/// </summary>
		/// <param name="gameTitle">Game title.</param>
		public void SetGameTitle(string gameTitle)
		{
			gameTitleText.text = gameTitle;
		}

		/// <summary>
		/// Updates the video progress.
		/// </summary>
		/// <param name="currentTime">Current time.</param>
		/// <param name="totalTime">Total time.</param>
		public void UpdateVideoProgress(float currentTime, float totalTime)
		{
			progressImageScale.x = (totalTime > 0) ? (currentTime / totalTime) : 0;
			progressImage.rectTransform.localScale = progressImageScale;

			currentTimeText.text = string.Format("{0:d2}:{1:d2}", (int)(currentTime/60), (int)(currentTime%60));
			totalTimeText.text = string.Format("{0:d2}:{1:d2}", (int)(totalTime/60), (int)(totalTime%60));
		}

		/// <summary>
		/// Shows the video loading.
		/// </summary>
		public void ShowVideoLoading()
		{
			videoLoadingAnimator.SetBool ("isLoading", true);
		}

		/// <summary>
		/// Hides the video loading.
		/// </summary>
		public void HideVideoLoading()
		{
			videoLoadingAnimator.SetBool ("isLoading", false);
		}

		/// <summary>
		/// Raises the tag button clicked event.
		/// </summary>
		public void OnClickTagButton()
		{
			if (isVisible == true) {
				NotifyTagButtonClicked ();
			}
		}

		/// <summary>
		/// Notify the tag button clicked.
		/// </summary>
		private void NotifyTagButtonClicked()
		{
			if (TagButtonClicked != null) {
				TagButtonClicked ();
			}
		}
	}
}
