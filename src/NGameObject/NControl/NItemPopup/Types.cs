/*
 * Shared constants and enums for the item popup. TextColor holds Color32 values for class
 * permission and stat comparison, plus bracketed hex color strings. Types holds the enums for
 * popup kind, inner popup, info kind, contents context and button layout.
 */
using UnityEngine;

namespace NGameObject.NControl.NItemPopup {
	public class TextColor {
		#region 상수

		#region 착용 가능 상태 색상

		/// <summary>
		/// Every color here has alpha 255, so all are fully opaque.
		/// </summary>
		public static readonly Color32 COLOR_CLASS_PERMISSION = new Color32( 6, 165, 88, 255 );
		public static readonly Color32 COLOR_CLASS_NONE_PERMISSION = new Color32( 254, 0, 18, 255 );

		#endregion



		#region 능력치 비교 색상

		public static readonly Color32 COLOR_OPTION_BASE = new Color32( 102, 102, 102, 255 );	// 기본 : 회색
		public static readonly Color32 COLOR_OPTION_SPECIAL = new Color32( 243, 114, 0, 255 );	// 중첩 : 주황색
		public static readonly Color32 COLOR_OPTION_COMPARE_UP = new Color32( 224, 53, 25, 255 );	// 상승 : 빨간색
		public static readonly Color32 COLOR_OPTION_COMPARE_DOWN = new Color32( 0, 90, 255, 255 );	// 하강 : 파란색

		#endregion



		#region 감정 색상

		/// <summary>
		/// Unlike the Color32 values above, these strings are static but not readonly, so any code
		/// can reassign them.
		/// </summary>
		public static string Gray = "[777777]";
		public static string GrayHighlight = "[666666]";
		public static string Blue = "[00B0CA]";

		public static string Green = "[69A000]";

		public static string Orange = "[F37200]";

		public static string Red = "[E03519]";

		public static string Rare = "[22BBFF]";
		public static string Epic = "[AA11EE]";
		public static string Unique = "[FFC500]";
		public static string Legendary = "[AAEE00]";

		#endregion

		#endregion
	}



	public class Types {
		#region 열거형

		#region PopupType

		/// <summary>
		/// Explicit int base with None first, so None is 0 and a default-initialized field reads as
		/// None.
		/// </summary>
		public enum PopupType : int {
			None,
			Box,
			Consumable,
			Equip,
			EquipCash,
			Etc,
			Package,
			Pet,
			PetEquip,
		}
		#endregion



		#region InnerPopupType

		/// <summary>
		/// Values follow declaration order from None = 0, so inserting a member shifts every later
		/// value wherever these are stored or compared as ints.
		/// </summary>
		public enum InnerPopupType : int {
			None,

			ItemPopupBoxInfoChoiceConfirmPopup,
			ItemPopupBoxInfoChoicePopup,
			ItemPopupBoxInfoConfirmPopup,
			ItemPopupBoxInfoFailPopup,
			ItemPopupBoxInfoSuccessPopup,
			ItemPopupDropPopup,
			ItemPopupMultiEquipSlotPopup,
			ItemPopupPotentialReValuationChoosePopup,
			ItemPopupPotentialReValuationCompletePopup,
			ItemPopupPotentialReValuationConfirmPopup,
			ItemPopupPotentialReValuationFailPopup,
			ItemPopupPotentialReValuationNotChoosePopup,
			ItemPopupPotentialReValuationPopup,
			ItemPopupPotentialValuationPopup,
			ItemPopupSetItemPopup,
			ItemPopupUpgradePopup,
			ItemPopupPetSlotSelectPopup,
			ItemPopupPetEquipConfirmPopup,
			ItemPopupPetEquipReplacePopup,
			JewelAttach,
		}

		#endregion



		#region InfoType

		/// <summary>
		/// Base is 0 and therefore the default.
		/// </summary>
		public enum InfoType {
			Base,
			Compare,
		}

		#endregion



		#region ContentsType

		/// <summary>
		/// Blank lines only group members by screen; the numbering runs on without gaps from None =
		/// 0.
		/// </summary>
		public enum ContentsType {
			None,

			Auction_Sell,
			Auction_Buy,

			SuitBag_Bag,
			Storage,

			Shop_Metho_Sell,
			Shop_Metho_Buy,
			Shop_Goldleaf_Buy,
			Shop_Mureung_Buy,
			Shop_Event_Buy,
			Shop_GoldApplePieceShop_Buy,

			Store_Metho_Sell,
			Store_Metho_Buy,
			Store_Goldleaf_Buy,
			Store_Mureung_Buy,
			Store_Event_Buy,
			Store_GoldApplePiece_Buy,
			Store_Crystal_DirectBuy,
			Store_Crystal_PackageItemDetail,

			Box_ItemDetail,
		}

		#endregion



		#region ButtonType

		/// <summary>
		/// Also numbered from None = 0 in declaration order. Names shared with ContentsType do not
		/// share its values: Auction_Sell is 9 here but 1 there.
		/// </summary>
		public enum ButtonType {
			None,

			Multi,
			Multi_ItemPopupClose,
			Compare,

			SuitBag_Bag_Info,
			SuitBag_Bag_Info_Upgrade,
			SuitBag_Suit_Info,

			Storage_Bag,
			Storage_Storage,

			Auction_Sell,
			Auction_Buy,

			Shop_Metho_Sell,
			Shop_Metho_Sell_PageMove,
			Shop_Metho_Buy,
			Shop_Goldleaf_Buy,
			Shop_Mureung_Buy,
			Shop_Event_Buy,
			Shop_GoldApplePiece_Buy,

			Store_Metho_Sell,
			Store_Metho_Buy,
			Store_Goldleaf_Buy,
			Store_Mureung_Buy,
			Store_Event_Buy,
			Store_GoldApplePiece_Buy,
			Store_Crystal_DirectBuy,
		}

		#endregion

		#endregion
	}
}
