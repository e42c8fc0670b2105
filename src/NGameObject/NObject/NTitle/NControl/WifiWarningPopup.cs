namespace NGameObject.NObject.NTitle.NControl
{
    /// <summary>
    /// Wifi warning popup state. Result starts as Enabled, and Callback starts the download.
    /// </summary>
    public class WifiWarningPopup
    {
        /// <summary>
        /// 씬 완료 시 결과
        /// </summary>
        public enum EResult
        {
            /// <summary>
            /// 다음 씬으로 진행 가능
            /// </summary>
            Enabled,
            ///<summary>
            /// 다운로드 시작
            ///</summary>
            OK,
        }
        /// <summary>
        /// 다운로드 시작
        /// </summary>
        public delegate void CallbackStartDownload();
        /// <summary>
        /// 다운로드 시작
        /// </summary>
        public CallbackStartDownload Callback;

        private NGameObject.NControl.WifiWarningPopup _control;
        /// <summary>
        /// 생성자입니다.
        /// </summary>
        public WifiWarningPopup(NGameObject.NControl.WifiWarningPopup control)
        {
            // Starts as Enabled, so the scene may continue until the result is changed to OK.
            this.Result = EResult.Enabled;
            this._control = control;
        }
        /// <summary>
        /// 결과
        /// </summary>
        public EResult Result
        {
            get;
            set;
        }
        /// <summary>
        /// WifiWarningPopup.cs
        /// </summary>
        public NGameObject.NControl.WifiWarningPopup Control
        {
            get
            {
                return this._control;
            }
        }
    }
}
