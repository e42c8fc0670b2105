/*
 * Confirmation popup with OK and Cancel buttons; the back key is routed to Cancel.
 */
namespace NGameObject.NControl
{
	using ClientLogic.Table.NFlyweight.NLanguage;
	using UIBase;
	using UIBase.NComponent;
	using UnityEngine;


	public class ChangeLeaderNoticePopup : IControl
	{

		#region Field

		// 버튼
		public CUIButton OkButton;
		public CUIButton CancelButton;
		#endregion


		#region Form

		public override void SetBackButton()
		{
			StackBackButton.Push(this.CancelButton);
		}

		#endregion
	}
}
