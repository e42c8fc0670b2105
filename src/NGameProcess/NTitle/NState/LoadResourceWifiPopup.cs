/*
 * Holds the flow on the warning popup that LoadResourceReady opens after a failed download.
 * OnEntry ends the download info write. Each update stays until Result is OK, then hides the popup
 * and returns to LoadResourceReady for another try.
 */
namespace NGameProcess.NTitle.NState
{
    using NBase = global::NBase;
    using NGameObject = global::NGameObject;
    using UiTitle = global::NGameObject.NObject.NTitle.NControl.WifiWarningPopup.EResult;

    // DLC_Interface : 네트워크 상태에 따른 알림창 입니다.
    public class LoadResourceWifiPopup : NGameObject.NObject.Title.IState
    {
        public LoadResourceWifiPopup()
        {
        }

        public void OnEntry()
        {
            NGameProcess.NTitle.NState.Static.Instance.DownloadInfo.EndWriteDownload();
        }

        public NGameObject.NObject.Title.IState OnUpdate()
        {
            var title = NGameObject.NObject.Static.Instance.Title;
            switch (title.WifiWarningPopup.Result)
            {
            case UiTitle.Enabled:
                return this;
            case UiTitle.OK:
                title.WifiWarningPopup.Control.Disable();
                return NGameProcess.NTitle.NState.Static.Instance.LoadResourceReady;
            }

            return this;
        }
    }
}
