/*
 * Failure popup that shows one of two description objects depending on which open method is
 * called; its submit button is the back-key target.
 */
namespace NGameObject.NControl
{
	using ClientLogic.Table.NFlyweight.NLanguage;
	using UIBase;
	using UIBase.NComponent;
	using UnityEngine;


	public class ChairMessageFailPopup : IControl
	{

		#region Field

		// Result
		public GameObject Desc1;
		public GameObject Desc2;

		// 버튼
		public CUIButton SubmitButton;

		#endregion


		#region Form

		public override void SetBackButton()
		{
			StackBackButton.Push(this.SubmitButton);
		}

		#endregion


		#region Method

		/// <summary>
		/// Enables the popup and shows Desc1; neither open method hides the other description, so
		/// one shown earlier stays active.
		/// </summary>
		public void OpenFail()
		{
			this.Enable(true);
			this.Desc1.SetActive(true);
		}

		public void OpenFailNotUse()
		{
			this.Enable(true);
			this.Desc2.SetActive(true);
		}

		#endregion
	}
}
