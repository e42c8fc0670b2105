/*
 * Sends a friend invite for the character shown in the user popup, using the CharNo held by its
 * control.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using NGameObject;
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NUserList;
    using Static = NGameObject.NObject.Static;

    /// <summary>
    /// 친구초대
    /// </summary>
    public class Friend : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public Friend()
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
            // Static here is the alias for NGameObject.NObject.Static; this assumes the SelectUser
            // popup is loaded.
            NGameObject.NControl.SelectUser objectControl = Static.Instance.Field.SelectUser.Control;
            UserList.FriendInviteSend(objectControl.CharNo);
        }
    }
}
