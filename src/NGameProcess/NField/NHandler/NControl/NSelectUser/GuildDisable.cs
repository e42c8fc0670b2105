/*
 * Tells the user why a guild invite can't be made by showing the notice key found on UIBase's Temp
 * object, if it is a non-empty string.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using NGameProcess.NField.NFunction.NUI;
    using UIBase.NComponent;

    /// <summary>
    /// 길드초대 할수없다.
    /// </summary>
    public class GuildDisable : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public GuildDisable()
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
            // A null key passes the cast and is skipped; a non-string Key makes the cast throw.
            string NotifyKey = (string)Static.Instance.Temp.Key;
            if (!string.IsNullOrEmpty(NotifyKey))
            {
                SystemMessage.Notify(NotifyKey);
                return;
            }
        }
    }
}
