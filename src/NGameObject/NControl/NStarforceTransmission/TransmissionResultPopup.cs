namespace NGameObject.NControl.NStarforceTransmission
{
    /// <summary>
    /// 전이결과
    /// </summary>
    public class TransmissionResultPopup : IControl
    {
        #region External

        /// <summary>
        /// 확인 버튼을 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIButton ButtonConfirm = null;

        /// <summary>
        /// 파괴된 장비 아이콘 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIItemIcon IconFrom = null;

        /// <summary>
        /// 강화 결과 장비 아이콘 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIItemIcon IconTo = null;

        #endregion

        #region Method

        /// <summary>
        /// 컨트롤의 백 버튼을 설정합니다.
        /// </summary>
        public override void SetBackButton()
        {
            // The device back button is mapped to confirm, because confirming is the only way this
            // result popup is dismissed.
            StackBackButton.Push(this.ButtonConfirm);
        }

        #endregion
    }
}
