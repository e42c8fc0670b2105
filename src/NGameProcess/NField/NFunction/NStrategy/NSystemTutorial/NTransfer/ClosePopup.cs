namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NTransfer
{
    using NGameObject.NControl;
    using NGameObject.NObject;

    /// <summary>
    /// 이동 정보 팝업을 닫는 전략
    /// </summary>
    public class ClosePopup : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Transfer_ClosePopup"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            var field = Static.Instance.Field;
            if(null == field.Transfer || null == field.Transfer.Control) { return; }

            // The info popup is only deactivated here; no other transfer state is changed.
            field.Transfer.Control.InfoPopup.gameObject.SetActive(false);
        }
    }
}
