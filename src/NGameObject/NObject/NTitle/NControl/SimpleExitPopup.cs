/*
 * Stores the simple exit popup control passed in at construction and exposes it through Control.
 * The reference is never checked or replaced.
 */
namespace NGameObject.NObject.NTitle.NControl
{
    public class SimpleExitPopup
    {
        private NGameObject.NControl.SimpleExitPopup _control;
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public SimpleExitPopup(NGameObject.NControl.SimpleExitPopup control)
        {
            this._control = control;
        }
        /// <summary>
        /// SimpleExitPopup.cs
        /// </summary>
        public NGameObject.NControl.SimpleExitPopup Control
        {
            get
            {
                return this._control;
            }
        }
    }
}
