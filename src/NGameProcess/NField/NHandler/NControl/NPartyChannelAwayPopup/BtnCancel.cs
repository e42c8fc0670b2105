/*
 * Cancel button of the popup for a party member's channel-move request. Releasing it only calls
 * the static PartyChannelAwayPopup.Close.
 */
namespace NGameProcess.NField.NHandler.NControl.NPartyChannelAwayPopup
{

    /// <summary>

    /// 파티원 채널이동 요청 취소

    /// </summary>

    public class BtnCancel : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NObject.NField.NControl.PartyChannelAwayPopup.Close();
        }

        #endregion

    }
}
