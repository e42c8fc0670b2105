/*
 * Opens the elite exit confirmation popup on release and wires its cancel and confirm buttons. The
 * popup reference is stored on the Field at the moment the load starts. A non-null reference
 * therefore blocks another load until something else clears it. Two LoadComplete overloads exist,
 * and the loader's delegate type decides which one Load binds to.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class EliteExit : NBase.NObject.IHandler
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
            if (field.EliteExitPopup != null)
            {
                return;
            }

            /// 성공 핸들러
            field.EliteExitPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteExitPopup>.Load(LoadComplete);
        }

        /// <summary>
        /// Typed-callback overload; it asserts that the loaded object is the one stored on Field
        /// before enabling it and installing the button handlers.
        /// </summary>
        private void LoadComplete(NGameObject.NObject.NField.NControl.EliteExitPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.EliteExitPopup);

            field.EliteExitPopup.Control.Enable(true);
            field.EliteExitPopup.Control.BtnCancel.Handler = new NHandler.NControl.NEliteExitPopup.BtnCancel();
            field.EliteExitPopup.Control.BtnConfirm.Handler = new NHandler.NControl.NEliteExitPopup.BtnConfirm();
        }

        /// <summary>
        /// Untyped-callback overload; field.LoadCompleteUI runs before the popup's Control is
        /// touched, then the button wiring is repeated and fonts are applied last.
        /// </summary>
        private void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);

            field.EliteExitPopup.Control.Enable(true);
            field.EliteExitPopup.Control.BtnCancel.Handler = new NHandler.NControl.NEliteExitPopup.BtnCancel();
            field.EliteExitPopup.Control.BtnConfirm.Handler = new NHandler.NControl.NEliteExitPopup.BtnConfirm();

            NControl.Common.SetFont(field.EliteExitPopup.Control);
        }
    }
}
