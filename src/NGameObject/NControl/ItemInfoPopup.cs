/*
 * Drives an item information popup from one controller. Open and OpenInnerPopup first switch the
 * view to the new layout, then pass a data object to one child popup. That child is picked from a
 * list by its enum category minus one. MultipleOpen, MultipleClose and ValuationEffectStart route
 * to the same list without touching the layout. SetType is a separate path: it hides the seven
 * fixed popup sets and disables three consumable elements, then a switch over EType shows or hides
 * the buttons, price labels and compare panels for one usage situation. ButtonAllDisable hides the
 * main action buttons across those sets afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NControl
{
	/// <summary>
	/// Derives from IControl and overrides its SetBackButton and SetTutorial members, so IControl
	/// is a base class with virtual or abstract members rather than a C# interface. Every popup and
	/// container reference is a public field. This class never creates or null-checks any of them,
	/// so each method needs all the fields it touches to be assigned before it runs.
	/// </summary>
	public class ItemInfoPopup : IControl
	{
		#region 상수
		/// <summary>
		/// 착용 가능 색상
		/// </summary>
		public static readonly Color32 COLOR_CLASS_PERMISSION = new Color32(6, 165, 88, 255);

		/// <summary>
		/// 착용 불가능 색상
		/// </summary>
		public static readonly Color32 COLOR_CLASS_NONE_PERMISSION = new Color32(254, 0, 18, 255);

		/// <summary>
		/// 기본 옵션 색상
		/// </summary>
		public static readonly Color32 COLOR_OPTION_BASE = new Color32(102, 102, 102, 255);

		/// <summary>
		/// 스페셜 옵션 색상
		/// </summary>
		public static readonly Color32 COLOR_OPTION_SPECIAL = new Color32(243, 114, 0, 255);

		/// <summary>
		/// 비교 상위 색상
		/// </summary>
		public static readonly Color32 COLOR_OPTION_COMPARE_UP = new Color32(224, 53, 25, 255);

		/// <summary>
		/// 비교 하위 색상
		/// </summary>
		public static readonly Color32 COLOR_OPTION_COMPARE_DOWN = new Color32(0, 90, 255, 255);

		/// <summary>
		/// 팝업 타입 기존 포멧과 새 포멧의 구별이 필요해지면 사용할 것.
		/// </summary>
		public enum PopupType
		{
			/// <summary>
			/// Values run from None = 0 through PackageItemsSet = 7, so __Max__ comes out as 8.
			/// None and __Max__ serve as bounds rather than real kinds, the same pattern that
			/// Open's range checks apply to Contents and InnerPopups.
			/// </summary>
			None,
			EquipSet,
			CashEquipSet,
			Consumable,
			Etc,
			PetSet,
			PetEquipSet,
			PackageItemsSet,

			/// <summary>
			/// Kept last so that its value equals the number of entries before it. Inserting a kind
			/// anywhere above shifts it and every later value by one.
			/// </summary>
			__Max__,
		}

		/// <summary>
		/// 팝업 타입
		/// </summary>
		public enum EType
		{
			/// <summary>
			/// Every member has an explicit number from 0 to 94 with no gaps. Reordering or
			/// inserting names cannot change the value of an existing member, and a new member can
			/// take 95 without disturbing the others.
			/// </summary>
			EquipedItem = 0,
			EquipSingleItem = 1,
			EquipItemShopBuySingItem = 2,
			EquipItemShopBuyDualItem = 3,
			EquipItemShopSellSingItem = 4,
			EquipGoldLeafShopBuy = 5,
			EquipGoldLeafShopBuySingItem = 6,
			EquipStorageItem = 7,
			EquipStorageBagItem = 8,
			EquipAuctionSellItem = 9,
			EquipAuctionBuyItem = 10,
			EquipAuctionImpossibleSellItem = 11,
			/// <summary>
			/// The equipment values 0 to 12 are all routed in SetType to EquipInfoPopupSet and
			/// CashEquipInfoPopupSet together, except 11, which has no case and ends at default.
			/// </summary>
			EquipCompareItem = 12,
			/// <summary>
			/// Values 13 to 20 are the consumable situations. SetType configures
			/// ConsumableInfoPopup for each of them and leaves every other set hidden.
			/// </summary>
			ConsumeItem = 13,
			ConsumeItemItemShopBuy = 14,
			ConsumeItemItemShopSell = 15,
			ConsumeItemGoldLeafShopBuy = 16,
			ConsumeItemStorage = 17,
			ConsumeItemStorageBag = 18,
			ConsumeItemAuctionSell = 19,
			ConsumeItemAuctionBuy = 20,
			/// <summary>
			/// Values 21 to 34 are handled through EtcInfoPopup in SetType. The members with Jewel
			/// in their name (22, 27, 29, 32, 33) are the ones that also switch the BagJewelSet
			/// panel on.
			/// </summary>
			EtcItem = 21,
			EtcItemJewel = 22,
			EtcItemItemShopBuy = 23,
			EtcItemItemShopSell = 24,
			EtcItemGoldLeafShopBuy = 25,
			EtcItemStorage = 26,
			EtcItemStorageJewel = 27,
			EtcItemStorageBag = 28,
			EtcItemStorageBagJewel = 29,
			EtcItemAuctionSell = 30,
			EtcItemAuctionBuy = 31,
			EtcItemJewelAttach = 32,
			EtcItemJewelDetach = 33,
			EtcItemUse = 34,
			Sell = 35,
			/// <summary>
			/// Values 36 to 47 configure PetPopupSet and 48 to 59 configure PetEquipPopup. Both
			/// runs follow the order of the equipment values 0 to 12, minus the dual-item shop
			/// entry.
			/// </summary>
			PetEquipedItem = 36,
			PetSingleItem = 37,
			PetItemShopBuySingItem = 38,
			PetItemShopSellSingItem = 39,
			PetGoldLeafShopBuy = 40,
			PetGoldLeafShopBuySingItem = 41,
			PetStorageItem = 42,
			PetStorageBagItem = 43,
			PetAuctionSellItem = 44,
			PetAuctionBuyItem = 45,
			PetAuctionImpossibleSellItem = 46,
			PetCompareItem = 47,
			PetEquipEquipedItem = 48,
			PetEquipSingleItem = 49,
			PetEquipItemShopBuySingItem = 50,
			PetEquipItemShopSellSingItem = 51,
			PetEquipGoldLeafShopBuy = 52,
			PetEquipGoldLeafShopBuySingItem = 53,
			PetEquipStorageItem = 54,
			PetEquipStorageBagItem = 55,
			PetEquipAuctionSellItem = 56,
			PetEquipAuctionBuyItem = 57,
			PetEquipAuctionImpossibleSellItem = 58,
			PetEquipCompareItem = 59,
			/// <summary>
			/// Values 60 to 67 also go to ConsumableInfoPopup. They have the same shop, gold leaf,
			/// storage and auction split as 13 to 20, with slightly different element settings.
			/// </summary>
			UseItem = 60,
			UseItemItemShopBuy = 61,
			UseItemItemShopSell = 62,
			UseItemGoldLeafShopBuy = 63,
			UseItemStorage = 64,
			UseItemStorageBag = 65,
			UseItemAuctionSell = 66,
			UseItemAuctionBuy = 67,
			/// <summary>
			/// Shows DropPopup instead of any item set and hands its cancel button to
			/// StackBackButton.
			/// </summary>
			Drop = 68,
			/// <summary>
			/// Reuses EquipInfoPopupSet with the action buttons hidden and moves the single item
			/// panel to the set's local origin.
			/// </summary>
			Upgrade = 69,
			/// <summary>
			/// Values 70 to 72 are the destroyed-item counterparts of 0, 1 and 12. Their cases make
			/// no SetState calls on the valuation buttons.
			/// </summary>
			EquipedDestroyedItem = 70,
			EquipSingleDestroyedItem = 71,
			EquipCompareDestroyedItem = 72,
			/// <summary>
			/// Values 73 to 85 are event coin shop variants. Their buy and sell cases reuse the
			/// ItemShop cancel, buy and sell buttons rather than dedicated ones.
			/// </summary>
			EquipItemEventCoinShopBuySingItem = 73,
			EquipItemEventCoinShopBuyDualItem = 74,
			EtcItemEventCoinShopBuy = 75,
			ConsumeItemEventCoinShopBuy = 76,
			UseItemEventCoinShopBuy = 77,
			UseItemEventCoinShopSell = 78,
			EquipEventCoinShopSellSingItem = 79,
			EtcItemEventCoinShopSell = 80,
			ConsumeItemEventCoinShopSell = 81,
			PetEventCoinShopBuySingItem = 82,
			PetEventCoinShopSellSingItem = 83,
			PetEquipEventCoinShopBuySingItem = 84,
			PetEquipEventCoinShopSellSingItem = 85,
			/// <summary>
			/// Values 86 to 91 are Mureung shop variants. Each of their cases switches a
			/// MureungPrice label on.
			/// </summary>
			UseItemMureungShopBuy = 86,
			ConsumeItemMureungShopBuy = 87,
			EtcItemMureungShopBuy = 88,
			EquipMureungShopBuy = 89,
			EquipMureungShopBuySingleItem = 90,
			PetMureungShopBuySingItem = 91,
			/// <summary>
			/// Handled by the consumable set with the use button hidden and the required level
			/// element enabled.
			/// </summary>
			TicketMinidungeon = 92,
			/// <summary>
			/// Touches every item set in turn and leaves all of them hidden when the case ends.
			/// </summary>
			GoldAppleSpecialItem = 93,
			/// <summary>
			/// Shown through EtcInfoPopup with only the shop cancel and buy buttons visible.
			/// </summary>
			GoldApplePieceShopBuyItem = 94
		}
		#endregion 상수

		#region 변수
		/// <summary>
		/// Open and OpenInnerPopup always hide this object and show NewFormat. SetType and
		/// ButtonAllDisable never touch either one, so the layout stays on whatever the last
		/// Open-style call chose.
		/// </summary>
		public GameObject OldFormat = null;
		public GameObject NewFormat = null;
		/// <summary>
		/// Open turns this on and InnerPopupObject off, and OpenInnerPopup does the reverse, so
		/// after either call exactly one of the two containers is active.
		/// </summary>
		public GameObject BasicObject = null;
		public GameObject InnerPopupObject = null;
		/// <summary>
		/// Open toggles each element's gameObject, and Open, MultipleOpen, MultipleClose and
		/// ValuationEffectStart forward their data to it. A list shorter than the highest valid
		/// category makes those calls throw ArgumentOutOfRangeException, because the range checks
		/// look only at enum bounds.
		/// </summary>
		public List<NItemInfoPopupNew.AItemInfoPopup> ContentsPopupList; // ItemInfoPopup.Contents-Etc 
		/// <summary>
		/// Entries here only ever receive Open calls from OpenInnerPopup. Apart from their shared
		/// parent InnerPopupObject, nothing in this class activates or hides them.
		/// </summary>
		public List<NItemInfoPopupNew.AInnerPopup> InnerPopupList; // ItemInfoPopup.Contents-Etc
		public GameObject ScreenInputBlock = null;


		/// <summary>
		/// SetType's regular equipment cases configure this set and usually the cash set with the
		/// same switches. In the shop cases this set's stat list gets a clip height of 260, against
		/// 230 for the cash set.
		/// </summary>
		public NItemInfoPopup.EquipInfoPopupSet EquipInfoPopupSet = null;
		/// <summary>
		/// Same type as EquipInfoPopupSet and set up in the same cases, normally right after it.
		/// Both sets therefore carry matching button states whichever one ends up displayed.
		/// </summary>
		public NItemInfoPopup.EquipInfoPopupSet CashEquipInfoPopupSet = null;
		/// <summary>
		/// Its RegistButton, RequiredLevel and RateInfoButton are disabled at the top of every
		/// SetType call. Only the cases that enable them again leave them usable.
		/// </summary>
		public NItemInfoPopup.ConsumableInfoPopup ConsumableInfoPopup = null;
		/// <summary>
		/// Configured by SetType for the etc, jewel, event coin etc, Mureung etc and gold apple
		/// piece situations. Its jewel buttons live inside the BagJewelSet child panel.
		/// </summary>
		public NItemInfoPopup.EtcInfoPopup EtcInfoPopup = null;
		/// <summary>
		/// Reuses the EquipInfoPopupSet type. The pet cases switch this set on and leave it on,
		/// whereas the equipment shop cases switch their sets off again before returning.
		/// </summary>
		public NItemInfoPopup.EquipInfoPopupSet PetPopupSet = null;
		/// <summary>
		/// Same type again, used by the pet equipment cases 48 to 59 and their event coin variants.
		/// Those cases also leave it active.
		/// </summary>
		public NItemInfoPopup.EquipInfoPopupSet PetEquipPopup = null;
		/// <summary>
		/// Shown only by the Drop case of SetType. ButtonAllDisable hides its cancel and confirm
		/// buttons without hiding the popup itself.
		/// </summary>
		public NItemInfoPopup.DropPopup DropPopup = null;
		public ClientLogic.Table.NFlyweight.NRandomBox.RateInfo.Flyweight RateInfoFlyweight = null;
		public string RateInfoTitleLanguage;

		#endregion 변수

		/// <summary>
		/// Shows one contents popup for infoData. It switches to the new layout, hides every
		/// contents popup, then shows and opens only the one matching ContentsType. The result is
		/// false for an out-of-range category; otherwise it is whatever that popup's Open returns.
		/// </summary>
		public bool Open(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
		{
			// The format and container switches run before the range check, so even a rejected
			// call leaves the new layout and basic area showing.
			OldFormat.SetActive(false);
			NewFormat.SetActive(true);

			BasicObject.SetActive(true);
			InnerPopupObject.SetActive(false);

			// Hiding every entry first keeps a popup opened by an earlier call from staying
			// visible next to the new one. An empty list makes this loop do nothing.
			foreach (NItemInfoPopupNew.AItemInfoPopup popup in this.ContentsPopupList)
			{
				popup.gameObject.SetActive(false);
			}

			// Both bounds are exclusive, so None, __Max__ and any value outside them are rejected.
			// An integer cast to Contents beyond __Max__ is caught here as well.
			if (false == (NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.None < infoData.ContentsType && infoData.ContentsType < NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.__Max__))
			{
				// Returns with every contents popup already hidden, so a rejected call leaves an
				// empty basic area on screen.
				return false;
			}

			// ContentsPopupList must be ordered like ItemInfoPopup.Contents, starting just after None.
			// Its count must be at least __Max__ - 1. For example, category 1 maps to index 0, and
			// the last valid category maps to the last required slot.
			var contentsIndex = (int)(infoData.ContentsType - 1); // ・アイテムカテゴリー -1 がインデックスに

			// The popup is activated before its Open runs, so Open already sees its object active
			// in the hierarchy.
			this.ContentsPopupList[contentsIndex].gameObject.SetActive(true);
			// The bool from the child popup is returned unchanged, so the caller sees the child's
			// own success or failure.
			return this.ContentsPopupList[contentsIndex].Open(infoData);
		}
		/// <summary>
		/// 보조 정보 팝업을 활성화합니다.
		/// </summary>
		/// <param name="innerPopupInfoData"></param>
		public void OpenInnerPopup(NGameObject.NObject.NField.NControl.ItemInfoPopup.InnerPopupInfoData innerPopupInfoData)
		{
			// Same layout switch as Open, but with the basic area hidden and the inner area shown.
			// Because this runs before validation, an invalid type still hides the basic contents.
			OldFormat.SetActive(false);
			NewFormat.SetActive(true);

			BasicObject.SetActive(false);
			InnerPopupObject.SetActive(true);

			// Rejects None, __Max__ and anything outside them. The method returns nothing, so an
			// ignored type gives the caller no signal.
			if (false == (NGameObject.NObject.NField.NControl.ItemInfoPopup.InnerPopups.None < innerPopupInfoData.InnerPopupType && 
				innerPopupInfoData.InnerPopupType < NGameObject.NObject.NField.NControl.ItemInfoPopup.InnerPopups.__Max__))
			{
				return;
			}

			// InnerPopupList must follow the order of ItemInfoPopup.InnerPopups, starting just
			// after None. For example, type 1 maps to index 0.
			var contentsIndex = (int)(innerPopupInfoData.InnerPopupType - 1); // ・ItemInfoPopup.InnerPopups 카테고리 -1 가 인덱스

			// Only the chosen entry's Open is called. No entry's gameObject is activated or hidden
			// here, so their visibility is left to the inner popups and their shared parent.
			this.InnerPopupList[contentsIndex].Open(innerPopupInfoData);
		}

		/// <summary>
		/// 멀티 오픈
		/// </summary>
		/// <param name="infoData"></param>
		public void MultipleOpen(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
		{
			// Validates and forwards only: no layout switch, no hiding and no activation. The
			// routed popup receives the call in whatever state earlier Open or SetType calls left
			// it.
			if (false == (NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.None < infoData.ContentsType && infoData.ContentsType < NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.__Max__))
			{
				return;
			}

			// The enum range check does not look at the list length. A list with fewer entries
			// than the category needs throws here instead of returning quietly.
			var contentsIndex = (int)(infoData.ContentsType - 1); // ・아이템 카테고리 - 1 인덱스에
			// The popup's MultipleOpen receives the whole infoData, including the ContentsType
			// that was used to pick it.
			this.ContentsPopupList[contentsIndex].MultipleOpen(infoData);
		}
		/// <summary>
		/// 멀티 오픈 닫기(강제 닫기)
		/// </summary>
		/// <param name="infoData"></param>
		public void MultipleClose(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
		{
			// Routes exactly like MultipleOpen, so a close reaches the same list element as the
			// matching open as long as both carry the same ContentsType.
			if (false == (NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.None < infoData.ContentsType && infoData.ContentsType < NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.__Max__))
			{
				return;
			}

			var contentsIndex = (int)(infoData.ContentsType - 1); // ・아이템 카테고리 - 1 인덱스에
			// No active flag is changed here. Any hiding that a forced close needs is up to the
			// popup's MultipleClose.
			this.ContentsPopupList[contentsIndex].MultipleClose(infoData);
		}
		/// <summary>
		/// 가치 산출 연출
		/// </summary>
		/// <param name="infoData"></param>
		public void ValuationEffectStart(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
		{
			// Uses the same bounds check as the other routing methods. An out-of-range category
			// quietly skips the effect rather than raising an error.
			if (false == (NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.None < infoData.ContentsType && infoData.ContentsType < NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.__Max__))
			{
				return;
			}

			var contentsIndex = (int)(infoData.ContentsType - 1); // ・아이템 카테고리 - 1 인덱스에
			// Starts the effect on the routed popup only, with no layout or activation change
			// here. The effect therefore runs on the popup in its current state.
			this.ContentsPopupList[contentsIndex].ValuationEffectStart(infoData);
		}

		/// <summary>
		/// Overrides the base member with an empty body, so this control registers no back button
		/// through it. The only back button call in this class is the StackBackButton push in
		/// SetType's Drop case.
		/// </summary>
		public override void SetBackButton()
		{
		}

		/// <summary>
		/// Also empty, so a tutorial setup call on this control has no effect.
		/// </summary>
		public override void SetTutorial()
		{

		}

		/// <summary>
		/// Configures the fixed popup sets for one usage situation. The opening block resets shared
		/// state so each call starts from every set hidden. Each case then changes only the
		/// elements it names. Anything a case leaves out keeps the value from the previous SetType
		/// call or from the scene.
		/// </summary>
		public void SetType(EType type)
		{
			// All seven set containers are hidden first. Cases that show a set switch its
			// container back on. Cases that only adjust child buttons, such as EquipedItem, leave
			// the container hidden.
			PetPopupSet.gameObject.SetActive(false);
			PetEquipPopup.gameObject.SetActive(false);
			ConsumableInfoPopup.gameObject.SetActive(false);
			EtcInfoPopup.gameObject.SetActive(false);
			EquipInfoPopupSet.gameObject.SetActive(false);
			CashEquipInfoPopupSet.gameObject.SetActive(false);
			DropPopup.gameObject.SetActive(false);

			// These three are disabled on every call, so a case that needs them must enable them
			// again. For example, ConsumeItem enables RegistButton and RequiredLevel, UseItem
			// enables RequiredLevel only, and no case enables RateInfoButton again.
			ConsumableInfoPopup.RegistButton.Disable();
			ConsumableInfoPopup.RequiredLevel.Disable();
			ConsumableInfoPopup.RateInfoButton.Disable();
			


			// Cases do not follow enum order. Values without a case, such as
			// EquipAuctionImpossibleSellItem (11), fall to default and keep only the state left by
			// the reset above.
			switch (type)
			{
				// The default branch adds nothing, so unlisted types end with all sets hidden and
				// the three consumable elements disabled.
				default:
					break;
				// Both equipment sets get the same visibility. Valuation is the only difference:
				// the regular set's ValuationButton gets SetState(true) and the cash set's gets
				// SetState(false). Neither container is activated here, so both stay hidden from
				// the reset.
				case EType.EquipedItem:
					{
						// UnEquip is shown instead of Equip for this value. DropButton is visible
						// but gets SetState(false), whereas EquipSingleItem gives it
						// SetState(true).
						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(true);
						EquipInfoPopupSet.UpgradeButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationButton.SetState(true);
						EquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						EquipInfoPopupSet.ValuationRetryButton.SetState(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						EquipInfoPopupSet.DropButton.SetState(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						// The cash set repeats the regular set's switches, so whichever set is
						// displayed later shows the same buttons. Its UpgradeButton is visible
						// here but hidden in EquipedDestroyedItem.
						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.UpgradeButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ValuationButton.SetState(false);
						CashEquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ValuationRetryButton.SetState(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.DropButton.SetState(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;
				// Same visibility as EquipedItem, except the cash set hides UpgradeButton. No
				// SetState call is made on either set's ValuationButton or ValuationRetryButton,
				// so they keep the state from the last case that set them.
				case EType.EquipedDestroyedItem:
					{
						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(true);
						EquipInfoPopupSet.UpgradeButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						EquipInfoPopupSet.DropButton.SetState(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						// Only UpgradeButton differs from EquipedItem's cash block, switched off
						// here while the regular set above keeps it on.
						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.UpgradeButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.DropButton.SetState(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;
				// The reverse of EquipedItem for the equip pair: Equip is shown, UnEquip hidden,
				// and DropButton gets SetState(true). The valuation state split between the two
				// sets is the same as in EquipedItem.
				case EType.EquipSingleItem:
					{
						EquipInfoPopupSet.EquipButton.gameObject.SetActive(true);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UpgradeButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationButton.SetState(true);
						EquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						EquipInfoPopupSet.ValuationRetryButton.SetState(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						EquipInfoPopupSet.DropButton.SetState(true);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UpgradeButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ValuationButton.SetState(false);
						CashEquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ValuationRetryButton.SetState(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.DropButton.SetState(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;
				// Like EquipSingleItem without the valuation SetState calls. Unlike
				// EquipedDestroyedItem, the cash set keeps UpgradeButton visible here.
				case EType.EquipSingleDestroyedItem:
					{
						EquipInfoPopupSet.EquipButton.gameObject.SetActive(true);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UpgradeButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						EquipInfoPopupSet.DropButton.SetState(true);
						
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UpgradeButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.DropButton.SetState(true);
						
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;
				// Each equipment set is switched on, configured and switched off again. When the
				// case ends, both containers are hidden as the reset left them, with only the
				// child settings changed. Showing one of them happens outside this method.
				case EType.EquipItemShopBuySingItem:
					{
						EquipInfoPopupSet.gameObject.SetActive(true);

						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						// Cancel and buy are shown and sell is hidden, and the item shop price
						// label appears on the single item panel. The compare panel stays off in
						// this single-item variant.
						EquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(true);

						EquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						// baseClipRegion is a Vector4 value, so it is copied, edited and written
						// back. x and y move the clip center offset to 0, and z by w set a 430 by
						// 260 clip window.
						Vector4 vec = EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						// The 20 unit shift is added to the current y rather than assigned. Across
						// shop calls it stacks: a list at y = 0 sits at 20 after one call and at
						// 40 after two, unless something else resets it.
						var vectorPos = EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						// StartLocalPosition gets an absolute (0, 108), independent of the shifted
						// transform position above.
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						// Switched off again right away, so only the button, label and stat list
						// settings made while it was active remain.
						EquipInfoPopupSet.gameObject.SetActive(false);

						CashEquipInfoPopupSet.gameObject.SetActive(true);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(true);

						CashEquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						// The cash set gets the same clip offset, width, shift and start position.
						// Only the clip height differs, 230 instead of 260.
						vec = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 230;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						vectorPos = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						CashEquipInfoPopupSet.gameObject.SetActive(false);
					}
					break;

				// Matches EquipItemShopBuySingItem step for step, except that
				// ComparedItemInfoPopup is switched on in both sets so the compare panel is
				// enabled as well.
				case EType.EquipItemShopBuyDualItem:
					{
						EquipInfoPopupSet.gameObject.SetActive(true);

						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(true);

						EquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);

						Vector4 vec = EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						EquipInfoPopupSet.gameObject.SetActive(false);

						CashEquipInfoPopupSet.gameObject.SetActive(true);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(true);

						CashEquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);

						vec = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 230;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						vectorPos = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						CashEquipInfoPopupSet.gameObject.SetActive(false);
					}
					break;

				// Same layout as the single-item buy case, with ItemShopBuyButton hidden and
				// ItemShopSellButton shown. The item shop price label stays on for selling.
				case EType.EquipItemShopSellSingItem:
					{
						EquipInfoPopupSet.gameObject.SetActive(true);

						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(false);
						EquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);


						EquipInfoPopupSet.gameObject.SetActive(false);

						CashEquipInfoPopupSet.gameObject.SetActive(true);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						vec = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 230;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						vectorPos = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						CashEquipInfoPopupSet.gameObject.SetActive(false);
					}
					break;

				// Uses the GoldLeafShop cancel and buy buttons in place of the ItemShop ones. It
				// swaps the price labels, ItemShopPrice off and GoldLeafShopPrice on.
				// ItemShopCancelButton and ItemShopBuyButton are not touched, so they keep their
				// earlier state.
				case EType.EquipGoldLeafShopBuy:
					{
						EquipInfoPopupSet.gameObject.SetActive(true);

						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.GoldLeafShopCancelButton.gameObject.SetActive(true);
						EquipInfoPopupSet.GoldLeafShopBuyButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						EquipInfoPopupSet.gameObject.SetActive(false);

						CashEquipInfoPopupSet.gameObject.SetActive(true);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.GoldLeafShopCancelButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.GoldLeafShopBuyButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						vec = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 230;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						vectorPos = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						CashEquipInfoPopupSet.gameObject.SetActive(false);
					}
					break;

				// Switches ComparedItemInfoPopup on in both sets, whereas EquipGoldLeafShopBuy
				// leaves it off. Every other setting in the two cases matches.
				case EType.EquipGoldLeafShopBuySingItem:
					{
						EquipInfoPopupSet.gameObject.SetActive(true);

						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.GoldLeafShopCancelButton.gameObject.SetActive(true);
						EquipInfoPopupSet.GoldLeafShopBuyButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);

						Vector4 vec = EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						EquipInfoPopupSet.gameObject.SetActive(false);

						CashEquipInfoPopupSet.gameObject.SetActive(true);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.GoldLeafShopCancelButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.GoldLeafShopBuyButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);

						vec = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 230;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						vectorPos = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						CashEquipInfoPopupSet.gameObject.SetActive(false);
					}
					break;
				// Only WithdrawButton is shown among the equip, store and drop buttons. Containers
				// are not activated, and the shop, auction, upgrade and valuation buttons are not
				// touched, so they keep their earlier state.
				case EType.EquipStorageItem:
					{
						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(true);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;
				// Mirror of EquipStorageItem with StoreButton shown and WithdrawButton hidden,
				// applied identically to both equipment sets.
				case EType.EquipStorageBagItem:
					{
						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(true);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Matches EquipSingleItem in every button and SetState call, except that
				// ComparedItemInfoPopup is on in both sets.
				case EType.EquipCompareItem:
					{
						EquipInfoPopupSet.EquipButton.gameObject.SetActive(true);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UpgradeButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationButton.SetState(true);
						EquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						EquipInfoPopupSet.ValuationRetryButton.SetState(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						EquipInfoPopupSet.DropButton.SetState(true);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UpgradeButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ValuationButton.SetState(false);
						CashEquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ValuationRetryButton.SetState(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.DropButton.SetState(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);
					}
					break;
				// Matches EquipSingleDestroyedItem with the compare panel on. The cash set,
				// though, hides UpgradeButton here while EquipSingleDestroyedItem shows it.
				case EType.EquipCompareDestroyedItem:
					{
						EquipInfoPopupSet.EquipButton.gameObject.SetActive(true);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UpgradeButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						EquipInfoPopupSet.DropButton.SetState(true);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UpgradeButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ValuationButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.DropButton.SetState(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);
					}
					break;
				// Shows the consumable set with UseButton and re-enables the RegistButton and
				// RequiredLevel that the reset disabled. ItemShop and storage elements are not
				// touched here.
				case EType.ConsumeItem:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(true);
						ConsumableInfoPopup.RegistButton.Enable();
						ConsumableInfoPopup.RequiredLevel.Enable();

					}
					break;
				// RegistButton is also hidden through its gameObject here, in addition to the
				// Disable() call from the reset. RequiredLevel is re-enabled for the shop view.
				case EType.ConsumeItemItemShopBuy:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RequiredLevel.Enable();

						// Item shop price, cancel and buy are shown and sell stays hidden.
						// ConsumeItemItemShopSell swaps the buy and sell buttons.
						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(false);
					}
					break;
				// Identical to the item shop buy case except that ItemShopBuyButton is hidden and
				// ItemShopSellButton is shown.
				case EType.ConsumeItemItemShopSell:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RequiredLevel.Enable();

						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(true);
					}
					break;
				// Unlike the equipment gold leaf cases, this reuses ItemShopCancelButton and
				// ItemShopBuyButton. It only swaps the price label from ItemShopPrice to
				// GoldLeafShopPrice.
				case EType.ConsumeItemGoldLeafShopBuy:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RequiredLevel.Enable();

						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(false);

						ConsumableInfoPopup.GoldLeafShopPrice.gameObject.SetActive(true);
					}
					break;
				// The storage and auction consumable cases switch buttons through Enable and
				// Disable rather than gameObject.SetActive. Here WithdrawButton is enabled and Use
				// and Sell are disabled.
				case EType.ConsumeItemStorage:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.Disable();
						ConsumableInfoPopup.WithdrawButton.Enable();
						ConsumableInfoPopup.SellButton.Disable();
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;
				// Same as ConsumeItemStorage with StoreButton enabled in place of WithdrawButton.
				// WithdrawButton itself is not touched.
				case EType.ConsumeItemStorageBag:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.Disable();
						ConsumableInfoPopup.StoreButton.Enable();
						ConsumableInfoPopup.SellButton.Disable();
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;
				// AuctionSellButton is enabled. Buy and cancel are disabled explicitly, so an
				// earlier ConsumeItemAuctionBuy call cannot leave them enabled.
				case EType.ConsumeItemAuctionSell:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.Disable();
						ConsumableInfoPopup.SellButton.Disable();
						ConsumableInfoPopup.AuctionSellButton.Enable();
						ConsumableInfoPopup.AuctionBuyButton.Disable();
						ConsumableInfoPopup.AuctionCancelButton.Disable();
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;
				// Enables buy, cancel and the AuctionPrice element and disables sell, the reverse
				// of ConsumeItemAuctionSell.
				case EType.ConsumeItemAuctionBuy:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.Disable();
						ConsumableInfoPopup.SellButton.Disable();
						ConsumableInfoPopup.AuctionSellButton.Disable();
						ConsumableInfoPopup.AuctionBuyButton.Enable();
						ConsumableInfoPopup.AuctionCancelButton.Enable();
						ConsumableInfoPopup.AuctionPrice.Enable();
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;
				// Differs from ConsumeItem by not re-enabling RegistButton, so it stays disabled
				// from the reset while UseButton and RequiredLevel are shown.
				case EType.UseItem:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(true);
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;
				// Applies the same element settings as ConsumeItemItemShopBuy: item shop price,
				// cancel and buy on, use, sell, register and shop sell hidden.
				case EType.UseItemItemShopBuy:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);

						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;
				// Same as UseItemItemShopBuy with the shop buy and sell buttons swapped.
				case EType.UseItemItemShopSell:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);

						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(true);
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;
				// Mirrors ConsumeItemGoldLeafShopBuy: the ItemShop buttons are reused and
				// GoldLeafShopPrice replaces ItemShopPrice.
				case EType.UseItemGoldLeafShopBuy:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);

						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(false);

						ConsumableInfoPopup.GoldLeafShopPrice.gameObject.SetActive(true);
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;
				// Enables WithdrawButton and disables Use and Sell through Enable and Disable,
				// like ConsumeItemStorage.
				case EType.UseItemStorage:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.Disable();
						ConsumableInfoPopup.SellButton.Disable();
						ConsumableInfoPopup.WithdrawButton.Enable();
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;
				// Enables StoreButton with Use and Sell disabled, like ConsumeItemStorageBag.
				case EType.UseItemStorageBag:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.Disable();
						ConsumableInfoPopup.SellButton.Disable();
						ConsumableInfoPopup.StoreButton.Enable();
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;
				// Unlike ConsumeItemAuctionSell, it neither disables the auction buy and cancel
				// buttons nor enables RequiredLevel. RequiredLevel stays disabled from the reset,
				// and the other two keep their earlier state.
				case EType.UseItemAuctionSell:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.Disable();
						ConsumableInfoPopup.SellButton.Disable();
						ConsumableInfoPopup.AuctionSellButton.Enable();
					}
					break;
				// Enables buy and cancel and disables sell. It does not enable AuctionPrice or
				// RequiredLevel, both of which ConsumeItemAuctionBuy enables.
				case EType.UseItemAuctionBuy:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.Disable();
						ConsumableInfoPopup.SellButton.Disable();
						ConsumableInfoPopup.AuctionSellButton.Disable();
						ConsumableInfoPopup.AuctionBuyButton.Enable();
						ConsumableInfoPopup.AuctionCancelButton.Enable();
					}
					break;
				// Shows the etc set with both bag use buttons hidden. DropButton and BagJewelSet
				// are not touched, so they keep their state from earlier calls.
				case EType.EtcItem:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);

					}
					break;
				// Shows DropButton and the BagJewelSet panel but hides all three jewel action
				// buttons inside it, so the panel appears without jewel actions.
				case EType.EtcItemJewel:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.DropButton.gameObject.SetActive(true);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagJewelSet.gameObject.SetActive(true);
						EtcInfoPopup.JewelSetDropButton.gameObject.SetActive(false);
						EtcInfoPopup.JewelSetAttachButton.gameObject.SetActive(false);
						EtcInfoPopup.JewelSetDetachButton.gameObject.SetActive(false);

					}
					break;
				// Hides the plain DropButton and shows the bag use pair, BagUseSet_UseButton and
				// BagUseSet_DropButton, in its place.
				case EType.EtcItemUse:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(true);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(true);
					}
					break;
				// Hides drop and both bag use buttons, then shows item shop price, cancel and buy.
				// Sell stays hidden.
				case EType.EtcItemItemShopBuy:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);

						EtcInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopSellButton.gameObject.SetActive(false);
					}
					break;
				// Same as EtcItemItemShopBuy with the shop buy and sell buttons swapped.
				case EType.EtcItemItemShopSell:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);

						EtcInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopBuyButton.gameObject.SetActive(false);
						EtcInfoPopup.ItemShopSellButton.gameObject.SetActive(true);
					}
					break;
				// Reuses the ItemShop buttons and shows GoldLeafShopPrice in place of
				// ItemShopPrice, like the consumable gold leaf cases.
				case EType.EtcItemGoldLeafShopBuy:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);

						EtcInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						EtcInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopSellButton.gameObject.SetActive(false);

						EtcInfoPopup.GoldLeafShopPrice.gameObject.SetActive(true);
					}
					break;
				// Switches through Enable and Disable like the consumable storage cases, and hides
				// BagJewelSet explicitly. EtcItemStorageJewel shows that panel with its buttons
				// off.
				case EType.EtcItemStorage:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.WithdrawButton.Enable();
						EtcInfoPopup.DropButton.Disable();
						EtcInfoPopup.BagUseSet_UseButton.Disable();
						EtcInfoPopup.BagUseSet_DropButton.Disable();
						EtcInfoPopup.BagJewelSet.gameObject.SetActive(false);
					}
					break;
				// Same as EtcItemStorage but with BagJewelSet shown and its drop, attach and
				// detach buttons hidden.
				case EType.EtcItemStorageJewel:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.WithdrawButton.Enable();
						EtcInfoPopup.DropButton.Disable();
						EtcInfoPopup.BagUseSet_UseButton.Disable();
						EtcInfoPopup.BagUseSet_DropButton.Disable();
						EtcInfoPopup.BagJewelSet.gameObject.SetActive(true);
						EtcInfoPopup.JewelSetDropButton.gameObject.SetActive(false);
						EtcInfoPopup.JewelSetAttachButton.gameObject.SetActive(false);
						EtcInfoPopup.JewelSetDetachButton.gameObject.SetActive(false);
					}
					break;
				// Enables StoreButton instead of WithdrawButton and hides BagJewelSet.
				// WithdrawButton is not touched.
				case EType.EtcItemStorageBag:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.StoreButton.Enable();
						EtcInfoPopup.DropButton.Disable();
						EtcInfoPopup.BagUseSet_UseButton.Disable();
						EtcInfoPopup.BagUseSet_DropButton.Disable();
						EtcInfoPopup.BagJewelSet.gameObject.SetActive(false);
					}
					break;
				// Store-side version of EtcItemStorageJewel: StoreButton enabled, jewel panel
				// shown without its buttons.
				case EType.EtcItemStorageBagJewel:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.StoreButton.Enable();
						EtcInfoPopup.DropButton.Disable();
						EtcInfoPopup.BagUseSet_UseButton.Disable();
						EtcInfoPopup.BagUseSet_DropButton.Disable();
						EtcInfoPopup.BagJewelSet.gameObject.SetActive(true);
						EtcInfoPopup.JewelSetDropButton.gameObject.SetActive(false);
						EtcInfoPopup.JewelSetAttachButton.gameObject.SetActive(false);
						EtcInfoPopup.JewelSetDetachButton.gameObject.SetActive(false);
					}
					break;
				// Enables AuctionSellButton and disables drop and bag use buttons.
				// AuctionBuyButton and AuctionCancelButton are not touched here.
				case EType.EtcItemAuctionSell:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.AuctionSellButton.Enable();
						EtcInfoPopup.DropButton.Disable();
						EtcInfoPopup.BagUseSet_UseButton.Disable();
						EtcInfoPopup.BagUseSet_DropButton.Disable();
					}
					break;
				// Enables buy and cancel and disables sell, so a sell button enabled by an earlier
				// EtcItemAuctionSell call does not stay enabled.
				case EType.EtcItemAuctionBuy:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.AuctionBuyButton.Enable();
						EtcInfoPopup.AuctionCancelButton.Enable();
						EtcInfoPopup.AuctionSellButton.Disable();
						EtcInfoPopup.DropButton.Disable();
						EtcInfoPopup.BagUseSet_UseButton.Disable();
						EtcInfoPopup.BagUseSet_DropButton.Disable();
					}
					break;
				// JewelSetDropButton gets SetState(true) and is then shown. Attach is shown and
				// Detach hidden; EtcItemJewelDetach makes the opposite choice for those two.
				case EType.EtcItemJewelAttach:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagJewelSet.gameObject.SetActive(true);
						EtcInfoPopup.JewelSetDropButton.SetState(true);
						EtcInfoPopup.JewelSetDropButton.gameObject.SetActive(true);
						EtcInfoPopup.JewelSetAttachButton.gameObject.SetActive(true);
						EtcInfoPopup.JewelSetDetachButton.gameObject.SetActive(false);

					}
					break;
				// Same as EtcItemJewelAttach except that DetachButton is shown and AttachButton
				// hidden.
				case EType.EtcItemJewelDetach:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagJewelSet.gameObject.SetActive(true);
						EtcInfoPopup.JewelSetDropButton.SetState(true);
						EtcInfoPopup.JewelSetDropButton.gameObject.SetActive(true);
						EtcInfoPopup.JewelSetAttachButton.gameObject.SetActive(false);
						EtcInfoPopup.JewelSetDetachButton.gameObject.SetActive(true);
					}
					break;

				// Shows AuctionSellButton and hides AuctionImpossibleSellButton in both sets.
				// AuctionBuyButton and AuctionCancelButton are not touched here, and neither
				// container is activated.
				case EType.EquipAuctionSellItem:
					{
						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.AuctionSellButton.gameObject.SetActive(true);
						EquipInfoPopupSet.AuctionImpossibleSellButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.AuctionSellButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.AuctionImpossibleSellButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;
				// Shows auction buy and cancel and the AuctionPrice label on each single item
				// panel. Sell and impossible-sell are hidden.
				case EType.EquipAuctionBuyItem:
					{
						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.AuctionSellButton.gameObject.SetActive(false);
						EquipInfoPopupSet.AuctionBuyButton.gameObject.SetActive(true);
						EquipInfoPopupSet.AuctionCancelButton.gameObject.SetActive(true);
						EquipInfoPopupSet.AuctionImpossibleSellButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.AuctionPrice.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.AuctionSellButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.AuctionBuyButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.AuctionCancelButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.AuctionImpossibleSellButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.AuctionPrice.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// An explicit empty case, so this value ends with every set hidden and the three
				// consumable elements disabled, exactly as the reset left them.
				case EType.Sell:
					break;

				// Pet cases switch PetPopupSet on and leave it on. Buttons follow EquipedItem,
				// including DropButton SetState(false), but there are no valuation SetState calls.
				case EType.PetEquipedItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(true);
						PetPopupSet.UpgradeButton.gameObject.SetActive(true);
						PetPopupSet.ValuationButton.gameObject.SetActive(true);
						PetPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(true);
						PetPopupSet.DropButton.SetState(false);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Pet counterpart of EquipSingleItem: Equip shown, UnEquip hidden, DropButton
				// SetState(true), compare panel off.
				case EType.PetSingleItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(true);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.UpgradeButton.gameObject.SetActive(true);
						PetPopupSet.ValuationButton.gameObject.SetActive(true);
						PetPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(true);
						PetPopupSet.DropButton.SetState(true);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Applies the same stat list clip as the equipment shop cases, 430 by 260, with
				// the same cumulative 20 unit upward shift and start position (0, 108). The set is
				// left active.
				case EType.PetItemShopBuySingItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(false);
						PetPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						PetPopupSet.ItemShopBuyButton.gameObject.SetActive(true);
						PetPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Same as PetItemShopBuySingItem with the shop buy and sell buttons swapped. The
				// item shop price stays visible.
				case EType.PetItemShopSellSingItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(false);
						PetPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						PetPopupSet.ItemShopBuyButton.gameObject.SetActive(false);
						PetPopupSet.ItemShopSellButton.gameObject.SetActive(true);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Uses the GoldLeafShop buttons and GoldLeafShopPrice, like EquipGoldLeafShopBuy,
				// but without switching the set off afterwards.
				case EType.PetGoldLeafShopBuy:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(false);
						PetPopupSet.GoldLeafShopCancelButton.gameObject.SetActive(true);
						PetPopupSet.GoldLeafShopBuyButton.gameObject.SetActive(true);
						PetPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.gameObject.SetActive(true);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Identical to PetGoldLeafShopBuy except that ComparedItemInfoPopup is switched
				// on.
				case EType.PetGoldLeafShopBuySingItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(false);
						PetPopupSet.GoldLeafShopCancelButton.gameObject.SetActive(true);
						PetPopupSet.GoldLeafShopBuyButton.gameObject.SetActive(true);
						PetPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.gameObject.SetActive(true);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);

						Vector4 vec = PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Shows only WithdrawButton among equip, store and drop. Shop, auction, upgrade
				// and valuation buttons keep their earlier state.
				case EType.PetStorageItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(true);
						PetPopupSet.DropButton.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Shows StoreButton in place of WithdrawButton, otherwise matching PetStorageItem.
				case EType.PetStorageBagItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(true);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Unlike EquipAuctionSellItem, this also hides AuctionBuyButton and
				// AuctionCancelButton, so an earlier auction buy call cannot leave them showing.
				case EType.PetAuctionSellItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.AuctionSellButton.gameObject.SetActive(true);
						PetPopupSet.AuctionBuyButton.gameObject.SetActive(false);
						PetPopupSet.AuctionCancelButton.gameObject.SetActive(false);
						PetPopupSet.AuctionImpossibleSellButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Shows auction buy and cancel plus the AuctionPrice label, with sell and
				// impossible-sell hidden.
				case EType.PetAuctionBuyItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.AuctionSellButton.gameObject.SetActive(false);
						PetPopupSet.AuctionBuyButton.gameObject.SetActive(true);
						PetPopupSet.AuctionCancelButton.gameObject.SetActive(true);
						PetPopupSet.AuctionImpossibleSellButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.SingleItemInfoPopup.AuctionPrice.gameObject.SetActive(true);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Pet counterpart of EquipCompareItem, with the compare panel on and no valuation
				// SetState calls.
				case EType.PetCompareItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(true);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.UpgradeButton.gameObject.SetActive(true);
						PetPopupSet.ValuationButton.gameObject.SetActive(true);
						PetPopupSet.ValuationRetryButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(true);
						PetPopupSet.DropButton.SetState(true);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);
					}
					break;

				// The PetEquipPopup cases repeat the matching PetPopupSet cases element for
				// element, but on the other set and its own children.
				case EType.PetEquipEquipedItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(false);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(true);
						PetEquipPopup.UpgradeButton.gameObject.SetActive(true);
						PetEquipPopup.ValuationButton.gameObject.SetActive(true);
						PetEquipPopup.ValuationRetryButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(true);
						PetEquipPopup.DropButton.SetState(false);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Equip shown, UnEquip hidden and DropButton SetState(true), the same as
				// PetSingleItem.
				case EType.PetEquipSingleItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(true);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.UpgradeButton.gameObject.SetActive(true);
						PetEquipPopup.ValuationButton.gameObject.SetActive(true);
						PetEquipPopup.ValuationRetryButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(true);
						PetEquipPopup.DropButton.SetState(true);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Uses the same 430 by 260 clip, cumulative 20 unit shift and (0, 108) start
				// position as the other shop cases. The set is left active.
				case EType.PetEquipItemShopBuySingItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(false);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(false);
						PetEquipPopup.ItemShopCancelButton.gameObject.SetActive(true);
						PetEquipPopup.ItemShopBuyButton.gameObject.SetActive(true);
						PetEquipPopup.ItemShopSellButton.gameObject.SetActive(false);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition;
						PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetEquipPopup.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Sell variant of PetEquipItemShopBuySingItem, with the shop buy button hidden and
				// the sell button shown.
				case EType.PetEquipItemShopSellSingItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(false);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(false);
						PetEquipPopup.ItemShopCancelButton.gameObject.SetActive(true);
						PetEquipPopup.ItemShopBuyButton.gameObject.SetActive(false);
						PetEquipPopup.ItemShopSellButton.gameObject.SetActive(true);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(true);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition;
						PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetEquipPopup.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Gold leaf buttons and GoldLeafShopPrice on, ItemShopPrice off, compare panel
				// off.
				case EType.PetEquipGoldLeafShopBuy:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(false);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(false);
						PetEquipPopup.GoldLeafShopCancelButton.gameObject.SetActive(true);
						PetEquipPopup.GoldLeafShopBuyButton.gameObject.SetActive(true);
						PetEquipPopup.ItemShopSellButton.gameObject.SetActive(false);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						PetEquipPopup.SingleItemInfoPopup.GoldLeafShopPrice.gameObject.SetActive(true);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition;
						PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetEquipPopup.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Same as PetEquipGoldLeafShopBuy with ComparedItemInfoPopup switched on.
				case EType.PetEquipGoldLeafShopBuySingItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(false);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(false);
						PetEquipPopup.GoldLeafShopCancelButton.gameObject.SetActive(true);
						PetEquipPopup.GoldLeafShopBuyButton.gameObject.SetActive(true);
						PetEquipPopup.ItemShopSellButton.gameObject.SetActive(false);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						PetEquipPopup.SingleItemInfoPopup.GoldLeafShopPrice.gameObject.SetActive(true);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(true);

						Vector4 vec = PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition;
						PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetEquipPopup.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Withdraw-only button layout for a stored pet equipment item.
				case EType.PetEquipStorageItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(false);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(true);
						PetEquipPopup.DropButton.gameObject.SetActive(false);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Store-only button layout, the counterpart of PetEquipStorageItem.
				case EType.PetEquipStorageBagItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(false);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(true);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(false);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Hides auction buy, cancel and impossible-sell explicitly and shows only auction
				// sell.
				case EType.PetEquipAuctionSellItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(false);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.AuctionSellButton.gameObject.SetActive(true);
						PetEquipPopup.AuctionBuyButton.gameObject.SetActive(false);
						PetEquipPopup.AuctionCancelButton.gameObject.SetActive(false);
						PetEquipPopup.AuctionImpossibleSellButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(false);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Shows auction buy, cancel and the AuctionPrice label on the single item panel.
				case EType.PetEquipAuctionBuyItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(false);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.AuctionSellButton.gameObject.SetActive(false);
						PetEquipPopup.AuctionBuyButton.gameObject.SetActive(true);
						PetEquipPopup.AuctionCancelButton.gameObject.SetActive(true);
						PetEquipPopup.AuctionImpossibleSellButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(false);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.SingleItemInfoPopup.AuctionPrice.gameObject.SetActive(true);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);
					}
					break;

				// Equip, upgrade, valuation and drop are shown with SetState(true) on drop, and
				// the compare panel is on.
				case EType.PetEquipCompareItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(true);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.UpgradeButton.gameObject.SetActive(true);
						PetEquipPopup.ValuationButton.gameObject.SetActive(true);
						PetEquipPopup.ValuationRetryButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(true);
						PetEquipPopup.DropButton.SetState(true);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(true);
					}
					break;

				// Only DropPopup is shown, since the reset hid every item set. The cancel button
				// is pushed onto StackBackButton each time this case runs.
				case EType.Drop:
					{
						DropPopup.gameObject.SetActive(true);
						StackBackButton.Push(DropPopup.CancelButton);
					}
					break;
				case EType.Upgrade:
					{
						// Shows only the regular equipment set, with a CloseButton and the single
						// item panel. The compare panel and the equip, unequip, drop, store and
						// withdraw buttons are hidden.
						this.EquipInfoPopupSet.gameObject.SetActive(true);


						this.EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						this.EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						this.EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						this.EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						this.EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						this.EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
						this.EquipInfoPopupSet.CloseButton.gameObject.SetActive(true);
						this.EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);

						// This is the offset that brings the single item panel to local (0, 0, 0).
						// For example, a panel at (-220, 15, 0) gives (220, -15, 0).
						Vector3 moveOriginPosition = Vector3.zero - this.EquipInfoPopupSet.SingleItemInfoPopup.gameObject.transform.localPosition;
						// The close button gets the same offset, so its spacing from the panel is
						// kept: with that offset, a button at (180, 200, 0) moves to (400, 185,
						// 0). The panel then sits at the origin, so a later Upgrade call computes
						// a zero offset and moves nothing.
						this.EquipInfoPopupSet.CloseButton.gameObject.transform.localPosition += moveOriginPosition;
						this.EquipInfoPopupSet.SingleItemInfoPopup.gameObject.transform.localPosition += moveOriginPosition;

					}
					break;
				// Same steps as EquipItemShopBuySingItem, including the clip heights 260 and 230
				// and the on-then-off toggling. The one difference is that ItemShopPrice is hidden
				// in both sets.
				case EType.EquipItemEventCoinShopBuySingItem:
					{
						EquipInfoPopupSet.gameObject.SetActive(true);

						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);

						Vector4 vec = EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						EquipInfoPopupSet.gameObject.SetActive(false);

						CashEquipInfoPopupSet.gameObject.SetActive(true);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(true);

						CashEquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						vec = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 230;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						vectorPos = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						CashEquipInfoPopupSet.gameObject.SetActive(false);
					}
					break;

				// Dual-item event coin variant, the same as the single one except that the compare
				// panel is switched on in both sets.
				case EType.EquipItemEventCoinShopBuyDualItem:
					{
						EquipInfoPopupSet.gameObject.SetActive(true);

						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(true);

						EquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);

						Vector4 vec = EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						EquipInfoPopupSet.gameObject.SetActive(false);

						CashEquipInfoPopupSet.gameObject.SetActive(true);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(true);

						CashEquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);

						vec = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 230;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						vectorPos = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						CashEquipInfoPopupSet.gameObject.SetActive(false);
					}
					break;

				// Shows EventCountLimit alongside the shop cancel and buy buttons. ItemShopPrice
				// is not touched here, unlike EtcItemEventCoinShopSell, which hides it.
				case EType.EtcItemEventCoinShopBuy:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);

						EtcInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopSellButton.gameObject.SetActive(false);

						EtcInfoPopup.EventCountLimit.gameObject.SetActive(true);
					}
					break;

				// Uses the etc set with only the shop cancel and buy buttons shown. No price or
				// count label is changed in this case.
				case EType.GoldApplePieceShopBuyItem:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);

						EtcInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopSellButton.gameObject.SetActive(false);
					}
					break;

				// Hides ItemShopPrice, shows EventCountLimit and re-enables RequiredLevel, with
				// the ItemShop cancel and buy buttons reused for the purchase.
				case EType.UseItemEventCoinShopBuy:
					{

						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);

						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RequiredLevel.Enable();

						ConsumableInfoPopup.EventCountLimit.gameObject.SetActive(true);
					}
					break;
				// Same element settings as UseItemEventCoinShopBuy, with RequiredLevel enabled
				// before the shop elements instead of after.
				case EType.ConsumeItemEventCoinShopBuy:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RequiredLevel.Enable();

						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(false);

						ConsumableInfoPopup.EventCountLimit.gameObject.SetActive(true);
					}
					break;

				// Sell variant: shop sell and cancel shown, buy hidden, ItemShopPrice hidden.
				// EventCountLimit is not touched in the sell cases.
				case EType.UseItemEventCoinShopSell:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);

						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(true);
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;

				// Event coin sell layout for both equipment sets, with the same clip, shift and
				// on-then-off toggling as the item shop sell case and ItemShopPrice hidden.
				case EType.EquipEventCoinShopSellSingItem:
					{
						EquipInfoPopupSet.gameObject.SetActive(true);

						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						EquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(false);
						EquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);


						EquipInfoPopupSet.gameObject.SetActive(false);

						CashEquipInfoPopupSet.gameObject.SetActive(true);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						vec = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 230;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						vectorPos = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						CashEquipInfoPopupSet.gameObject.SetActive(false);
					}
					break;

				// Etc sell variant, with ItemShopPrice hidden and shop cancel and sell shown.
				case EType.EtcItemEventCoinShopSell:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);

						EtcInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						EtcInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopBuyButton.gameObject.SetActive(false);
						EtcInfoPopup.ItemShopSellButton.gameObject.SetActive(true);
					}
					break;
				// Consumable sell variant, with RequiredLevel enabled and ItemShopPrice hidden.
				case EType.ConsumeItemEventCoinShopSell:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RequiredLevel.Enable();

						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(true);
					}
					break;

				// Pet event coin buy: ItemShopPrice hidden, shop cancel and buy shown, and the
				// usual shop clip and shift applied to the pet stat list.
				case EType.PetEventCoinShopBuySingItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(false);
						PetPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						PetPopupSet.ItemShopBuyButton.gameObject.SetActive(true);
						PetPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;
				// Sell counterpart of PetEventCoinShopBuySingItem, with the buy and sell buttons
				// swapped.
				case EType.PetEventCoinShopSellSingItem:
					{
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(false);
						PetPopupSet.ItemShopCancelButton.gameObject.SetActive(true);
						PetPopupSet.ItemShopBuyButton.gameObject.SetActive(false);
						PetPopupSet.ItemShopSellButton.gameObject.SetActive(true);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Pet equipment event coin buy, mirroring PetEventCoinShopBuySingItem on
				// PetEquipPopup.
				case EType.PetEquipEventCoinShopBuySingItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(false);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(false);
						PetEquipPopup.ItemShopCancelButton.gameObject.SetActive(true);
						PetEquipPopup.ItemShopBuyButton.gameObject.SetActive(true);
						PetEquipPopup.ItemShopSellButton.gameObject.SetActive(false);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition;
						PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetEquipPopup.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Pet equipment event coin sell, mirroring PetEventCoinShopSellSingItem on
				// PetEquipPopup.
				case EType.PetEquipEventCoinShopSellSingItem:
					{
						PetEquipPopup.gameObject.SetActive(true);

						PetEquipPopup.EquipButton.gameObject.SetActive(false);
						PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
						PetEquipPopup.StoreButton.gameObject.SetActive(false);
						PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
						PetEquipPopup.DropButton.gameObject.SetActive(false);
						PetEquipPopup.ItemShopCancelButton.gameObject.SetActive(true);
						PetEquipPopup.ItemShopBuyButton.gameObject.SetActive(false);
						PetEquipPopup.ItemShopSellButton.gameObject.SetActive(true);
						PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
						PetEquipPopup.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);

						Vector4 vec = PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetEquipPopup.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition;
						PetEquipPopup.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetEquipPopup.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Reuses the ItemShop cancel and buy buttons, hides ItemShopPrice and shows
				// MureungPrice in its place, then enables RequiredLevel.
				case EType.UseItemMureungShopBuy:
					{

						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);

						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.MureungPrice.gameObject.SetActive(true);
						ConsumableInfoPopup.RequiredLevel.Enable();
					}
					break;
				// Same settings as UseItemMureungShopBuy, with RequiredLevel enabled first.
				case EType.ConsumeItemMureungShopBuy:
					{
						ConsumableInfoPopup.gameObject.SetActive(true);
						ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
						ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);
						ConsumableInfoPopup.RequiredLevel.Enable();

						ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(false);
						ConsumableInfoPopup.MureungPrice.gameObject.SetActive(true);
					}
					break;
				// Etc Mureung purchase: ItemShop buttons reused, ItemShopPrice hidden and
				// MureungPrice shown.
				case EType.EtcItemMureungShopBuy:
					{
						EtcInfoPopup.gameObject.SetActive(true);
						EtcInfoPopup.DropButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
						EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);

						EtcInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						EtcInfoPopup.ItemShopCancelButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopBuyButton.gameObject.SetActive(true);
						EtcInfoPopup.ItemShopSellButton.gameObject.SetActive(false);
						EtcInfoPopup.MureungPrice.gameObject.SetActive(true);
					}
					break;
				case EType.EquipMureungShopBuy:
				{
					// The equipment sets use dedicated MureungShopCancelButton and
					// MureungShopBuyButton, so the ItemShop cancel and buy buttons are hidden. The
					// single item panel shows MureungPrice, and the compare panel stays off.
					EquipInfoPopupSet.gameObject.SetActive(true);

					EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
					EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
					EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
					EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
					EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
					EquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(false);
					EquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(false);
					EquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
					EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
					EquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
					EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					EquipInfoPopupSet.MureungShopCancelButton.gameObject.SetActive(true);
					EquipInfoPopupSet.MureungShopBuyButton.gameObject.SetActive(true);
					EquipInfoPopupSet.SingleItemInfoPopup.MureungPrice.gameObject.SetActive(true);

					Vector4 vec = EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
					vec.x = 0;
					vec.y = 0;
					vec.z = 430;
					vec.w = 260;
					EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
					var vectorPos = EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
					EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
					EquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

					EquipInfoPopupSet.gameObject.SetActive(false);
					// The cash set takes the same Mureung settings with clip height 230, and is
					// then switched off like the regular set.
					CashEquipInfoPopupSet.gameObject.SetActive(true);

					CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
					CashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
					CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					CashEquipInfoPopupSet.MureungShopCancelButton.gameObject.SetActive(true);
					CashEquipInfoPopupSet.MureungShopBuyButton.gameObject.SetActive(true);
					CashEquipInfoPopupSet.SingleItemInfoPopup.MureungPrice.gameObject.SetActive(true);

					vec = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
					vec.x = 0;
					vec.y = 0;
					vec.z = 430;
					vec.w = 230;
					CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
					vectorPos = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
					CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
					CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

					CashEquipInfoPopupSet.gameObject.SetActive(false);
					}
					break;

				case EType.EquipMureungShopBuySingleItem:
					{
						// Hides the GoldLeaf buttons and GoldLeafShopPrice rather than the
						// ItemShop cancel and buy buttons, and switches the compare panel on.
						// EquipMureungShopBuy makes the opposite choice on both points.
						EquipInfoPopupSet.gameObject.SetActive(true);

						EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						EquipInfoPopupSet.GoldLeafShopCancelButton.gameObject.SetActive(false);
						EquipInfoPopupSet.GoldLeafShopBuyButton.gameObject.SetActive(false);
						EquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						EquipInfoPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.gameObject.SetActive(false);
						EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);
						EquipInfoPopupSet.MureungShopCancelButton.gameObject.SetActive(true);
						EquipInfoPopupSet.MureungShopBuyButton.gameObject.SetActive(true);
						EquipInfoPopupSet.SingleItemInfoPopup.MureungPrice.gameObject.SetActive(true);


						Vector4 vec = EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						EquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						EquipInfoPopupSet.gameObject.SetActive(false);

						CashEquipInfoPopupSet.gameObject.SetActive(true);

						CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.GoldLeafShopCancelButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.GoldLeafShopBuyButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						CashEquipInfoPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.gameObject.SetActive(false);
						CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(true);
						CashEquipInfoPopupSet.MureungShopCancelButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.MureungShopBuyButton.gameObject.SetActive(true);
						CashEquipInfoPopupSet.SingleItemInfoPopup.MureungPrice.gameObject.SetActive(true);

						vec = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 230;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						vectorPos = CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						CashEquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

						CashEquipInfoPopupSet.gameObject.SetActive(false);
					}
					break;

				case EType.PetMureungShopBuySingItem:
					{
						// Takes the same element choices as EquipMureungShopBuySingleItem except
						// that the compare panel stays off. The pet set is left active.
						PetPopupSet.gameObject.SetActive(true);

						PetPopupSet.EquipButton.gameObject.SetActive(false);
						PetPopupSet.UnEquipButton.gameObject.SetActive(false);
						PetPopupSet.StoreButton.gameObject.SetActive(false);
						PetPopupSet.WithdrawButton.gameObject.SetActive(false);
						PetPopupSet.DropButton.gameObject.SetActive(false);
						PetPopupSet.GoldLeafShopCancelButton.gameObject.SetActive(false);
						PetPopupSet.GoldLeafShopBuyButton.gameObject.SetActive(false);
						PetPopupSet.ItemShopSellButton.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
						PetPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
						PetPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.gameObject.SetActive(false);
						PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
						PetPopupSet.MureungShopCancelButton.gameObject.SetActive(true);
						PetPopupSet.MureungShopBuyButton.gameObject.SetActive(true);
						PetPopupSet.SingleItemInfoPopup.MureungPrice.gameObject.SetActive(true);


						Vector4 vec = PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
						vec.x = 0;
						vec.y = 0;
						vec.z = 430;
						vec.w = 260;
						PetPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = vec;
						var vectorPos = PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
						PetPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(vectorPos.x, vectorPos.y + 20.0f, vectorPos.z);
						PetPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);
					}
					break;

				// Only UseButton is hidden and RequiredLevel enabled. Other consumable buttons
				// keep their previous state, and RegistButton and RateInfoButton stay disabled
				// from the reset.
				case EType.TicketMinidungeon:
					// 미니던전 이용권
					ConsumableInfoPopup.gameObject.SetActive(true);
					ConsumableInfoPopup.UseButton.gameObject.SetActive(false);


					ConsumableInfoPopup.RequiredLevel.Enable();
				

					break;

				// Walks through every item set in turn, switching each on, hiding its buttons and
				// price labels, then switching it off again. When the case ends, every set
				// container is hidden.
				case EType.GoldAppleSpecialItem:
					// 황금 사과 특수 아이템
					EquipInfoPopupSet.gameObject.SetActive(true);

					// The regular equipment set hides all equip, store, drop and ItemShop buttons,
					// leaving only the single item panel and its stat list enabled underneath.
					EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
					EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
					EquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
					EquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
					EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
					EquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(false);
					EquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(false);
					EquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
					// StatList is switched on explicitly here. Only the regular equipment set gets
					// the 430 by 260 clip and the 20 unit shift; the cash set's stat list is not
					// adjusted in this case.
					EquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);		//item setting
					EquipInfoPopupSet.SingleItemInfoPopup.StatList.gameObject.SetActive(true);

					Vector4 GoldAppleSpEquipvec = EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion;
					GoldAppleSpEquipvec.x = 0;
					GoldAppleSpEquipvec.y = 0;
					GoldAppleSpEquipvec.z = 430;
					GoldAppleSpEquipvec.w = 260;
					EquipInfoPopupSet.SingleItemInfoPopup.StatList.ScrollView.panel.baseClipRegion = GoldAppleSpEquipvec;
					var GoldAppleSpEquipVectorPos = EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition;
					EquipInfoPopupSet.SingleItemInfoPopup.StatList.transform.localPosition = new Vector3(GoldAppleSpEquipVectorPos.x, GoldAppleSpEquipVectorPos.y + 20.0f, GoldAppleSpEquipVectorPos.z);
					EquipInfoPopupSet.SingleItemInfoPopup.StatList.StartLocalPosition = new Vector2(0, 108);

					EquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
					EquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

					EquipInfoPopupSet.gameObject.SetActive(false);

					CashEquipInfoPopupSet.gameObject.SetActive(true);

					// The cash set hides the same buttons and price label as the regular set
					// above, but gets no stat list changes.
					CashEquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.StoreButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.WithdrawButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.DropButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.ItemShopCancelButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.ItemShopBuyButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.ItemShopSellButton.gameObject.SetActive(false);
					CashEquipInfoPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
					CashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.gameObject.SetActive(false);
					CashEquipInfoPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);

					CashEquipInfoPopupSet.gameObject.SetActive(false);

					ConsumableInfoPopup.gameObject.SetActive(true);

					ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
					ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
					ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);
					// RateInfoButton is hidden through its gameObject here, on top of the
					// Disable() call from the reset.
					ConsumableInfoPopup.RateInfoButton.gameObject.SetActive(false);
					ConsumableInfoPopup.RequiredLevel.Enable();

					ConsumableInfoPopup.ItemShopPrice.gameObject.SetActive(false);
					ConsumableInfoPopup.ItemShopCancelButton.gameObject.SetActive(false);
					ConsumableInfoPopup.ItemShopBuyButton.gameObject.SetActive(false);
					ConsumableInfoPopup.ItemShopSellButton.gameObject.SetActive(false);

					ConsumableInfoPopup.gameObject.SetActive(false);

					EtcInfoPopup.gameObject.SetActive(true);
					// The etc set hides its drop, bag use and shop buttons and both the item shop
					// and gold leaf price labels.
					EtcInfoPopup.DropButton.gameObject.SetActive(false);
					EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
					EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);

					EtcInfoPopup.ItemShopPrice.gameObject.SetActive(false);
					EtcInfoPopup.ItemShopCancelButton.gameObject.SetActive(false);
					EtcInfoPopup.ItemShopBuyButton.gameObject.SetActive(false);
					EtcInfoPopup.ItemShopSellButton.gameObject.SetActive(false);
					EtcInfoPopup.GoldLeafShopPrice.gameObject.SetActive(false);

					EtcInfoPopup.gameObject.SetActive(false);

					PetPopupSet.gameObject.SetActive(true);

					PetPopupSet.EquipButton.gameObject.SetActive(false);
					PetPopupSet.UnEquipButton.gameObject.SetActive(false);
					PetPopupSet.UpgradeButton.gameObject.SetActive(false);
					PetPopupSet.ValuationButton.gameObject.SetActive(false);
					PetPopupSet.ValuationRetryButton.gameObject.SetActive(false);
					PetPopupSet.StoreButton.gameObject.SetActive(false);
					PetPopupSet.WithdrawButton.gameObject.SetActive(false);
					PetPopupSet.DropButton.gameObject.SetActive(false);
					PetPopupSet.SingleItemInfoPopup.gameObject.SetActive(true);
					PetPopupSet.ComparedItemInfoPopup.gameObject.SetActive(false);
					// The pet set's compare arrow buttons are hidden, which no other case in this
					// switch does.
					PetPopupSet.ComparedItemLeftButton.gameObject.SetActive(false);
					PetPopupSet.ComparedItemRightButton.gameObject.SetActive(false);

					PetPopupSet.gameObject.SetActive(false);

					PetEquipPopup.gameObject.SetActive(true);

					// The pet equipment set also gets its upgrade and valuation buttons hidden,
					// unlike the equipment sets in this case.
					PetEquipPopup.EquipButton.gameObject.SetActive(false);
					PetEquipPopup.UnEquipButton.gameObject.SetActive(false);
					PetEquipPopup.UpgradeButton.gameObject.SetActive(false);
					PetEquipPopup.ValuationButton.gameObject.SetActive(false);
					PetEquipPopup.ValuationRetryButton.gameObject.SetActive(false);
					PetEquipPopup.StoreButton.gameObject.SetActive(false);
					PetEquipPopup.WithdrawButton.gameObject.SetActive(false);
					PetEquipPopup.DropButton.gameObject.SetActive(false);
					PetEquipPopup.SingleItemInfoPopup.gameObject.SetActive(true);
					PetEquipPopup.ComparedItemInfoPopup.gameObject.SetActive(false);

					// Last step of the case: every set container is off again, matching the state
					// the reset produced.
					PetEquipPopup.gameObject.SetActive(false);
					break;
			}
		}

		/// <summary>
		/// Hides equip, unequip and drop on the regular equipment, pet and pet equipment sets, the
		/// consumable and etc action buttons, and both drop dialog buttons. Containers, the cash
		/// equipment set and the shop or auction buttons are not changed, so they keep the state
		/// SetType left.
		/// </summary>
		public void ButtonAllDisable()
		{
			EquipInfoPopupSet.EquipButton.gameObject.SetActive(false);
			EquipInfoPopupSet.DropButton.gameObject.SetActive(false);
			EquipInfoPopupSet.UnEquipButton.gameObject.SetActive(false);

			// The consumable buttons are hidden through gameObject.SetActive here, while SetType's
			// reset uses Disable() on RegistButton.
			ConsumableInfoPopup.RegistButton.gameObject.SetActive(false);
			ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
			ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
			// RateInfoButton goes through Disable() the same way as in SetType's reset, rather
			// than through its gameObject.
			ConsumableInfoPopup.RateInfoButton.Disable();

			// Hides the plain drop button and both bag use buttons on the etc set. The jewel panel
			// buttons are not touched.
			EtcInfoPopup.DropButton.gameObject.SetActive(false);
			EtcInfoPopup.BagUseSet_UseButton.gameObject.SetActive(false);
			EtcInfoPopup.BagUseSet_DropButton.gameObject.SetActive(false);

			PetPopupSet.EquipButton.gameObject.SetActive(false);
			PetPopupSet.DropButton.gameObject.SetActive(false);
			PetPopupSet.UnEquipButton.gameObject.SetActive(false);

			PetEquipPopup.EquipButton.gameObject.SetActive(false);
			PetEquipPopup.DropButton.gameObject.SetActive(false);
			PetEquipPopup.UnEquipButton.gameObject.SetActive(false);

			// Hides both drop dialog buttons. The dialog itself stays active if SetType's Drop
			// case showed it.
			DropPopup.CancelButton.gameObject.SetActive(false);
			DropPopup.ConfirmButton.gameObject.SetActive(false);
		}
	}
}
