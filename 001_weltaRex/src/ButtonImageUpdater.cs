/*
 * Swaps the sprite on this object's Image to follow pointer state: the four public pointer methods
 * set or clear the enter and down flags, and each one then picks the sprite again, with a press
 * outranking a hover.
 */
using UnityEngine;
using UnityEngine.UI;

namespace weltaRex
{
    public class ButtonImageUpdater : MonoBehaviour
    {
        public Sprite normal;
        public Sprite click;
        public Sprite hover;
        private Image image;
        private bool isDown;
        private bool isEnter;

        void Start()
        {
            image = gameObject.GetComponent<Image>();
            UpdateImage();
        }

        public void OnPointerEnter()
        {
            isEnter = true;
            UpdateImage();
        }

        public void OnPointerExit()
        {
            isEnter = false;
            UpdateImage();
        }

        public void OnPointerDown()
        {
            isDown = true;
            UpdateImage();
        }

        public void OnPointerUp()
        {
            isDown = false;
            UpdateImage();
        }

        /// <summary>
        /// Pressed wins over hovered, so a button held down with the pointer over it shows click,
        /// and it shows hover only once released.
        /// </summary>
        private void UpdateImage()
        {
            if (isDown)
            {
                image.sprite = click;
            }
            else if (isEnter)
            {
                image.sprite = hover;
            }
            else
            {
                image.sprite = normal;
            }
        }
    }
}
