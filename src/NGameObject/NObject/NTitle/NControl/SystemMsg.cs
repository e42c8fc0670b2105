/*
 * Holds the system message control given to the constructor and returns that reference from
 * Control, with no null check.
 */
namespace NGameObject.NObject.NTitle.NControl
{
    public class SystemMsg
    {
        private NGameObject.NControl.SystemMsg _control;
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public SystemMsg(NGameObject.NControl.SystemMsg control)
        {
            this._control = control;
        }
        /// <summary>
        /// SystemMsg.cs
        /// </summary>
        public NGameObject.NControl.SystemMsg Control
        {
            get
            {
                return this._control;
            }
        }
    }
}
