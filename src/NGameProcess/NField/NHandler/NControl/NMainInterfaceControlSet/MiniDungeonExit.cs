/*
 * Opens the mini-dungeon exit popup on release. The popup is stored on the Field when the load
 * starts, so a non-null reference blocks further loads. Both completion overloads enable the popup
 * and install handlers on five buttons: cancel, go out, exit, and the cancel and confirm buttons
 * of the exit sub-popup. The loader's delegate type decides which overload Load binds to.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class MiniDungeonExit : NBase.NObject.IHandler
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
            if (field.MiniDungeonExitPopup != null)
            {
                // A popup already on Field means a load is pending or the popup is open.
                return;
            }

            /// 성공 핸들러
            field.MiniDungeonExitPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MiniDungeonExitPopup>.Load(LoadComplete);
        }

        /// <summary>
        /// Typed-callback overload; it asserts that the loaded object is the one stored on Field
        /// before enabling it.
        /// </summary>
        private void LoadComplete(NGameObject.NObject.NField.NControl.MiniDungeonExitPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.MiniDungeonExitPopup);

            // The popup is enabled before the handlers are installed; the untyped overload follows
            // the same order.
            field.MiniDungeonExitPopup.Control.Enable(true);
            field.MiniDungeonExitPopup.Control.BtnCancel.Handler = new NHandler.NControl.NMiniDungeonExitPopup.Cancel();
            field.MiniDungeonExitPopup.Control.BtnGoOut.Handler = new NHandler.NControl.NMiniDungeonExitPopup.BtnGoOut();
            field.MiniDungeonExitPopup.Control.BtnExit.Handler = new NHandler.NControl.NMiniDungeonExitPopup.BtnExit();
            field.MiniDungeonExitPopup.Control.BtnExitPopupCancel.Handler = new NHandler.NControl.NMiniDungeonExitPopup.BtnExitPopupCancel();
            field.MiniDungeonExitPopup.Control.BtnExitPopupConfirm.Handler = new NHandler.NControl.NMiniDungeonExitPopup.BtnExitPopupConfirm();
        }

        /// <summary>
        /// Untyped-callback overload; field.LoadCompleteUI runs before the popup's Control is read,
        /// so it comes first.
        /// </summary>
        private void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);

            field.MiniDungeonExitPopup.Control.Enable(true);
            field.MiniDungeonExitPopup.Control.BtnCancel.Handler = new NHandler.NControl.NMiniDungeonExitPopup.Cancel();
            field.MiniDungeonExitPopup.Control.BtnGoOut.Handler = new NHandler.NControl.NMiniDungeonExitPopup.BtnGoOut();
            field.MiniDungeonExitPopup.Control.BtnExit.Handler = new NHandler.NControl.NMiniDungeonExitPopup.BtnExit();
            field.MiniDungeonExitPopup.Control.BtnExitPopupCancel.Handler = new NHandler.NControl.NMiniDungeonExitPopup.BtnExitPopupCancel();
            field.MiniDungeonExitPopup.Control.BtnExitPopupConfirm.Handler = new NHandler.NControl.NMiniDungeonExitPopup.BtnExitPopupConfirm();

            // Fonts are applied only on this path and only after every handler is set.
            NControl.Common.SetFont(field.MiniDungeonExitPopup.Control);
        }
    }
}
