/*
 * Wraps the title popup control supplied at construction. Control returns the same reference,
 * which is never replaced.
 */
namespace NGameObject.NObject.NTitle.NControl
{
    public class TitlePopup
    {
        private NGameObject.NControl.TitlePopup _control;
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public TitlePopup(NGameObject.NControl.TitlePopup control)
        {
            this._control = control;
        }
        /// <summary>
        /// TitlePopup.cs
        /// </summary>
        public NGameObject.NControl.TitlePopup Control
        {
            get
            {
                return this._control;
            }
        }
    }
}
