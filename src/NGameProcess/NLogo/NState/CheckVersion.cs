namespace NGameProcess.NLogo.NState
{
    /// <summary>
    /// First logo state: compares this client's version with the version list. A version the list
    /// does not know fails, an older major or minor version must be updated from the store, and an
    /// older build may be updated or skipped; otherwise the check is complete at once.
    /// </summary>
    public class CheckVersion : NGameObject.NObject.Logo.IState
    {
        /// <summary>
        /// Set when the version passes, or by SkipDownload when the optional update is skipped.
        /// </summary>
        public bool CheckComplete = false;

        public CheckVersion()
        {
        }

        #region NGameObject.NObject.Logo.IState 멤버

        public bool CanSkip
        {
            get { return false; }
        }

        public void OnEntry()
        {
            this.CheckComplete = false;

            var version = new System.Version(ClientLogic.NXml.Config.Version);
            var latestVersion = ClientLogic.NXml.Version.LatestVersion;

            if (null == ClientLogic.NXml.Version.GetData(version))
            {
                NFunction.LogoPopup.OpenVersionFailPopup();
                return;
            }

            if (new System.Version(version.Major, version.Minor) < new System.Version(latestVersion.Major, latestVersion.Minor))
            {
                NFunction.LogoPopup.OpenForceDownloadPopup();
                return;
            }

            if (version < latestVersion)
            {
                NFunction.LogoPopup.OpenOptionDownloadPopup();
                return;
            }

            this.CheckComplete = true;
        }

        public NGameObject.NObject.Logo.IState OnUpdate()
        {
            // The popups leave the check open; only a passed version or a skipped optional update
            // moves on to loading the title.
            if (false == this.CheckComplete)
                return this;

            return Static.Instance.LoadTitle;
        }
        #endregion
    }
}
