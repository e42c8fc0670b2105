namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using NGameProcess.NField.NFunction.NUI;
    using UIBase.NComponent;

    /// <summary>
    /// 귓속말 보낼수없다
    /// </summary>
    public class WhisperDisable : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public WhisperDisable()
        {
        }

        // 이벤트 핸들러들 모임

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
            // A whisper is not available here, so this only shows the reason key from Temp.Key.
            string NotifyKey = (string)Static.Instance.Temp.Key;
            if (!string.IsNullOrEmpty(NotifyKey))
            {
                SystemMessage.Notify(NotifyKey);
                return;
            }
        }
    }
}
