/*
 * Holds a bag panel's references and settings, with five item tabs and three selection modes, and
 * looks up its list slots as BagSlot.
 */
namespace NGameObject.NControl.NTransactionSet {
	using UnityEngine;

	using UIBase.NComponent;
	using NGameObject.NObject;

	public class Bag : MonoBehaviour {
		public enum ETab {
			Equip = 0,
			Consume,
			Etc,
			Install,
			Cash
		}

		public enum ESelectMode {
			Info = 0,
			Disassemble,
			PotentialValuation,
		}

		public GameObject Container;
		public CUITab Tab;
		public CUIList ItemList;
		public CUIButton CloseButton;
		public CUIButton SortButton;
		public CUIText GoldValue;
		public CUIText CrystalValue;
		public CUIButton CashInfoButton;
		public CUIButton GoldLeafInfoButton;
		public CUIButton MethoInfoButton;	// 메소 재화 정보 버튼
		public CUIButton BuyMethoButton;
		public CUIButton ExpandButton;
		public CUIText SlotInfo;			// 슬롯(기본,무기) Usage Count
		public CUITextDouble SlotInfoDouble;	// 슬롯(기본,무기) 전체 용량 텍스트
		public CUIButton SuitButton;
		public CUIButton DisassembleButton;
		public CUIButton ItemSellShopButton; // 무릉 거래소 바로가기 버튼
		public CUIText TextGoldLeaf;
		public CUIText TextMureung;
		public CUIButton MureungInfoButton;	// 무릉 재화 정보 버튼
		
		/// <summary>
		/// An instance readonly field, not static, so each Bag carries its own copy.
		/// </summary>
		public readonly Bag.ETab DEFAULT_TAB = ETab.Equip;

		/// <summary>
		/// Components are 237, 195 and 2 over 255.
		/// </summary>
		public static readonly Color YELLOW_SLOTINFO = new Color(237.0f / 255.0f, 195.0f / 255.0f, 2.0f / 255.0f); // #EDC302
		public static readonly Color RED_SLOTINFO = Color.red; // #FF0000
		public static readonly Vector2 DEFAULT_POSITION = new Vector2(349.0f, 0.0f);
		/// <summary>
		/// Same (349, 0) value as DEFAULT_POSITION.
		/// </summary>
		public static readonly Vector2 SUIT_POSITION = new Vector2(349.0f, 0.0f);

		public ESelectMode SelectMode = ESelectMode.Info;

		/// <summary>
		/// Returns null when ItemList has no item at index or when that item is not a BagSlot;
		/// GetItem is called twice.
		/// </summary>
		public BagSlot GetListItem(int index) {
			if (null == ItemList.GetItem(index)) {
				return null;
			}

			return ItemList.GetItem(index) as BagSlot;
		}
	}
}
