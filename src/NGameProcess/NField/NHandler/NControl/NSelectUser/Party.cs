/*
 * Sends a party invite for the user shown in the popup, passing both the control's CharNo and
 * CharName.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using NGameObject;
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NUserList;
    using Static = NGameObject.NObject.Static;

    /// <summary>
    /// 파티초대
    /// </summary>
    public class Party : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public Party()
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
            NGameObject.NControl.SelectUser objectControl = Static.Instance.Field.SelectUser.Control;
            // Unlike the guild invite, no membership or capacity check is made here before
            // sending.
            UserList.PartyInviteSend(objectControl.CharNo, objectControl.CharName);
        }
    }
}
