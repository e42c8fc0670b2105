namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.BuyItemInfo]
    /// </summary>
    public class BuyItemInfo : AObjectControl
    {
        /// <summary>
        /// 컨트롤
        /// </summary>
        private NGameObject.NControl.BuyItemInfo _control;

        /// <summary>
        /// 상점 플라이급 인덱스
        /// </summary>
        public int shopFlyIndex;

        /// <summary>
        /// 상점 배열 인덱스
        /// </summary>
        public ushort shopArrayIndex;

        /// <summary>
        /// 가격
        /// </summary>
        public int price;

        /// <summary>
        /// [생성자]
        /// </summary>
        public BuyItemInfo()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.BuyItemInfo Control
        {
            get
            {
                // This reads through GetControl, not the _control field, so that field has no
                // effect on the result.
                return base.GetControl() as NGameObject.NControl.BuyItemInfo;
            }
        }
    }
}
