/*
 * Keeps the title control passed to the constructor and returns it from Control.
 */
namespace NGameObject.NObject.NTitle.NControl
{
    public class Title
    {
        private NGameObject.NControl.Title _control;

        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public Title(NGameObject.NControl.Title control)
        {
            this._control = control;
        }

        public NGameObject.NControl.Title Control
        {
            get
            {
                return this._control;
            }
        }
    }
}
