/*
 * Confirm button of the party leave popup. Outside the two blocked dungeon types it sends CQ_Leave
 * and then unloads the popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NPartyLeavePopup
{
    public class Confirm : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;



            // This repeats the dungeon check from NPartyAlarm.Leave, because the location may have
            // changed while the popup was open.
            string emigrater_name = Logic.Static.Entity.User.Property.World.Flyweight.Emigrater.Type.Type;
            if(emigrater_name.Equals("EliteDungeon") || emigrater_name.Equals("ThemaDungeon"))
            {
                // On this path the popup stays loaded and no leave request is sent.
                field.MainInterface.Control.PartyAlarm.BtnLeave.Disable();
                return;
            }



            // The request is sent before the popup is torn down.
            Logic.NPerform.NGame.NParty.CQ_Leave.Send();



            // The popup is unloaded, then its slot is nulled so NPartyAlarm.Leave can load it
            // again.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PartyLeavePopup>.Unload(field.PartyLeavePopup);
            field.PartyLeavePopup = null;
        }

        #endregion

    }
}
