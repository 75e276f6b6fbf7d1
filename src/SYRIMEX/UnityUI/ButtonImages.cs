/*
 * Swaps the button's Image sprite to match the pointer state. Start picks the disabled or normal
 * sprite once from Button.interactable, and the pointer handlers switch between hovered, pressed
 * and normal only while the button is interactable. A missing sprite logs a warning and leaves the
 * current one in place.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SYRIMEX.UnityUI
{
    /// <summary>
    /// Purpose of this script is to replace the way buttons work in Unity 3D, in which you can colour
    /// them or use animations, but still allow you to set pictures in place of each click state
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ButtonImages : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
    {

        public Sprite normal;
        public Sprite hovered;
        public Sprite pressed;
        public Sprite disabled;
        /// <summary>
        /// Both are cached in Start, so the pointer handlers and the public state methods expect
        /// Start to have run first.
        /// </summary>
        private Button button;
        private Image buttonImage;

        private void Start()
        {
            button = GetComponent<Button>();
            buttonImage = GetComponent<Image>();

            // Checked only here; if interactable changes later, nothing in this component switches
            // to or from the disabled sprite.
            if (!button.interactable)
            {
                if (disabled != null)
                    buttonImage.sprite = disabled;
                else
                    Debug.LogWarning(gameObject.name + ": No image for disabled-state set.");
            }
            else
            {
                if (normal != null)
                    buttonImage.sprite = normal;
                else
                    Debug.LogWarning(gameObject.name + ": No image for normal-state set.");
            }
        }

        /// <summary>
        /// Hovered, Pressed and Normal are public, and calling them directly skips the interactable
        /// check the pointer handlers make.
        /// </summary>
        public void Hovered()
        {
            if (hovered != null)
                buttonImage.sprite = hovered;
            else
                Debug.LogWarning(gameObject.name + ": No image for hover-state set.");
        }

        public void Pressed()
        {
            if (pressed != null)
                buttonImage.sprite = pressed;
            else
                Debug.LogWarning(gameObject.name + ": No image for pressed-state set.");
        }

        public void Normal()
        {
            if (normal != null)
                buttonImage.sprite = normal;
            else
                Debug.LogWarning(gameObject.name + ": No image for normal-state set.");
        }

        #region IPointerEnterHandler implementation

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (button.interactable)
                Hovered();
        }

        #endregion

        #region IPointerExitHandler implementation

        public void OnPointerExit(PointerEventData eventData)
        {
            if (button.interactable)
                Normal();
        }

        #endregion

        public void OnPointerDown(PointerEventData eventData)
        {
            if (button.interactable)
                Pressed();
        }

        /// <summary>
        /// Release returns to the normal sprite even if the pointer is still over the button;
        /// hovered reappears only on the next pointer enter.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (button.interactable)
                Normal();
        }
    }
}
