/*
 * Confirmation popup with cancel and use buttons; the back key acts as cancel.
 */
namespace NGameObject.NControl {

	using UIBase.NComponent;

	public class MasterPieceConfirmPopup : IControl {

		public CUIButton CancelButton;
		public CUIButton UseButton;

		public override void SetBackButton() {
			StackBackButton.Push(CancelButton);
		}

	}

}
