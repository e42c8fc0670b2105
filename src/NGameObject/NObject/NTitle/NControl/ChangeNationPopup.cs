namespace NGameObject.NObject.NTitle.NControl
{
    /// <summary>
    /// 국가 변경 팝업 입니다.
    /// </summary>
    public class ChangeNationPopup
    {
        private NGameObject.NControl.ChangeNationPopup _control;
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public ChangeNationPopup(NGameObject.NControl.ChangeNationPopup control)
        {
            this._control = control;
        }
        /// <summary>
        /// ChangeNationPopup.cs
        /// </summary>
        public NGameObject.NControl.ChangeNationPopup Control
        {
            get
            {
                return this._control;
            }
        }
    }
}
