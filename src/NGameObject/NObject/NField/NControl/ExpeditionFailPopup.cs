/*
 * Manages the expedition fail popup as a single instance on Field. Open loads the
 * ExpeditionFailPopup asset unless one is already stored, and the load callback enables the
 * control and wires its confirm button. Close unloads the popup and clears the field, so a later
 * Open can load it again.
 */
namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NHandler.NControl.NExpeditionFailPopup;

    public class ExpeditionFailPopup : AObjectControl
    {
        public ExpeditionFailPopup()
        {

        }
        public NGameObject.NControl.ExpeditionFailPopup Control { get { return GetControl() as NGameObject.NControl.ExpeditionFailPopup; } }

        public static void Open()
        {
            Field field = Static.Instance.Field;
            if (null != field.ExpeditionFailPopup)
                return;
            field.ExpeditionFailPopup = Loader<ExpeditionFailPopup>.Load("ExpeditionFailPopup", LoadComplete);
        }
        
        /// <summary>원정 실패 팝업 창 삭제</summary>
        public static void Close()
        {
            Field field = Static.Instance.Field;

            if (null == field.ExpeditionFailPopup)
                return;
            // When Control is null (nothing attached, or a control of another type), Close returns
            // without unloading. The field then stays set, so Open keeps ignoring calls.
            if (null == field.ExpeditionFailPopup.Control)
                return;
            Loader<ExpeditionFailPopup>.Unload(field.ExpeditionFailPopup);
            field.ExpeditionFailPopup = null;
        }
        private static void LoadComplete(ExpeditionFailPopup objectControl)
        {
            Field field = Static.Instance.Field;

            // The loaded object must be the one Open stored on Field, because the setup below goes
            // through that reference.
            Swift.Infra.Trace.Assert(objectControl == field.ExpeditionFailPopup);
            var control = field.ExpeditionFailPopup.Control;

            control.Enable(true);

            control.BtnConfirm.Handler = new BtnConfirm();
        }
    }
}
