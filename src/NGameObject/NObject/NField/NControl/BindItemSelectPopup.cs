namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.BindItemSelectPopup]
    /// </summary>
    public class BindItemSelectPopup : AObjectControl
    {
        /// <summary>
        /// 사용 아이템
        /// </summary>
        public Logic.NFeature.Item UseItem;

        /// <summary>
        /// 바인딩 해제 대상 아이템
        /// </summary>
        public Logic.NFeature.Item UnBindTargetItem;

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.BindItemSelectPopup Control
        {
            get
            {
                // Returns null when the attached control is not a BindItemSelectPopup view, so
                // callers must check before use.
                return base.GetControl() as NGameObject.NControl.BindItemSelectPopup;
            }
        }
    }
}
