/*
 * Logo state that downloads title resources when patching is enabled and then hands over to
 * CompleteLoadTitle. OnEntry must run before OnUpdate, because it resets the flag and installs the
 * callback that sets it.
 */
namespace NGameProcess.NLogo.NState
{
    public class LoadTitle : NGameObject.NObject.Logo.IState
    {
        /// <summary>
        /// 다운로드가 끝났는지 여부를 체크한다.
        /// </summary>
        private bool CheckComplete = false;

        public LoadTitle()
        {
        }

        #region NGameObject.NObject.Logo.IState 멤버

        public bool CanSkip
        {
            get { return false; }
        }

        public void OnEntry()
        {
            // 패치를 사용하지 않을 경우...
            if (false == ClientLogic.NXml.Config.ResourcePatchUse)
            {
                // With patching off, the first update moves straight to CompleteLoadTitle.
                this.CheckComplete = true;
                return;
            }

            // 다운로더 오브젝트 생성
            this.CheckComplete = false;
            // Each entry adds another download component to the main handler's game object.
            var downloader = Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.
                gameObject.
                AddComponent<NGameObject.NResource.NMonoBehaviour.NDownload.Title>() as NGameObject.NResource.NMonoBehaviour.NDownload.Title;

            // 다운로드 완료 콜백 함수 설정
            downloader.CallbackDownloadComplete = this.LoadComplete;
        }

        public NGameObject.NObject.Logo.IState OnUpdate()
        {
            // Returning LoadTitle keeps this state polling on each update until the callback
            // fires.
            if (false == this.CheckComplete)
                return NState.Static.Instance.LoadTitle;

            return NState.Static.Instance.CompleteLoadTitle;
        }
        #endregion

        #region Function
        private void LoadComplete()
        {
            this.CheckComplete = true;
        }
        #endregion
    }
}
