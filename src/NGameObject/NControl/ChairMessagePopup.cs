/*
 * Holds the references for a message input popup: input button and text, an optional length limit,
 * and submit and cancel buttons.
 */
namespace NGameObject.NControl
{
	using ClientLogic.Table.NFlyweight.NLanguage;

	using UIBase;
	using UIBase.NComponent;


	public class ChairMessagePopup : IControl
	{

		#region Field

		// Input Message
		public CUIButton InputBoutton;
		public CUIText InputText;

		// Option
		public bool MaxMessageLengthFlag;
		public int MaxMessageLength = 10;

		// 버튼
		public CUIButton SubmitButton;
		public CUIButton CancelButton;

		#endregion


		#region Form

		/// <summary>
		/// The back key acts as CancelButton.
		/// </summary>
		public override void SetBackButton()
		{
			StackBackButton.Push(this.CancelButton);
		}
		#endregion
	}
}
