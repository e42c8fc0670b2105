/*
 * Runs the logo scene's popup control. Initialize wires the button handlers, refreshes the
 * language component if present and hides every popup. Each Open method first calls Clear, enables
 * the control only if it is disabled, shows its one popup and fills that popup's text from the
 * language table. The nation popup also fills a list with one entry per key in the server URL
 * table, marking the saved nation.
 */
using System;
using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.NXml;
using NGameObject.NControl;
using NGameObject.NControl.NLogoPopup;
using NGameProcess.NLogo.NHandler.NControl.NLogoPopup;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameProcess.NLogo.NFunction
{
	/// <summary>
	/// Functions for LogoPopup scene.
	/// </summary>
	public static class LogoPopup
	{
		#region Method

		/// <summary>
		/// LogoPopup scene initialize.
		/// </summary>
		public static void Initialize()
		{
			NGameObject.NControl.LogoPopup control = NGameObject.NObject.Static.Instance.Logo.LogoPopup.Control;

			control.VersionFailExitButton.Handler               = new Exit();

			// The forced and optional download popups share ConfirmDownload for their confirm
			// buttons; only the optional popup offers SkipDownload.
			control.ForceDownloadConfirmButton.Handler          = new ConfirmDownload();
			control.OptionDownloadNoButton.Handler              = new SkipDownload();
			control.OptionDownloadYesButton.Handler             = new ConfirmDownload();

			UpdateLanguage updateLanguage = control.GetComponent<UpdateLanguage>();
			// The language refresh runs only when an UpdateLanguage component is attached to the
			// control.
			if (null != updateLanguage)
			{
				updateLanguage.Update();
			}
			Clear();
		}
		private static void Clear()
		{
			NGameObject.NControl.LogoPopup control = NGameObject.NObject.Static.Instance.Logo.LogoPopup.Control;

			// Nation entries are removed only when the nation popup is active in the hierarchy and
			// holds items. This check must run before the popups are deactivated below, because it
			// reads activeInHierarchy.
			if (control.ChangeNationPopup.activeInHierarchy && 0 < control.ChangeNationList.ListItem.Count)
			{
				control.ChangeNationList.RemoveAll();
				control.ChangeNationList.ResetPosition();
			}

			control.VersionFailPopup                      .SetActive(false);
			control.ForceDownloadPopup                    .SetActive(false);
			control.OptionDownloadPopup                   .SetActive(false);
			control.ChangeNationPopup                     .SetActive(false);
		}
		public static void Close()
		{
			Clear();
			// Close hides every popup and then disables the whole control.
			NGameObject.NObject.Static.Instance.Logo.LogoPopup.Control.Disable();
		}

		public static void OpenVersionFailPopup()
		{
			Clear();
			NGameObject.NControl.LogoPopup control = NGameObject.NObject.Static.Instance.Logo.LogoPopup.Control;
			// Enable runs only when the control is not already enabled, so opening one popup after
			// another does not enable it again.
			if (false == control.IsEnabled())
			{
				control.Enable(false);
			}
			control.VersionFailPopup.SetActive(true);

			// The text's DefaultText serves as the lookup key for the localized message.
			String messageEquip               = Language.Static.Instance.GetMessage(control.VersionFailDescText.DefaultText);
			control.VersionFailDescText.SetText  (messageEquip             , false);
		}

		public static void OpenForceDownloadPopup()
		{
			Clear();
			NGameObject.NControl.LogoPopup control = NGameObject.NObject.Static.Instance.Logo.LogoPopup.Control;
			if (false == control.IsEnabled())
			{
				control.Enable(false);
			}
			control.ForceDownloadPopup.SetActive(true);

			String latestVersion   = ClientLogic.NXml.Version.LatestVersion.ToString();
			String messageEquip    = Language.Static.Instance.GetMessage(control.ForceDownloadDescText.DefaultText);
			// The localized message is a format string whose {0} receives the latest version.
			String message         = String.Format(messageEquip, latestVersion);
			control.ForceDownloadDescText.SetText(message, false);
		}

		public static void OpenOptionDownloadPopup()
		{
			Clear();
			NGameObject.NControl.LogoPopup control = NGameObject.NObject.Static.Instance.Logo.LogoPopup.Control;

			if (false == control.IsEnabled())
			{
				control.Enable(false);
			}
			control.OptionDownloadPopup.SetActive(true);

			String latestVersion = ClientLogic.NXml.Version.LatestVersion.ToString();
			String messageEquip = Language.Static.Instance.GetMessage(control.OptionDownloadDescText.DefaultText);
			String message = String.Format(messageEquip, latestVersion);
			control.OptionDownloadDescText.SetText(message, false);
		}

		public static void OpenChangeNationPopup()
		{
			Clear();
			NGameObject.NControl.LogoPopup control = NGameObject.NObject.Static.Instance.Logo.LogoPopup.Control;

			if (false == control.IsEnabled())
			{
				control.Enable(false);
			}
			
			control.ChangeNationPopup.SetActive(true);

			// PlayerPrefs returns an empty string for a missing key, so both an unsaved and an
			// empty choice fall back to the configured default nation.
			String selectedNationCode = PlayerPrefs.GetString(@"Nation");

			if (String.IsNullOrEmpty(selectedNationCode))
			{
				selectedNationCode = Config.DefaultNationCode;
			}
			
			foreach (String nationCode in Config.DicServerURL.Keys)
			{
				// Each server URL key becomes a list item. Its button carries SelectNation and the
				// nation code as return key, and only the item matching the selected code shows
				// the select icon.
				NationListItem listItem = control.ChangeNationList.Add(new ListItem(), true) as NationListItem;
				listItem.NationText.SetText(nationCode                    ,false);
				listItem.Button.Handler = new SelectNation();
				listItem.Button.SetReturnKey(nationCode);
				if (nationCode == selectedNationCode)
				{
					listItem.SelectIcon.SetActive(true);
				}
				else
				{
					listItem.SelectIcon.SetActive(false);
				}
			}
			// The list is sorted once, after every nation has been added.
			control.ChangeNationList.Sort();
		}
		#endregion
	}
}
