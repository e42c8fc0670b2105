/*
 * Handles the leave button on the party alarm. Inside an "EliteDungeon" or "ThemaDungeon"
 * emigrater, it disables the button and stops. Otherwise it loads the party leave confirmation
 * popup once. LoadComplete then enables that popup and attaches the NPartyLeavePopup Confirm and
 * Cancel handlers.
 */
namespace NGameProcess.NField.NHandler.NControl.NPartyAlarm
{

    /// <summary>

    /// 파티 나가기

    /// </summary>

    class Leave : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;



            // The check compares the current world's emigrater type name against two exact
            // strings. Any other name, including one with different casing, lets the leave flow
            // continue.
            string emigrater_name = Logic.Static.Entity.User.Property.World.Flyweight.Emigrater.Type.Type;
            if(emigrater_name.Equals("EliteDungeon") || emigrater_name.Equals("ThemaDungeon"))
            {
                field.MainInterface.Control.PartyAlarm.BtnLeave.Disable();
                return;
            }



            // A popup that is already loaded or loading makes a repeat tap a no-op.
            if(field.PartyLeavePopup != null)
            {
                return;
            }

            // The result is stored before LoadComplete runs, which the assert there depends on.
            field.PartyLeavePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PartyLeavePopup>.Load(LoadComplete);
        }



        public void LoadComplete(NGameObject.NObject.NField.NControl.PartyLeavePopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;



            Swift.Infra.Trace.Assert(objectControl == field.PartyLeavePopup);



            // The popup is enabled before its buttons receive handlers.
            field.PartyLeavePopup.Control.Enable(true);

            field.PartyLeavePopup.Control.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NPartyLeavePopup.Confirm();

            field.PartyLeavePopup.Control.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NPartyLeavePopup.Cancel();
        }

        #endregion

    }
}
