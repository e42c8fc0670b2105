/*
 * Creates the title scene object and registers it as the single live title. It then installs the
 * login-phase network handlers in Logic.NEvent.Static and attaches a new handler object to each
 * button of the title's controls. Last, it creates the title states and enters Init.
 */
namespace NGameProcess.NTitle.NStatic
{
	using UnityEngine;
	using NControl = NGameProcess.NTitle.NHandler.NControl;

	/// <summary>
	/// Title scene constructor.
	/// </summary>
	internal static class Constructor
	{
		/// <summary>
		/// Builds the title scene: the title object with its controls, the login handler, the
		/// button handlers, and the title states, starting at Init.
		/// </summary>
		public static NBase.NObject.IScene Create()
		{
			Debug.Log("Title Creating.");

			// Only one title may exist at a time; Destructor.Destroy sets it back to null.
			Swift.Infra.Static.Trace.Assert(null == NGameObject.NObject.Static.Instance.Title);
			NGameObject.NObject.Title title = new NGameObject.NObject.Title();
			NGameObject.NObject.Static.Instance.Title = title;

			// These assignments replace whatever Base, Login and GameJoin handlers were installed
			// before, so network events reach the title's handlers from here on.
			Logic.NEvent.Static.Base = new NHandler.NSwift.Base();
			Logic.NEvent.Static.Login = new NHandler.NSwift.Login();
			Logic.NEvent.Static.GameJoin = new NHandler.NSwift.GameJoin();

			title.TitleControl.Control.LoginButton.Handler = new NControl.NServerJoin.Login();
			NGameObject.NControl.ServerJoin2 serverJoin = title.ServerJoin.Control;
			serverJoin.ExitButton.Handler = new NControl.Exit();
			serverJoin.BackButton.Handler = new NControl.NServerJoin.Back();
			serverJoin.AuthLoginButton.Handler = new NControl.NServerJoin.AuthLogin();
			serverJoin.NationEditButton.Handler = new NControl.NServerJoin.NationEdit();
			serverJoin.LoginDialog.IDInputButton.Handler = new NControl.NServerJoin.IDInput();
			serverJoin.JoinPopup.CloseButton.Handler = new NControl.NServerJoin.CloseJoinPopup();
			serverJoin.JoinPopup.JoinButton.Handler = new NControl.NServerJoin.Away();
			title.ChangeNationPopup.Control.ConfirmButton.Handler = new NControl.NChangeNationPopup.Confirm();
			title.ChangeNationPopup.Control.CancelButton.Handler = new NControl.NChangeNationPopup.Cancel();
			title.CBTCode.Control.GuideConfirmButton.Handler = new NControl.NCBTCode.ConfirmGuide();
			title.CBTCode.Control.ThanksConfirmButton.Handler = new NControl.NCBTCode.ConfirmThanks();
			// The exit popup's OK button reuses the shared ApplicationQuit handler of the runtime
			// permission popup rather than a title handler.
			title.SimpleExitPopup.Control.OkButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NRuntimePermissionPopup.ApplicationQuit();
			title.SimpleExitPopup.Control.CancelButton.Handler = new NControl.NSimpleExitPopup.Cancel();
			title.WifiWarningPopup.Control.OkButton.Handler = new NControl.NWifiWarningPopup.Ok();
			// This option control is wired by its own Initialize function instead of here.
			NGameProcess.NStatic.NFunction.GstarOption.Initialize(title.GstarOption.Control);
			// Escape gets its own Exit instance, so pressing it acts like the exit button.
			title.Window.Keyboard.Regist(KeyCode.Escape, new NControl.Exit());

			NState.Static.CreateInstance();
			// CreateInstance must come first, because Init is read from the instance it makes.
			title.State = NState.Static.Instance.Init;

			Debug.Log("Title Created.");
			return title;
		}
	}
}
