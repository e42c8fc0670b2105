/*
 * Purchase popup that can hide its visible part and then close itself. HideVisible deactivates
 * VisibleSet and records the local server time. LateUpdate then closes the popup through the
 * static PurchasePopup function once VisibleSet has been inactive in the hierarchy for at least
 * five seconds, as long as the static popup reference is set.
 */
namespace NGameObject.NControl
{
    using System;
    using UnityEngine;
    using UIBase;
    using UIBase.NComponent;
    using NGameProcess.NField.NFunction;

    public class PurchasePopup : IControl
    {
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
        public CUIButton RegulationButton;
        public CUIText ValueText;
        public GameObject VisibleSet;

        private DateTime hideTime;

        #region virtual

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CancelButton);
        }

        #endregion

        #region implement

        public void HideVisible()
        {
            VisibleSet.SetActive(false);
            this.hideTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
        }

        #endregion

        #region private: method

        private void LateUpdate()
        {
            if (NObject.NStatic.Static.Instance.PurchasePopup == null)
            {
                return;
            }

            // activeInHierarchy is also false when a parent is inactive, so a hidden parent starts
            // the countdown too.
            if (VisibleSet.activeInHierarchy)
            {
                return;
            }

            // If VisibleSet is inactive without HideVisible having run, hideTime is DateTime's
            // default value, so the difference already exceeds five seconds and the popup closes
            // on the next LateUpdate.
            var diff = Swift.Infra.Clock.Static.ServerTime.LocalTime() - this.hideTime;
            if (5.0 > diff.TotalSeconds)
            {
                return;
            }

            NGameProcess.NStatic.NFunction.PurchasePopup.Close();
        }

        #endregion
    }
}
