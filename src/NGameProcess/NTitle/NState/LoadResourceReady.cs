/*
 * Runs the resource download step of the title flow and reports its outcome. OnEntry picks a
 * downloader by the extern-table flag, sets the dynamic table path, starts the market and
 * attendance services, and sets up reporting, Tapjoy debugging and Adjust from the version data.
 * OnUpdate polls until the downloader is Complete. With no Error it fills the Download display and
 * goes to CompleteLoadResource. With an Error it opens the warning popup and goes to
 * LoadResourceWifiPopup, whose OK brings the flow back here.
 */
namespace NGameProcess.NTitle.NState
{
    using NBase = global::NBase;
    using NGameObject = global::NGameObject;
    using NTable = Logic.NTable;
    using UiTitle = NGameObject.NObject.NTitle.NControl.WifiWarningPopup.EResult;
    using UnityEngine;

    public class LoadResourceReady : NGameObject.NObject.Title.IState
    {
        private IDownloader downloader = null;

        public LoadResourceReady()
        {
        }

        /// <summary>
        /// Asks the current Android activity for its free space through its GetFreeExternalSpace
        /// method. OnUpdate treats the value as bytes and divides it by 1024 twice to print
        /// megabytes.
        /// </summary>
        public static long GetFreeBytes()
        {
            long externalFreeBytes = long.MaxValue;

            // Off an Android player the Java call throws; the free space then stays unknown
            // (long.MaxValue), so no disk check fails.
            try
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        externalFreeBytes = activity.Call<long>("GetFreeExternalSpace");
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return externalFreeBytes;
        }


        public void OnEntry()
        {
            // Each entry, including a retry from the popup, builds a new downloader.
            if (true == Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
            {
                this.downloader = new NDownloader.ExternTable();
            }
            else
            {
                this.downloader = new NDownloader.Default();
            }

            NTable.NDynamic.Static.Instance.TablePath = NBase.NObject.Package.rootPath + @"dynamic/";

            NGameObject.NPurchase.Static.Instance.Market.Run();
            NGameObject.NAttendance.Static.Instance.Attendance.Run();
            
            // Version settings are looked up by the configured client version string parsed into a
            // System.Version. They decide reporting, Tapjoy debug output and whether Adjust uses
            // Sandbox or Production.
            var version = ClientLogic.NXml.Version.GetData(new System.Version(ClientLogic.NXml.Config.Version));
            if (version.EnableReport)
            {
                global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.CreateReporter();
                UnityEngine.Debug.Log("CreateReporter");
            }

            NGameObject.NTapjoy.TapjoyListener.SetDebugEnabled(version.TapjoyDebug);

            var adjust = global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.gameObject.GetComponent<com.adjust.sdk.Adjust>();
            if (adjust != null)
            {
                adjust.appToken = ClientLogic.NXml.Config.AdjustToken;

                var env = com.adjust.sdk.AdjustEnvironment.Sandbox;
                if (version.AdjustProduction)
                {
                    env = com.adjust.sdk.AdjustEnvironment.Production;
                }

                var config = new com.adjust.sdk.AdjustConfig(
                    adjust.appToken,
                    env
                );
                config.setLogLevel(com.adjust.sdk.AdjustLogLevel.Info);

                com.adjust.sdk.Adjust.start(config);
            }
        }

        public NGameObject.NObject.Title.IState OnUpdate()
        {
            if (false == this.downloader.Complete)
            {
                return this;
            }

            NGameObject.NObject.Title.IState nextState = NGameProcess.NTitle.NState.Static.Instance.CompleteLoadResource;

            // A null Error counts as success: the Download panel replaces Loading, every bar is
            // set full, the download info is closed and a funnel event is sent.
            if (null == this.downloader.Error)
            {
                var downloadGameObject = UnityEngine.GameObject.Find("Download");
                if (null != downloadGameObject)
                {
                    var download = downloadGameObject.GetComponent<Client.DownloadDisplay>();
                    if (download.Loading.Container.activeSelf)
                    {
                        download.Loading.Container.SetActive(false);
                        download.Download.Container.SetActive(true);
                    }

                    var info = download.Download;
                    var text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(@"UITitle_LoadingDesc");
                    info.Description.SetText(text, false);
                    info.Status.SetText(@"100%", false);
                    info.Slider.SetValue(1.0f);
                    info.DetailSlider.SetValue(1.0f);
                }
                NGameProcess.NTitle.NState.Static.Instance.DownloadInfo.Close();
                NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.DOWNLOAD_COMPLETE);
            }
            else
            {
                var title = NGameObject.NObject.Static.Instance.Title;
                // Result is reset to Enabled so that LoadResourceWifiPopup keeps waiting until the
                // player answers.
                title.WifiWarningPopup.Result = NGameObject.NObject.NTitle.NControl.WifiWarningPopup.EResult.Enabled;
                // Error is first tried as a message key. When the lookup gives back the same
                // string, the raw error is put into the download-failure format instead.
                var text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(this.downloader.Error);
                if (text == this.downloader.Error)
                {
                    var format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(@"UIWifiWarningPopup_Description_DownloadFailure");
                    text = string.Format(format, downloader.Error);
                }
                long freeBytes = GetFreeBytes();
                // When a known download size exceeds the free space, a line with the free
                // megabytes is appended, e.g. 1,610,612,736 bytes / 1024 / 1024 = 1536, shown as
                // "1,536". A zero size skips the check, and off Android the free space is
                // long.MaxValue, so no line is added.
                if(downloader.bytesToDownload != 0)
                {
                    if (freeBytes < this.downloader.bytesToDownload)
                    {
                        var freeSpace = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(@"UIWifiWarningPopup_Description_FreeDiskSpace");
                        var megaBytes = string.Format(freeSpace, (freeBytes / 1024 / 1024).ToString("#,###"));

                        text += "\n" + megaBytes;
                    }
                }
                title.WifiWarningPopup.Control.Title.Enable();
                title.WifiWarningPopup.Control.MaintenanceTitle.Disable();
                title.WifiWarningPopup.Control.TextDisc.SetText(text, false);
                title.WifiWarningPopup.Control.Enable(true);
                nextState = NGameProcess.NTitle.NState.Static.Instance.LoadResourceWifiPopup;
            }

            // Both outcomes destroy the downloader's GameObject and drop the reference before the
            // state is left.
            UnityEngine.Object.Destroy(this.downloader.GameObject);
            this.downloader = null;

            return nextState;
        }

        /// <summary>
        /// What OnUpdate needs from a downloader: a Complete flag to poll, an Error that is null on
        /// success and otherwise a message key or text, the byte count for the disk check, and the
        /// GameObject to destroy.
        /// </summary>
        public interface IDownloader
        {
            bool Complete
            {
                get;
            }

            string Error
            {
                get;
            }

            long bytesToDownload
            {
                get;
            }
            UnityEngine.GameObject GameObject
            {
                get;
            }
        }
        public class DiskFullException : System.Exception 
        {
            public DiskFullException() 
            { }
        }
    }
}
