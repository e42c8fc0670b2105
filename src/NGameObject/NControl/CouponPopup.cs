/*
 * Holds the coupon entry popup's widgets and mirrors typed text into the field-level coupon popup
 * state. CancelButton is registered for back navigation.
 */
using Logic;
using NGameObject.NControl;
using NGameObject.NObject;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class CouponPopup : IControl
    {
        public GameObject InputPopup;

        public CUIButton SubmitButton;

        public CUIButton CancelButton;

        public CUIButton InputButton;

        public CUIText InputText;

        public GameObject DefaultMessage;

        public int MaxMessageLength = 50;

        public GameObject SuccessPopup;

        public CUIButton BtnConfirm;

        public bool MaxMessageLengthFlag;

        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }

        /// <summary>
        /// Shows the placeholder only for null or empty text. The text is stored in the field state
        /// before the label is updated.
        /// </summary>
        public void SetMessage(string text)
        {
            DefaultMessage.SetActive(false);
            if (string.IsNullOrEmpty(text))
            {
                DefaultMessage.SetActive(true);
            }

            NObject.Static.Instance.Field.CouponPopup.Text = text;
            this.InputText.SetText(text);
        }
    }
}
