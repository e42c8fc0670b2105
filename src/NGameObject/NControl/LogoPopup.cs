/*
 * Holds the startup popups for a version failure, forced or optional download, and nation change,
 * with their buttons, texts and nation list. SetBackButton is empty, so none of them registers a
 * back button.
 */
using UIBase;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
	public class LogoPopup : IControl
	{
		public CUIButton VersionFailExitButton;
		public CUIText VersionFailDescText;
		public CUIButton ForceDownloadConfirmButton;
		public CUIText ForceDownloadDescText;
		public CUIButton OptionDownloadYesButton;
		public CUIButton OptionDownloadNoButton;
		public CUIText OptionDownloadDescText;
		public CUIButton ChangeNationConfirm;
		public CUIListNew ChangeNationList;

		public GameObject VersionFailPopup;
		public GameObject OptionDownloadPopup;
		public GameObject ForceDownloadPopup;
		public GameObject ChangeNationPopup;

		public override void SetBackButton()
		{
			
		}
	}
}
