/*
 * Defines the logo scene and its switchable state: assigning State calls OnEntry on the new state
 * before storing it, and a state's OnUpdate returns an IState that can be assigned back to move
 * on. The constructor creates and parents a logo camera, then loads three UI controls and wraps
 * them. OnRelease does nothing.
 */
namespace NGameObject.NObject
{
    public class Logo : NBase.NObject.IScene
    {
        // 상태 객체
        #region IState
        public interface IState
        {
            //----------------------------------------------------------
            // 기능 메서드
            //----------------------------------------------------------

            /// <summary>
            /// 진입 이벤트
            /// </summary>
            void OnEntry();

            /// <summary>
            /// 갱신 이벤트
            /// </summary>
            IState OnUpdate();

            bool CanSkip { get; }
        }
        #endregion

        /// <summary>
        /// Backing field for State; read through the property and written only by its setter.
        /// </summary>
        private IState state;
        private NGameObject.NObject.NLogo.NControl.Logo _logo;
        private NGameObject.NObject.NLogo.NControl.LogoPopup _logoPopup;
        private NGameObject.NObject.NLogo.NControl.GstarOption _gstarOption;
        private NGameObject.NObject.NLogo.Camera camera;
        private NBase.Window window = new NBase.Window();

        public IState State
        {
            get
            {
                return this.state;
            }

            // OnEntry runs before the field changes, so while it runs, State still returns the
            // previous state; assigning null skips OnEntry, and assigning the same state again
            // runs OnEntry again.
            set
            {
                if (null != value)
                    value.OnEntry();

                this.state = value;
            }
        }

        public NBase.Window Window { get { return this.window; } }
        public NGameObject.NObject.NLogo.NControl.LogoPopup LogoPopup { get { return this._logoPopup; } }
        public NGameObject.NObject.NLogo.NControl.Logo LogoControl { get { return this._logo; } }
        public NGameObject.NObject.NLogo.NControl.GstarOption GstarOption { get { return this._gstarOption; } }
        public NGameObject.NObject.NLogo.Camera Camera { get { return this.camera; } }

        /// <summary>
        /// Same setup as the lobby: the camera goes under the form's game object, then the popup,
        /// logo and option controls are loaded without explicit paths and wrapped.
        /// </summary>
        public Logo()
        {
            this.camera = new NGameObject.NObject.NLogo.Camera();
            this.camera.GameCamera.transform.parent = this.window.Form.GameEntity.GameObject.transform;

            NGameObject.NControl.LogoPopup logoPopup = this.window.Form.LoadUI<NGameObject.NControl.LogoPopup>();
            this._logoPopup = new NGameObject.NObject.NLogo.NControl.LogoPopup(logoPopup);

            NGameObject.NControl.Logo logo = this.window.Form.LoadUI<NGameObject.NControl.Logo>();
            this._logo = new NGameObject.NObject.NLogo.NControl.Logo(logo);

            NGameObject.NControl.GstarOption gstarOption = this.window.Form.LoadUI<NGameObject.NControl.GstarOption>();
            this._gstarOption = new NGameObject.NObject.NLogo.NControl.GstarOption(gstarOption);
        }

        /// <summary>
        /// Empty, so nothing loaded by the constructor is released here.
        /// </summary>
        public void OnRelease()
        {

        }
    }
}
