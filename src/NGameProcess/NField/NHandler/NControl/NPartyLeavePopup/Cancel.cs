/*
 * Cancel button of the party leave popup: it unloads the popup and nulls field.PartyLeavePopup
 * without leaving the party.
 */
namespace NGameProcess.NField.NHandler.NControl.NPartyLeavePopup
{
    public class Cancel : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;



            // The nulled slot is what lets NPartyAlarm.Leave load the popup again on the next tap.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PartyLeavePopup>.Unload(field.PartyLeavePopup);
            field.PartyLeavePopup = null;
        }

        #endregion

    }
}
