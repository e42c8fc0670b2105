namespace NGameProcess.NField.NHandler.NControl.NStaminaPopup
{
    /// <summary>
    /// 피로도 팝업 - 피로도 충전
    /// </summary>
    public class Purchase : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public Purchase()
        {
        }

        #endregion

        #region IHandler

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // 서버로 피로도 충전 요청
            Logic.NPerform.NGame.NUser.QA_PurchaseStamina.Send();
        }

        #endregion
    }
}
