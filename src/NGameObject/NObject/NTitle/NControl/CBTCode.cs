/*
 * Wraps the CBTCode control passed to the constructor and hands it back through Control. Nothing
 * checks the control for null or replaces it later.
 */
namespace NGameObject.NObject.NTitle.NControl
{
    public class CBTCode
    {
        private NGameObject.NControl.CBTCode _control;
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public CBTCode(NGameObject.NControl.CBTCode control)
        {
            this._control = control;
        }
        /// <summary>
        /// CBTCode.cs
        /// </summary>
        public NGameObject.NControl.CBTCode Control
        {
            get
            {
                return this._control;
            }
        }
    }
}
