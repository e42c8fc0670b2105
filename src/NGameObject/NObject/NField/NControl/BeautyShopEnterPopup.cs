namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.BeautyShopEnterPopup]
    /// </summary>
    public class BeautyShopEnterPopup : AObjectControl
    {
        /// <summary>
        /// 더미 스탠드 이미지
        /// </summary>
        public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight DummyFlyweight;

        /// <summary>
        /// 방향 바라보는 지 여부
        /// </summary>
        public bool LookDirection;

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.BeautyShopEnterPopup Control
        {
            get
            {
                // The cast yields null when the attached view control is not a
                // BeautyShopEnterPopup, so callers must check before use.
                return base.GetControl() as NGameObject.NControl.BeautyShopEnterPopup;
            }
        }
    }
}
