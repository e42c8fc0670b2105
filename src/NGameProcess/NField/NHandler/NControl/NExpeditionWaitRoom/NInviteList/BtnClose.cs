/*
 * Closes the wait room's invite popup on release by calling InvitePopup.Close on the control
 * reached through the field singleton.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NInviteList
{
    /// <summary>
    /// 닫기 버튼
    /// </summary>
    public class BtnClose : NBase.NObject.IHandler
    {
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
            NGameObject.NControl.ExpeditionWaitRoom controlObject = NGameObject.NObject.Static.Instance.Field.ExpeditionWaitRoom.Control;
            controlObject.InvitePopup.Close();
        }
    }
}
