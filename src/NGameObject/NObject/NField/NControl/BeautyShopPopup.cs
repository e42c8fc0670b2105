namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.BeautyShopPopup]
    /// </summary>
    public class BeautyShopPopup : AObjectControl
    {
        /// <summary>
        /// 초점
        /// </summary>
        private Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight focusFlyweight;

        /// <summary>
        /// 초점 시각
        /// </summary>
        public global::System.DateTime FocusDateTime
        {
            get;
            private set;
        }

        /// <summary>
        /// 선택 순서
        /// </summary>
        public int SelectOrder;

        /// <summary>
        /// 성별 (True : 남성, False : 여성)
        /// </summary>
        public bool IsMale;

        /// <summary>
        /// 타이틀
        /// </summary>
        public string Title;

        /// <summary>
        /// 설명
        /// </summary>
        public string Description;

        /// <summary>
        /// 첫 감소 가방 아이템 핸들
        /// </summary>
        public bool IsFirstDecrementBagItemHandle;

        /// <summary>
        /// 쿠폰 아이템 핸들
        /// </summary>
        public ulong CouponItemHandle;

        /// <summary>
        /// [생성자]
        /// </summary>
        public BeautyShopPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.BeautyShopPopup Control
        {
            get
            {
                // The as cast yields null when the attached control is of another type rather than
                // throwing.
                return base.GetControl() as NGameObject.NControl.BeautyShopPopup;
            }
        }

        /// <summary>
        /// 초점
        /// </summary>
        public Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight FocusFlyweight
        {
            get
            {
                return this.focusFlyweight;
            }
            set
            {
                this.focusFlyweight = value;

                // Every assignment, even of the same flyweight or null, restamps FocusDateTime
                // with the server-derived local time, so the timestamp marks the last focus
                // change.
                this.FocusDateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            }
        }
    }
}
