/*
 * Holds one bag layout's currency texts, slot text, and info, expand, suit, potential and
 * disassemble buttons; it has no behavior.
 */
namespace NGameObject.NControl.NTransactionSet.NBag {
	using UnityEngine;
	using UIBase.NComponent;

	public class Type1 : MonoBehaviour {
		public CUIText GoldValue;
		public CUIText CrystalValue;
		public CUIButton CashInfoButton;
		public CUIButton MethoInfoButton;
		public CUIButton ExpandButton;
		public CUIText SlotInfo;			// 슬롯(기본,무기) Usage Count
		
		public CUIButton SuitButton;
		public CUIButton PotentialButton;	// 잠재능력 적용 버튼 (active)
		public CUIButton DisassembleButton;
	}
}
