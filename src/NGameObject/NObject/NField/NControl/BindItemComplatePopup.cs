namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.BindItemComplatePopup]
    /// </summary>
    public class BindItemComplatePopup : AObjectControl
    {
        /// <summary>
        /// 일회용 바인딩 해제 카운트
        /// </summary>
        public int DisposableUnbindCount;

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.BindItemComplatePopup Control
        {
            get
            {
                // Returns null when the attached control is of another type.
                return base.GetControl() as NGameObject.NControl.BindItemComplatePopup;
            }
        }
    }
}
