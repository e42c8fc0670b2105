/*
 * Opens the wait room's invite popup when the button is released, reaching the control through the
 * field singleton; press, long-press and hover are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom
{
    /// <summary>
    /// 초대 버튼
    /// </summary>
    public class BtnInvite : NBase.NObject.IHandler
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
            controlObject.InvitePopup.Open();
        }
    }
}
