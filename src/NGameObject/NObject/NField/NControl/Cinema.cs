using NGameObject.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.Cinema]
    /// </summary>
    public class Cinema : AObjectControl
    {
        /// <summary>
        /// finish 콜백
        /// </summary>
        public UIBase.NComponent.CUICinema.OnFinished onFinished;

        /// <summary>
        /// [생성자]
        /// </summary>
        public Cinema()
            : base()
        {

        }

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.CinemaControl Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.CinemaControl;
            }
        }

        /// <summary>
        /// UI 열기
        /// </summary>
        /// <param name = "uiTableCode">영화 테이블 코드</param>
        /// <param name = "onFinished">종료 콜백</param>
        public static void Open(string uiTableCode, UIBase.NComponent.CUICinema.OnFinished onFinished)
        {
            NObject.Field field = Static.Instance.Field;
            if (field == null)
            {
                return;
            }

            // The previous cinema is torn down first so the field never holds two, and its
            // callback is cleared before the new one is stored.
            Close();

            // The callback is stored after Load returns; LoadComplete reads it back from
            // field.Cinema, so this relies on loading completing later rather than inside Load.
            field.Cinema = Loader<Cinema>.Load(uiTableCode, LoadComplete);
            field.Cinema.onFinished = onFinished;
        }

        /// <summary>
        /// UI 닫기
        /// </summary>
        public static void Close()
        {
            NObject.Field field = Static.Instance.Field;
            if (field == null)
            {
                return;
            }

            // Without a loaded Cinema component there is nothing to stop, but the holder is still
            // unloaded so a half-loaded instance is not left referenced by the field.
            if (field.Cinema == null)
            {
                return;
            }

            // Playback is stopped and the view disabled before unloading, so no finish callback
            // fires from a view being released.
            if (null != field.Cinema.Control && null != field.Cinema.Control.Cinema)
            {
                field.Cinema.Control.Cinema.Stop();
                field.Cinema.Control.Disable();
            }

            Loader<Cinema>.Unload(field.Cinema);
            // The callback is cleared so a stale callback cannot be invoked through this instance
            // after unload.
            field.Cinema.onFinished = null;
            field.Cinema = null;
        }

        /// <summary>
        /// 로딩 완료
        /// </summary>
        /// <param name = "cinema">Cinema</param>
        private static void LoadComplete(Cinema cinema)
        {
            NObject.Field field = Static.Instance.Field;
            if (field == null)
            {
                return;
            }

            // The callback is copied from field.Cinema; a load that is no longer the current one
            // in the field is ignored.
            if (field.Cinema != cinema)
            {
                return;
            }

            cinema.Control.Cinema.onFinished = field.Cinema.onFinished;
            cinema.Control.Enable(true);
        }
    }
}
