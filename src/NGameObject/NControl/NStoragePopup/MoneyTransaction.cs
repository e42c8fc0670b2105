/*
 * Holds only the scene references of a money-amount number pad, its value text and buttons, with
 * no behaviour of its own.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStoragePopup
{
    /// <summary>
    /// Number pad that picks how much money goes into or out of the storage.
    /// </summary>
    public class MoneyTransaction : MonoBehaviour
    {
        public CUIText MoneyValue;

        /// <summary>
        /// One public field per digit, so each button is assigned on its own in the Unity
        /// inspector.
        /// </summary>
        public CUIButton Number0Button;
        public CUIButton Number1Button;
        public CUIButton Number2Button;
        public CUIButton Number3Button;
        public CUIButton Number4Button;
        public CUIButton Number5Button;
        public CUIButton Number6Button;
        public CUIButton Number7Button;
        public CUIButton Number8Button;
        public CUIButton Number9Button;
        public CUIButton DeleteButton;
        /// <summary>
        /// Unlike the item pad, this pad has a half button besides delete and max.
        /// </summary>
        public CUIButton HalfButton;
        public CUIButton MaxButton;

        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
    }
}
