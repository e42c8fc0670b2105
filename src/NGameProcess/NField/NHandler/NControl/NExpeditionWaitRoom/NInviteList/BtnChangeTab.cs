/*
 * Switches the invite popup to the tab whose number the UI left in the shared Temp.Key, passing it
 * to InvitePopup.ChangeTab.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NInviteList
{
    /// <summary>
    /// 친구/길드 탭으로 변경
    /// </summary>
    public class BtnChangeTab : NBase.NObject.IHandler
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
            // Key is unboxed to int before becoming a TabType, so it must hold a boxed int; any
            // other boxed type throws InvalidCastException.
            NGameObject.NControl.NExpeditionWaitRoom.InvitePopup.TabType tabType = (NGameObject.NControl.NExpeditionWaitRoom.InvitePopup.TabType)(int)UIBase.NComponent.Static.Instance.Temp.Key;
            NGameObject.NControl.ExpeditionWaitRoom controlObject = NGameObject.NObject.Static.Instance.Field.ExpeditionWaitRoom.Control;
            controlObject.InvitePopup.ChangeTab(tabType);
        }
    }
}
