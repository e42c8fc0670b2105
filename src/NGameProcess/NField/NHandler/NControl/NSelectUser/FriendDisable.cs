/*
 * Explains why a friend invite is unavailable: the notice key stored on UIBase's Temp object is
 * shown when it is a non-empty string.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using NGameProcess.NField.NFunction.NUI;
    using UIBase.NComponent;

    /// <summary>
    /// 친구초대 할수없다.
    /// </summary>
    public class FriendDisable : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public FriendDisable()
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
            // The cast lets null through, which is then skipped, but throws if Key holds a
            // non-string object.
            string NotifyKey = (string)Static.Instance.Temp.Key;
            if (!string.IsNullOrEmpty(NotifyKey))
            {
                SystemMessage.Notify(NotifyKey);
                return;
            }
        }
    }
}
