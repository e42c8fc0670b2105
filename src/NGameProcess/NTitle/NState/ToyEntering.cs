/*
 * Starts the Toy facade and waits for it to settle, then either moves on to resource loading or
 * shows an error popup and hands over to ToyError. OnEntry also connects Tapjoy with the
 * configured SDK key and GCM sender when it is not connected yet.
 */
namespace NGameProcess.NTitle.NState
{
    using NGameObject = global::NGameObject;

    public class ToyEntering : NGameObject.NObject.Title.IState
    {
        public ToyEntering()
        {
        }

        public void OnEntry()
        {
            NGameObject.NToy.Static.Instance.Facade.Start();

            if (NGameObject.NTapjoy.TapjoyListener.Connected == false)
            {
                NGameObject.NTapjoy.TapjoyListener.Connect(ClientLogic.NXml.Config.TapjoySdkKey);
                NGameObject.NTapjoy.TapjoyListener.SetGcmSender(ClientLogic.NXml.Config.TapjoyGcmSender);
            }
        }

        public NGameObject.NObject.Title.IState OnUpdate()
        {
            if (NGameObject.NToy.Static.Instance.Facade.Pending)
            {
                return this;
            }

            // When the facade is running, runtime permissions are requested before the download
            // step.
            if (NGameObject.NToy.Static.Instance.Facade.IsRunState())
            {
                NGameObject.NToy.Static.Instance.Facade.RequestRuntimePermission();
                return NGameProcess.NTitle.NState.Static.Instance.LoadResourceReady;
            }
            else if (NGameObject.NToy.Static.Instance.Facade.IsErrorState())
            {
                var title = NGameObject.NObject.Static.Instance.Title;
                // Result is set to Enabled before the popup shows, so ToyError waits for the
                // player's OK.
                title.WifiWarningPopup.Result = NGameObject.NObject.NTitle.NControl.WifiWarningPopup.EResult.Enabled;

                var key = "";
                // A maintenance error shows the ToyMaintenance message and a Tapjoy maintenance
                // placement. Any other error looks up a key made from "ToyError : " followed by
                // LastError.
                if (NGameObject.NToy.Static.Instance.Facade.IsMaintenance(NGameObject.NToy.Static.Instance.Facade.LastError))
                {
                    key = "ToyMaintenance";
                    global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.ShowMaintenancePlacement();
                }
                else
                {
                    key = "ToyError : " + NGameObject.NToy.Static.Instance.Facade.LastError;
                }

                var text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(key);

                title.WifiWarningPopup.Control.Title.Disable();
                title.WifiWarningPopup.Control.MaintenanceTitle.Enable();
                title.WifiWarningPopup.Control.TextDisc.SetText(text, false);
                title.WifiWarningPopup.Control.Enable(true);
                return NGameProcess.NTitle.NState.Static.Instance.ToyError;
            }
            else
            {
                // When the facade is neither running nor in error, the popup shows the
                // ToyUnkownError message, and the Title and MaintenanceTitle parts are left as
                // they were.
                var title = NGameObject.NObject.Static.Instance.Title;
                title.WifiWarningPopup.Result = NGameObject.NObject.NTitle.NControl.WifiWarningPopup.EResult.Enabled;
                var text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ToyUnkownError");
                title.WifiWarningPopup.Control.TextDisc.SetText(text, false);
                title.WifiWarningPopup.Control.Enable(true);
                return NGameProcess.NTitle.NState.Static.Instance.ToyError;
            }
        }
    }
}
