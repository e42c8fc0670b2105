/*
 * Replaces the option window with the camera size setting screen: it unloads the option window,
 * hides the main interface and loads the camera size control. When loading completes, the static
 * callback checks the control, enables it, attaches the button handlers and opens it.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting
{
    public class Camerasetting : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // A non-null reference means the setting screen is already loaded or loading, so
            // repeated presses start no second load.
            if (field.CameraSizeSetting != null) return;

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NewOption>.Unload(field.NewOption);
            field.NewOption = null;
            field.MainInterface.Control.gameObject.SetActive(false);

            field.CameraSizeSetting = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.CameraSizeSetting>.Load(LoadComplete);
        }

        static void LoadComplete(NGameObject.NObject.NField.NControl.CameraSizeSetting objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // The loaded control must be the one stored in the field.
            Swift.Infra.Trace.Assert(objectControl == field.CameraSizeSetting);
            field.CameraSizeSetting.Control.Enable(true);
            field.CameraSizeSetting.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.CameraSizeSetting.Close();
            field.CameraSizeSetting.Control.OKButton.Handler = new NGameProcess.NField.NHandler.NControl.CameraSizeSetting.OK();
            // Cancel shares the Close handler type, so both buttons behave the same.
            field.CameraSizeSetting.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.CameraSizeSetting.Close();
            field.CameraSizeSetting.Control.Open();
        }
    }
}
