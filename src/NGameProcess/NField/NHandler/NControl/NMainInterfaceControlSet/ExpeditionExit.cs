/*
 * Opens the expedition exit confirmation popup on release. The popup reference stored on the Field
 * at load time keeps a second tap from starting another load. When loading finishes, the untyped
 * callback registers the UI through LoadCompleteUI and then hands off to the typed callback. The
 * typed callback enables the popup, installs the cancel and confirm handlers, and sets the message
 * text from the language table.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class ExpeditionExit : NBase.NObject.IHandler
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // 작업이 시작되었나?
            if (field.ExpeditionExitPopup != null)
            {
                // A popup already stored on Field means a load is pending or the popup is open, so
                // nothing happens.
                return;
            }

            field.ExpeditionExitPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ExpeditionExitPopup>.Load(LoadComplete_ExpeditionExitPopup);
        }

        /// <summary>
        /// Runs field.LoadCompleteUI first, then shares the typed overload's setup so both load
        /// paths wire the popup the same way; only this path applies fonts.
        /// </summary>
        private static void LoadComplete_ExpeditionExitPopup(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);

            LoadComplete_ExpeditionExitPopup(field.ExpeditionExitPopup);
            NControl.Common.SetFont(field.ExpeditionExitPopup.Control);
        }

        /// <summary>
        /// Asserts that the loaded object is the one stored on Field, so setup never acts on a
        /// stale popup.
        /// </summary>
        private static void LoadComplete_ExpeditionExitPopup(NGameObject.NObject.NField.NControl.ExpeditionExitPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ExpeditionExitPopup);
            NGameObject.NControl.ExpeditionExitPopup control = field.ExpeditionExitPopup.Control;
            control.Enable(true);

            control.BtnCancel.Handler = new NHandler.NControl.NExpeditionExitPopup.BtnCancel();
            control.BtnConfirm.Handler = new NHandler.NControl.NExpeditionExitPopup.BtnConfirm();

            // The message comes from the language table by code, and SetText is called with false.
            string exitMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ExpeditionInfoPopup_ExpeditionExitPopup_Message");
            control.TextMessage.SetText(exitMessage, false);
        }
    }
}
