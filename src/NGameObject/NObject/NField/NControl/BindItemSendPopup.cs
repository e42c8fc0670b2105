namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.BindItemSendPopup]
    /// </summary>
    public class BindItemSendPopup : AObjectControl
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
        public new NGameObject.NControl.BindItemSendPopup Control
        {
            get
            {
                // Returns null when the attached control is not a BindItemSendPopup view.
                return base.GetControl() as NGameObject.NControl.BindItemSendPopup;
            }
        }
    }
}
