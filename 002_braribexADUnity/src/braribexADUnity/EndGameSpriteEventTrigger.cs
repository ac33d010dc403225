/*
 * Treats two interactive items as one hover area for the end-game sprite. Enter fires when the
 * gaze is over either item, and exit fires only when it is over neither. Over and out events just
 * set a flag. The next Update reads both items' IsOver and calls the sprite only when the combined
 * state changes.
 */
using UnityEngine;
using weltaRex;

namespace braribexADUnity
{
	public class EndGameSpriteEventTrigger : MonoBehaviour 
	{
		public EndGameSprite endGameSprite;
		public VRStandardAssets.Utils.VRInteractiveItem interactiveItem;
		public VRStandardAssets.Utils.VRInteractiveItem interactiveItemVideoScaleButton;

		private bool toCheckOverness;
		private bool isOver;

		void Start () 
		{
			interactiveItem.OnOver += InteractiveItem_OnOver;
			interactiveItem.OnOut += InteractiveItem_OnOut;

			interactiveItemVideoScaleButton.OnOver += InteractiveItemVideoScaleButton_OnOver;
			interactiveItemVideoScaleButton.OnOut += InteractiveItemVideoScaleButton_OnOut;
			interactiveItemVideoScaleButton.OnClick += InteractiveItemVideoScaleButton_OnClick;
		}

		void Update()
		{
			if(toCheckOverness)
			{
				toCheckOverness = false;

				// Moving straight from one item to the other keeps the combined state true, so no
				// exit-and-enter pair is sent.
				if(interactiveItem.IsOver || interactiveItemVideoScaleButton.IsOver)
				{
					if(!isOver)
					{
						isOver = true;
						endGameSprite.OnPointerEnter();
					}
				}
				else
				{
					if(isOver)
					{
						isOver = false;
						endGameSprite.OnPointerExit();
					}
				}
			}
		}

		void InteractiveItem_OnOver()
		{
			toCheckOverness = true;
		}

		void InteractiveItem_OnOut()
		{
			toCheckOverness = true;
		}

		void InteractiveItemVideoScaleButton_OnOver()
		{
			toCheckOverness = true;
		}

		void InteractiveItemVideoScaleButton_OnOut()
		{
			toCheckOverness = true;
		}

		void InteractiveItemVideoScaleButton_OnClick()
		{
			endGameSprite.OnClickVideoScaleButton();
		}
	}
}
