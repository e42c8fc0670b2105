namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.BoxInfoPopup]
    /// </summary>
    public class BoxInfoPopup : AObjectControl
    {
        /// <summary>
        /// 선택 트리
        /// </summary>
        private global::System.Collections.Generic.Dictionary<byte, ushort>
            choiceTree = new global::System.Collections.Generic.Dictionary<byte, ushort>();

        /// <summary>
        /// 활성화 트리
        /// </summary>
        private global::System.Collections.Generic.List<NGameObject.NControl.NBoxInfoPopup.InfoPopup.EComponent>
            enableTree = new global::System.Collections.Generic.List<NGameObject.NControl.NBoxInfoPopup.InfoPopup.EComponent>();

        /// <summary>
        /// [생성자]
        /// </summary>
        public BoxInfoPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.BoxInfoPopup Control
        {
            get
            {
                // Returns null when the attached control is not a BoxInfoPopup view.
                return base.GetControl() as NGameObject.NControl.BoxInfoPopup;
            }
        }

        /// <summary>
        /// 초점 아이템
        /// </summary>
        public Logic.NFeature.Item FocusItem
        {
            get;
            set;
        }

        /// <summary>
        /// 초점 아이템 플라이급
        /// </summary>
        public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight FocusFlyweight
        {
            get;
            set;
        }

        /// <summary>
        /// 초점 가격
        /// </summary>
        public int FocusPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 초점 상점 아이템 플라이급
        /// </summary>
        public Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item FocusShopItemFlyweight
        {
            get;
            set;
        }

        /// <summary>
        /// 초점 상품 리스트 플라이급
        /// </summary>
        public Logic.NTable.NFlyweight.NStore.ProductList.Flyweight FocusProductListFlyweight
        {
            get;
            set;
        }

        /// <summary>
        /// 선택 트리
        /// </summary>
        public global::System.Collections.Generic.Dictionary<byte, ushort>
            ChoiceTree
        {
            get
            {
                // The live dictionary is returned, so callers mutate this popup's state directly;
                // the reference never changes because no setter exists.
                return this.choiceTree;
            }
        }

        /// <summary>
        /// 상세 정보
        /// </summary>
        public Logic.NTable.NFlyweight.NItem.PackageItems.Flyweight.Item DetailInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 활성화 트리
        /// </summary>
        public global::System.Collections.Generic.List<NGameObject.NControl.NBoxInfoPopup.InfoPopup.EComponent>
            EnableTree
        {
            get
            {
                // The live list is returned, not a copy; it is created once and never replaced, so
                // it is never null.
                return this.enableTree;
            }
        }

        /// <summary>
        /// 초점 경매 아이템
        /// </summary>
        public Logic.NFeature.NProperty.Auction.AuctionItem FocusAuctionItem
        {
            get;
            set;
        }

        /// <summary>
        /// 성공 팝업 사용 구분 자
        /// </summary>
        public bool UseSuccessPopup
        {
            get;
            set;
        }
    }
}
