/*
 * Confirmation popup whose description text is rebuilt from a localized message whenever
 * NationCode is assigned; the back key maps to Cancel.
 */
namespace NGameObject.NControl {
	using System;

	using ClientLogic.Table.NFlyweight.NLanguage;


	using UIBase;
	using UIBase.NComponent;

	using UnityEngine;

	using MLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language;


	public class ChangeNationPopup : IControl {
		#region Field

		// Info
		public CUIText Description;

		// 버튼
		public CUIButton ConfirmButton;
		public CUIButton CancelButton;


		// Data

		private string nationCode;

		#endregion


		#region Property Property

		public string NationCode {
			get {
				return this.nationCode;
			}
			// The message found under the text's DefaultText key is used as a format string with
			// the code as {0}, e.g. "Change to {0}?" with "KR" gives "Change to KR?".
			set {
				this.nationCode = value;
				var language = MLanguage.Static.Instance.GetMessage(this.Description.DefaultText);
				var description = String.Format(language, this.nationCode);
				this.Description.SetText(description, false);
			}
		}

		#endregion

		#region Form

		public override void SetBackButton()
		{
			StackBackButton.Push(this.CancelButton);
		}

		#endregion
	}
}
