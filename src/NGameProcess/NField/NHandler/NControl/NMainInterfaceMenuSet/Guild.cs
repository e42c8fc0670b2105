/*
 * Opens the guild menu from the main interface in two stages. On release, OnUp checks three guards
 * and then starts an asynchronous load of the GuildMenu control, storing the result on the shared
 * Field. The load-complete callbacks then enable the control and clear its search and info groups.
 * They wire a handler to every button and tab, picking button sets by two content-version flags.
 * Finally they let NFunction.Guild fill the menu. The shared Field.GuildMenu slot is both the
 * open-state flag and the object the callbacks work on.
 */
using System;
using Common;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NGuild;
using NGameObject.NObject.NField.NControl;
using NGameObject.NResource;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using UnityEngine;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
	public class Guild : NBase.NObject.IHandler
	{
		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			// A non-null GuildMenu means a load has already started or the menu is open, so a
			// second release does nothing instead of loading a duplicate.
			if (NGameObject.NObject.Static.Instance.Field.GuildMenu != null)
				return;
			// The battler and guild-data guards run after the duplicate check and before any load,
			// so a refused attempt leaves Field.GuildMenu null and can be retried.
			if(!Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				SystemMessage.Notify("CannotUseAutoMove");
				return;
			}
			if (!Logic.Static.Entity.User.Property.Guilder.LoadComplete)
			{
				SystemMessage.Notify("GuildMenu_NotLoadingGuildInfo");
				return;
			}
			// The loader's return value is stored at once, so the duplicate check above also holds
			// while the load is still in flight.
			NGameObject.NObject.Static.Instance.Field.GuildMenu = Loader<NGameObject.NObject.NField.NControl.GuildMenu>.Load(LoadCompleteUI);
		}
		/// <summary>
		/// Wires the loaded menu. The assert expects Field.GuildMenu to already hold this same
		/// object, so the callback has to run after the assignment in OnUp.
		/// </summary>
		private static void LoadCompleteUI(NGameObject.NObject.NField.NControl.GuildMenu objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.GuildMenu);
			NGameObject.NControl.GuildMenu control = NGameObject.NObject.Static.Instance.Field.GuildMenu.Control;
			// The control is enabled and both groups are cleared before any handler is attached,
			// so the menu starts with no leftover entries from an earlier opening.
			control.Enable(true);
			control.SearchGroup.Clear();
			control.InfoGroup.Clear();
			field.GuildMenu.Control.CloseButton.Handler = new NHandler.NControl.NGuildMenu.Close();
			field.GuildMenu.Control.InfoGroup.SearchButton.Handler = new NHandler.NControl.NGuildMenu.NInfoGroup.ChangeToSearch();
			field.GuildMenu.Control.InfoGroup.EditListButton.Handler = new NHandler.NControl.NGuildMenu.NInfoGroup.EditList();
			field.GuildMenu.Control.InfoGroup.EditMarkButton.Handler = new NHandler.NControl.NGuildMenu.NInfoGroup.EditMark();
			field.GuildMenu.Control.InfoGroup.OfflineButton.Handler = new NHandler.NControl.NGuildMenu.NInfoGroup.ReadOffline();
			field.GuildMenu.Control.InfoGroup.OnlineButton.Handler = new NHandler.NControl.NGuildMenu.NInfoGroup.ShowOnline();
			field.GuildMenu.Control.InfoGroup.Tab.Link(new NHandler.NControl.NGuildMenu.NInfoGroup.ChangeTab());
			field.GuildMenu.Control.SearchGroup.ReturnButton.Handler = new NHandler.NControl.NGuildMenu.NSearchGroup.ChangeToInfo();
			field.GuildMenu.Control.SearchGroup.CreateButton.Handler = new NHandler.NControl.NGuildMenu.NSearchGroup.Create();
			field.GuildMenu.Control.SearchGroup.SearchButton.Handler = new NHandler.NControl.NGuildMenu.NSearchGroup.Search();
			// Notice writing is wired the same way whichever version flag is set.
			field.GuildMenu.Control.InfoGroup.Notice_WriteButton.Handler = new NGuildMenu.NInfoGroup.WriteNotice();
			// With GuildReform enabled, the Reform_ buttons get the description, condition,
			// destroy and exit handlers, plus attendance, stronghold and party handlers that have
			// no counterpart in the other branch. Without it, only the four older buttons are
			// wired. Buttons of the unused set get no handler here.
			if (Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform))
			{
				field.GuildMenu.Control.InfoGroup.ReformEditDescButton.Handler = new NHandler.NControl.NGuildMenu.NInfoGroup.EditDescription();
				field.GuildMenu.Control.InfoGroup.Reform_ConditionButton.Handler = new NHandler.NControl.NGuildEditPopup.NListEditGroup.EditCondition();
				field.GuildMenu.Control.InfoGroup.Reform_DestroyButton.Handler = new NHandler.NControl.NGuildEditPopup.NListEditGroup.EditDestroy();
				field.GuildMenu.Control.InfoGroup.Reform_ExitButton.Handler = new NHandler.NControl.NGuildEditPopup.NListEditGroup.EditExit();
				field.GuildMenu.Control.InfoGroup.Reform_AttdanceButton.Handler = new NHandler.NControl.NGuildMenu.NInfoGroup.Attendance();
				field.GuildMenu.Control.InfoGroup.Reform_StrongHoldButton.Handler = new NHandler.NControl.NGuildMenu.NInfoGroup.MoveAgit();
				field.GuildMenu.Control.InfoGroup.Reform_PartyButton.Handler = new NHandler.NControl.NGuildMenu.NInfoGroup.StartBanquet();
			}
			else
			{
				field.GuildMenu.Control.InfoGroup.EditDescButton.Handler = new NHandler.NControl.NGuildMenu.NInfoGroup.EditDescription();
				field.GuildMenu.Control.InfoGroup.ConditionButton.Handler = new NHandler.NControl.NGuildEditPopup.NListEditGroup.EditCondition();
				field.GuildMenu.Control.InfoGroup.DestroyButton.Handler = new NHandler.NControl.NGuildEditPopup.NListEditGroup.EditDestroy();
				field.GuildMenu.Control.InfoGroup.ExitButton.Handler = new NHandler.NControl.NGuildEditPopup.NListEditGroup.EditExit();
			}
			// The same SelectSort handler goes to whichever sort tab matches the GuildSearchReform
			// flag.
			if (Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildSearchReform))
				field.GuildMenu.Control.SearchGroup.Reform_SortTab.Link(new NHandler.NControl.NGuildMenu.NSearchGroup.SelectSort());
			else
				field.GuildMenu.Control.SearchGroup.SortTab.Link(new NHandler.NControl.NGuildMenu.NSearchGroup.SelectSort());
			// Initialization runs last, after every handler is in place.
			NFunction.Guild.InitializeGuildMenu();
		}

		/// <summary>
		/// Resource-level completion path. Field.LoadCompleteUI handles the loaded object first.
		/// The menu is then wired through Field.GuildMenu, and the font is applied last, over the
		/// fully wired control.
		/// </summary>
		public void LoadCompleteUI(UnityEngine.Object obj, NGameObject.NResource.IContext context)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.LoadCompleteUI(obj, context);
			LoadCompleteUI(field.GuildMenu);
			Common.SetFont(field.GuildMenu.Control);
		}
	}
}
