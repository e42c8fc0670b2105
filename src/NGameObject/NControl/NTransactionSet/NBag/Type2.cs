/*
 * Holds a smaller bag layout: Type1's currency, info, expand and slot fields without its action
 * buttons.
 */
namespace NGameObject.NControl.NTransactionSet.NBag {
	using UnityEngine;
	using UIBase.NComponent;

	public class Type2 : MonoBehaviour {
		public CUIText GoldValue;
		public CUIText CrystalValue;
		public CUIButton CashInfoButton;
		public CUIButton MethoInfoButton;
		public CUIButton ExpandButton;
		public CUIText SlotInfo;			// 슬롯(기본,무기) Usage Count
	}
}
