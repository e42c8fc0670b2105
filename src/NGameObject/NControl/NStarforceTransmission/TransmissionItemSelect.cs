namespace NGameObject.NControl.NStarforceTransmission
{
    /// <summary>
    /// 아이템 선택팝업
    /// </summary>
    public class TransmissionItemSelect : IControl
    {
        #region External

        /// <summary>
        /// 닫기 버튼을 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIButton CloseButton = null;

        /// <summary>
        /// 아이템리스트 목록을 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIListNew List = null;

        /// <summary>
        /// 빈 메시지를 얻거나 설정합니다.
        /// </summary>
        public UIBase.NComponent.CUIText DescEmpty = null;

        #endregion

        #region Method

        /// <summary>
        /// 컨트롤의 백 버튼을 설정합니다.
        /// </summary>
        public override void SetBackButton()
        {
            // The device back button is mapped to the close button, so backing out of the
            // selection list closes it without choosing any item.
            StackBackButton.Push(this.CloseButton);
        }

        #endregion
    }
}
