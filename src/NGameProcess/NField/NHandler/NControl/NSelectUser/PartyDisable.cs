/*
 * Shows why a party invite is unavailable, using the notice key held by UIBase's Temp object when
 * it is a non-empty string.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using NGameProcess.NField.NFunction.NUI;
    using UIBase.NComponent;

    /// <summary>
    /// 파티초대 할수없다.
    /// </summary>
    public class PartyDisable : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public PartyDisable()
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
            // Null is skipped after the cast; any non-string object in Key makes the cast throw.
            string NotifyKey = (string)Static.Instance.Temp.Key;
            if (!string.IsNullOrEmpty(NotifyKey))
            {
                SystemMessage.Notify(NotifyKey);
                return;
            }
        }
    }
}
