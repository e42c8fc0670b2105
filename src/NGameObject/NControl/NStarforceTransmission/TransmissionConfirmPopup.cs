namespace NGameObject.NControl.NStarforceTransmission
{
    /// <summary>
    /// 전이확인모달창
    /// </summary>
    public class TransmissionConfirmPopup : IControl
    {
        #region External

        /// <summary>
        /// 확인 버튼을 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIButton ButtonConfirm = null;

        /// <summary>
        /// 취소 버튼을 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIButton ButtonCancel = null;

        #endregion

        #region Method

        /// <summary>
        /// 컨트롤의 백 버튼을 설정합니다.
        /// </summary>
        public override void SetBackButton()
        {
            // The device back button is mapped to cancel, so backing out of this popup dismisses
            // it without confirming the transfer.
            StackBackButton.Push(this.ButtonCancel);
        }

        #endregion
    }
}
