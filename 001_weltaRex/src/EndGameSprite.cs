/*
 * Shows one AD as a selectable card (title, price, rating star and a downloaded image) and
 * re-raises pointer and button input as events that carry this sprite. Start caches the RawImage's
 * initial texture and blanks the fields, so SetAD must come after Start or its title, price and
 * rating are reset. SetAD fills the fields and starts a download that replaces the cached texture.
 * A null RawImage texture stands for a playing video: ShowVideo sets it, and HideVideo puts the
 * cached image back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace weltaRex
{
	/// <summary>
	/// End game sprite.
	/// </summary>
	public class EndGameSprite : MonoBehaviour 
	{
		/// <summary>
		/// The focus animator.
		/// </summary>
		public Animator 	focusAnimator;

		/// <summary>
		/// The text of AD title
		/// </summary>
		public Text 		titleText;

		/// <summary>
		/// The price of AD
		/// </summary>
		public Text 		priceText;

		public RawImage 	rawImage;
		public Animator 	videoLoadingAnimator;

		/// <summary>
		/// The image of AD rating star.
		/// </summary>
		public Image 		starImage;

		/// <summary>
		/// The button for link to company page.
		/// </summary>
		public Button 		tagButton;

		public VideoVisionTrackingBase videoVisionTracking;

		/// <summary>
		/// Image the RawImage returns to when no video is shown; it starts as the scene's texture
		/// and is replaced by the downloaded image.
		/// </summary>
		private Texture originalTextureOfRawImage;

		/// <summary>
		/// Created once at 1x1 and reused, so later downloads load into the same texture instead of
		/// allocating a new one.
		/// </summary>
		private Texture2D downloadedTexture;

		public event System.Action<EndGameSprite> PointerEntered;
		public event System.Action<EndGameSprite> PointerExited;
		public event System.Action<EndGameSprite> VideoScaleButtonClicked;
		public event System.Action<EndGameSprite> TagButtonClicked;

		private AD ad = null;

		private void Start()
		{
			originalTextureOfRawImage = rawImage.texture;

			SetTitle (" ");
			HidePriceText ();
			SetRating (0);
			Utils.HideButton (tagButton);
		}

		public void SetAD(AD ad)
		{
			this.ad = ad;

			SetTitle (ad.GetTitle ());
			ShowPriceText ();
			SetImage (ad.GetImage ().GetURL ());
			SetRating ((int)ad.GetRating ());
		}

		public AD GetAD()
		{
			return ad;
		}

		public void Focus()
		{
			focusAnimator.SetBool ("isFocused", true);
		}

		public void Unfocus()
		{
			focusAnimator.SetBool ("isFocused", false);
		}

		public void ShowVideo()
		{
			rawImage.texture = null;
		}

		public void HideVideo()
		{
			rawImage.texture = originalTextureOfRawImage;
		}

		public void ShowVideoLoading()
		{
			videoLoadingAnimator.SetBool ("isLoading", true);
		}

		public void HideVideoLoading()
		{
			videoLoadingAnimator.SetBool ("isLoading", false);
		}

		public void OnPointerEnter()
		{
			if (PointerEntered != null) {
				PointerEntered (this);
			}				
		}

		public void OnPointerExit()
		{
			if (PointerExited != null) {
				PointerExited (this);
			}
		}

		public void OnClickVideoScaleButton()
		{
			if (VideoScaleButtonClicked != null) {
				VideoScaleButtonClicked (this);
			}
		}

		public void OnClickTagButton()
		{
			if (TagButtonClicked != null) {
				TagButtonClicked (this);
			}
		}
			

		private void SetTitle(string title)
		{
			titleText.text = title;
		}

		private void HidePriceText()
		{
			priceText.enabled = false;
		}

		private void ShowPriceText()
		{
			priceText.enabled = true;
		}

		private void SetImage(string url)
		{
			StartCoroutine (DoSetImage (url));
		}
			
		private void SetRating(int rating)
		{
			// Ratings outside 0 to 5 keep the previous star sprite; SetAD truncates a rating such
			// as 4.7 to 4 before it gets here.
			if (rating >= 0 && rating <= 5) {
				starImage.sprite = ResourceManager.GetStarSprite (rating);
			}
		}


		private IEnumerator DoSetImage(string url)
		{
			using (WWW www = new WWW(url)) {
				yield return www;

				if (string.IsNullOrEmpty (www.error)) {
					if (downloadedTexture == null) {
						downloadedTexture = new Texture2D (1, 1);
					}
					www.LoadImageIntoTexture (downloadedTexture);
					originalTextureOfRawImage = (Texture)downloadedTexture;

					// A null texture means ShowVideo is active, so the new image is only cached
					// and appears when HideVideo restores it.
					if (rawImage.texture != null) {
						rawImage.texture = originalTextureOfRawImage;
					}
				} else {
					ADLogger.Instance.E ("failed to download sprite image," + www.error);
				}
			}
		}
	}
}
