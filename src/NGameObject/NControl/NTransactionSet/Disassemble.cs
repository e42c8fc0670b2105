/*
 * Holds a disassemble panel's references and runtime fields; it has no behavior.
 */
namespace NGameObject.NControl.NTransactionSet {
	using UnityEngine;

	using UIBase.NComponent;

	using Logic.NFeature;

	public class Disassemble : MonoBehaviour {
		/// <summary>
		/// Start is pinned to 1; Processing, End and Complete follow as 2, 3 and 4.
		/// </summary>
		public enum State {
			Ready = 0,
			Start = 1,
			Processing,
			End,
			Complete
		}

		public CUISprite Icon;
		public CUIButton Btn_Disassemble;
		public CUIText MethoDesc;
		public CUIText Price;
		public CUISpriteAnim Effect;
		public GameObject InputBlockForward;

		[HideInInspector]
		public long Metho;

		[HideInInspector]
		public Item SelectedItem;

		[HideInInspector]
		public State state = State.Ready;
	}
}
