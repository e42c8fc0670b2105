/*
 * Accepts a party member's channel-move request. It sends CQ_Accept with true plus the requester's
 * character number, party frame and infra index, all read from the open PartyChannelAwayPopup.
 */
namespace NGameProcess.NField.NHandler.NControl.NPartyChannelAwayPopup
{

    /// <summary>

    /// 파티원 채널이동 요청 허락

    /// </summary>

    public class BtnConfirm : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NObject.NField.NControl.PartyChannelAwayPopup control = field.PartyChannelAwayPopup;
            // The first argument true marks acceptance. Unlike BtnCancel, this handler does not
            // call Close.
            Logic.NPerform.NGame.NParty.CQ_Accept.Send(true
                , control.requesterCharNo
                , control.requesterPartyFrame
                , control.requesterInfraIndex);
        }

        #endregion

    }
}
