/*
 * Builds the lobby scene. It creates the Lobby object and installs the lobby's event handlers into
 * the shared Logic.NEvent.Static slots. It then binds Escape, initializes and opens the lobby
 * windows, starts the lobby music and loads the event roulette table before returning the new
 * lobby. Create requires that no lobby exists yet, so each call must follow Destructor.Destroy or
 * come on first entry.
 */
using System;
using UnityEngine;
using NBase.NObject;
using NGameObject.NObject; 
using Logic.NEvent;
using NGameProcess.NLobby.NHandler.NSwift;
using NGameProcess.NLobby.NHandler.NControl;
using NGameProcess.NStatic.NFunction;
using NGameProcess.NLobby.NFunction;

namespace NGameProcess.NLobby.NStatic
{
	#region Constructor

	/// <summary>
	/// Lobby scene constructor
	/// </summary>
	static class Constructor
	{
		#region Static method

		/// <summary>
		/// 로비 씬을 생성
		/// </summary>
		/// <returns>생성한 로비 씬</returns>
		public static IScene Create()
		{
			// Logging runs inside a try with an empty catch, so a failing log or crash-report
			// breadcrumb never stops the lobby from being built.
			try
			{
				Debug.Log("Lobby Creating.");
				Crittercism.LeaveBreadcrumb("Lobby Creating");
			}
			catch
			{
			}

			// Precondition: the lobby slot must be empty. Destroy sets it to null, and the
			// assignment below fills it.
			Swift.Infra.Static
				.Trace     .Assert      (null == NGameObject.NObject.Static.Instance.Lobby);
			NGameObject.NObject.Static
				.Instance  .Lobby       = new Lobby();
			
			Logic.NEvent.Static
			    .Base              = new Base       ();
			Logic.NEvent.Static
				.GameAuction       = new GameAuction();
			Logic.NEvent.Static
				.GameDevelop       = new GameDevelop();
			Logic.NEvent.Static
				.GameResult        = new GameResult ();
			Logic.NEvent.Static
				.GameSkill         = new GameSkill  ();
			Logic.NEvent.Static
				.GameWorld         = new GameWorld  ();
			Logic.NEvent.Static
				.GameJoin          = new GameJoin   ();
			Logic.NEvent.Static
				.Login             = new Login      ();
			Logic.NEvent.Static
				.GameDuty          = new GameDuty   ();
			Logic.NEvent.Static
				.GameGuild         = new GameGuild  ();
			Logic.NEvent.Static
				.GameMail          = new GameMail   ();
			Logic.NEvent.Static
				.GameUser          = new GameUser   ();
			// No transaction handler is installed for the lobby. This slot is set to null instead
			// of keeping an earlier scene's handler.
			Logic.NEvent.Static
				.GameTransaction   = null;

			// This needs the Lobby assigned above, because the Exit handler is registered on that
			// lobby's window keyboard.
			NGameObject.NObject.Static
				.Instance  .Lobby.Window.Keyboard.Regist(KeyCode.Escape, new Exit());

			UIBase.UIMain.Instance.DepthManager.Terminate();
			LoadingTip.UpdateTip();

			CharacterSelect.Initialize();
			CharacterSelect.Open();
			LobbyPopup.Initialize();
			CharacterCreate.Initialize();
			AttendentPopup.Initialize();
			RaceSelect.Initialize();

			// An account with zero characters gets the race selection window on top of the
			// character select opened above; any other count leaves only character select open.
			if (0 == Logic.Static.Entity.Account.CharacterTree.Count)
			{
				RaceSelect.Open();
			}
			NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(@"Sound/BGM/WCSelect", true);
			NBase.NObject.Static.Instance.SceneSound.PlayBGM(asset);

			EventPackage.Update();
			
			// A failure to load the roulette table is logged and reported, but the lobby is still
			// returned.
			try
			{
				Debug.Log("Lobby Created.");
				Crittercism.LeaveBreadcrumb("Lobby Created");
				Logic.NTable.NDynamic.Static.Instance.EventRouletteContainer.Load();
			}
			catch (Exception exception)
			{
				Crittercism.LogHandledException(exception);

				Debug.LogException(exception);
			}
			return NGameObject.NObject.Static.Instance.Lobby;
		}
		#endregion
	}
	#endregion
}
