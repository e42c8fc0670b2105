namespace NGameObject.NControl.NStarforceTransmission
{
    /// <summary>
    /// 강화 초기화 결과 팝업 컨트롤입니다.
    /// </summary>
    public class ResultPopup : IControl
    {
        #region Method

        /// <summary>
        /// 컨트롤의 백 버튼을 설정합니다.
        /// </summary>
        public override void SetBackButton()
        {
        }

        #endregion
    }
}
