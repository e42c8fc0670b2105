/*
 * Confirms logout: closes the option window, logs out through the toy facade, disconnects the
 * session and returns to the title process with a new scene.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption {
    public class LogoutPopupConfirm : NBase.NObject.IHandler {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var field = NGameObject.NObject.Static.Instance.Field;

            // Only an open option window is required here; unlike the other handlers, an open exit
            // popup does not stop the logout.
            if (field.NewOption == null) return;

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NewOption>.Unload(field.NewOption);
            field.NewOption = null;
            NGameObject.NToy.Static.Instance.Facade.Logout();

            // Cleared before Disconnect executes, so the session is already flagged as not
            // reconnectable when it disconnects.
            Logic.Static.Entity.Session.Reconnectable = false;
            var disconnect = new Logic.NPerform.Disconnect();
            disconnect.Execute();

            NGameObject.NObject.Static.Instance.Global.Config.IsConnect = NGameObject.NObject.NStatic.Config.EConnectState.Disconnect;

            NGameObject.NObject.Static.Instance.Field.World.Close();
            NGameProcess.NTitle.Facade.Start();
            NBase.NProcess.Updater.UpdateNewScene();
        }

    }
}
