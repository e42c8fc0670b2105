using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopup
{
    /// <summary>
    /// Holds two EquipInfoPopup instances: SingleItemInfoPopup for one item, ComparedItemInfoPopup
    /// for the currently equipped item it is compared with.
    /// </summary>
    public class EquipInfoPopupSet : AInfoPopup
    {
        // ===============================================
        // Inspector Variable
        // ===============================================
        /// <summary>
        /// 비교하고자 하는 좌측 아이템(현재 착용 중인 아이템) 팝업
        /// </summary>
        public EquipInfoPopup ComparedItemInfoPopup;

        /// <summary>
        /// 단일 아이템을 표시하는 아이템 팝업
        /// </summary>
        public EquipInfoPopup SingleItemInfoPopup;

        // 장비창에서 아이템을 장착했을 때 사용하는 버튼
        public CUIButton EquipButton;
        // 장비를 장비 해제하는 버튼
        public CUIButton UnEquipButton;
        // 업그레이드 하러 가는 버튼 ( 좌측 버튼 )
        public CUIButton UpgradeButton;
        // 감정 하러 가는 버튼
        public CUIButton ValuationButton;
        // 감정 다시하기 버튼
        public CUIButton ValuationRetryButton;
        // 보관하는 버튼
        public CUIButton StoreButton;
        // 보관함에서 가방으로 꺼내는 버튼
        public CUIButton WithdrawButton;
        // 버리기 버튼
        public CUIButton DropButton;
        // 닫기 버튼
        public CUIButton CloseButton;

        // 아이템 상점에서 아이템을 잠시 팔 때 사용하는 취소 버튼
        public CUIButton ItemShopCancelButton;
        // 아이템 상점에서 아이템을 잠시 팔 때 사용하는 구입 버튼
        public CUIButton ItemShopBuyButton;
        // 아이템 상점에서 아이템을 팔 때 사용하는 판매 버튼
        public CUIButton ItemShopSellButton;

        // 황금잎 상점에서 아이템을 잠시 팔 때 사용하는 취소 버튼
        public CUIButton GoldLeafShopCancelButton;
        // 황금잎 상점에서 아이템을 잠시 팔 때 사용하는 구입 버튼
        public CUIButton GoldLeafShopBuyButton;

        // 비교 아이템의 화살표 버튼, 좌
        public CUIButton ComparedItemLeftButton;
        // 비교 아이템의 화살표 버튼, 우
        public CUIButton ComparedItemRightButton;

        // 경매장에서 사용하는 버튼
        public CUIButton AuctionSellButton;
        /// <summary>
        /// Shown in place of AuctionSellButton when the item cannot be listed on the auction house.
        /// </summary>
        public CUIButton AuctionImpossibleSellButton;
        public CUIButton AuctionBuyButton;
        public CUIButton AuctionCancelButton;

        // 무릉 상점에서 아이템을 잠시 팔 때 사용하는 취소 버튼
        public CUIButton MureungShopCancelButton;
        // 무릉 상점에서 아이템을 잠시 팔 때 사용하는 구입 버튼
        public CUIButton MureungShopBuyButton;

        /// <summary>
        /// Cancel and select pair used when picking an item for a megaphone message.
        /// </summary>
        public CUIButton MegaphoneItemCancelButton;
        public CUIButton MegaphoneItemSelectButton;

        // ===============================================
        // 사용자 변수
        // ===============================================
        public bool IsBagItem { get; set; }
    }
}
