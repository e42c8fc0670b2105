/*
 * Wraps a ServerJoin2 control given at construction and returns it unchanged from Control.
 */
namespace NGameObject.NObject.NTitle.NControl
{
    public class ServerJoin
    {
        private NGameObject.NControl.ServerJoin2 _control;
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public ServerJoin(NGameObject.NControl.ServerJoin2 control)
        {
            this._control = control;
        }

        public NGameObject.NControl.ServerJoin2 Control
        {
            get
            {
                return this._control;
            }
        }
    }
}
