/*
 * Opens the guild manage popup for the member in a guild list item, so the guild leader can hand
 * over leadership or, under the GuildReform switch, appoint a grade. Only OnUp acts; the other
 * input callbacks are empty. OnUp checks the item, the user's guild and leadership, then starts
 * the popup load and stores the popup and item in Field.GuildManagePopup. A non-null value in that
 * field blocks a second open. LoadComplete(Object, IContext) hands the loaded object to
 * Field.LoadCompleteUI and then runs the one-argument overload. That overload wires a handler to
 * every button, hides every group and shows the one that fits the switch.
 */
using Swift.Infra;
using UnityEngine;
using NBase;
using UIBase;
using NGameObject;
using NGameObject.NResource;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction;
using NGameObject.NControl.NGuildMenu;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	//
	//  Class : ChangeLeader
	//
	///////////////////////////////////////////////////////////////////////////////////////////////
	public class ChangeLeader : NBase.NObject.IHandler
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		// Constructor
		///////////////////////////////////////////////////////////////////////////////////////////

		public ChangeLeader()
		{
		}

		///////////////////////////////////////////////////////////////////////////////////////////
		// Method
		///////////////////////////////////////////////////////////////////////////////////////////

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
			// The list item arrives through the shared UI slot Temp.Key, which holds the item that
			// was pressed.
			GuilderListItem guilderListItem = UIBase.NComponent.Static.Instance.Temp.Key as GuilderListItem;

			// Items with no Guilder behind them are ignored.
			if (guilderListItem.Guilder == null)
				return;

			//길드위원장 (길드장) 만 버튼활성화 됨

			Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;

			// A user with no guild has nobody to manage, so nothing opens.
			if (guild == null)
				return;

			// Only the guild leader may go on; anyone else gets the "Guild_NotLeader" system
			// message.
			bool isGuildLeader = NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);

			if (isGuildLeader == false)
			{
				//토스트: 권한이 부족합니다.
				NFunction.NUI.SystemMessage.Notify("Guild_NotLeader");
				return;
			}

			Field field = Static.Instance.Field;
			// While a popup is stored in the field, another press does nothing, so only one popup
			// exists at a time.
			if (field.GuildManagePopup != null)
				return;

			// Load returns the popup object at once and stores it in the field before loading
			// completes; the field's non-null value is what the check above tests.
			field.GuildManagePopup = NFunction.NResource.NUI.Loader<GuildManagePopup>.Load(LoadComplete);
			// LoadComplete reads item.Guilder, so this assignment must happen before the load
			// callback runs.
			field.GuildManagePopup.item = guilderListItem;
		}

		public void LoadComplete(GuildManagePopup objectControl)
		{
			Field field = Static.Instance.Field;
			// Confirms the callback was given the same popup that OnUp stored, so every field
			// access below configures that instance.
			Trace.Assert(objectControl == field.GuildManagePopup);

			// Enables the popup's control before its groups are wired and shown.
			field.GuildManagePopup.Control.Enable(true);

			// Each M, A, P, L and E check button gets a Check handler and is registered as its own
			// return key; the same pattern repeats in the exit and kick groups.
			field.GuildManagePopup.Control.DestroyGroup.CloseButton.Handler = new NControl.NGuildManagePopup.Close();
			field.GuildManagePopup.Control.DestroyGroup.OkButton.Handler = new NControl.NGuildManagePopup.NDestroyGroup.Ok();
			field.GuildManagePopup.Control.DestroyGroup.MButton.Handler = new NControl.NGuildManagePopup.NDestroyGroup.Check();
			field.GuildManagePopup.Control.DestroyGroup.MButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.MButton);
			field.GuildManagePopup.Control.DestroyGroup.AButton.Handler = new NControl.NGuildManagePopup.NDestroyGroup.Check();
			field.GuildManagePopup.Control.DestroyGroup.AButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.AButton);
			field.GuildManagePopup.Control.DestroyGroup.PButton.Handler = new NControl.NGuildManagePopup.NDestroyGroup.Check();
			field.GuildManagePopup.Control.DestroyGroup.PButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.PButton);
			field.GuildManagePopup.Control.DestroyGroup.LButton.Handler = new NControl.NGuildManagePopup.NDestroyGroup.Check();
			field.GuildManagePopup.Control.DestroyGroup.LButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.LButton);
			field.GuildManagePopup.Control.DestroyGroup.EButton.Handler = new NControl.NGuildManagePopup.NDestroyGroup.Check();
			field.GuildManagePopup.Control.DestroyGroup.EButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.EButton);

			// The failure group has only an Ok button, and it closes the popup.
			field.GuildManagePopup.Control.DestroyFailGroup.OkButton.Handler = new NControl.NGuildManagePopup.Close();

			// The exit group is wired like the destroy group: Close, its own Ok, then a Check
			// handler for each letter button.
			field.GuildManagePopup.Control.ExitGroup.CloseButton.Handler = new NControl.NGuildManagePopup.Close();
			field.GuildManagePopup.Control.ExitGroup.OkButton.Handler = new NControl.NGuildManagePopup.NExitGroup.Ok();
			field.GuildManagePopup.Control.ExitGroup.MButton.Handler = new NControl.NGuildManagePopup.NExitGroup.Check();

			field.GuildManagePopup.Control.ExitGroup.MButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.MButton);
			field.GuildManagePopup.Control.ExitGroup.AButton.Handler = new NControl.NGuildManagePopup.NExitGroup.Check();
			field.GuildManagePopup.Control.ExitGroup.AButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.AButton);
			field.GuildManagePopup.Control.ExitGroup.PButton.Handler = new NControl.NGuildManagePopup.NExitGroup.Check();
			field.GuildManagePopup.Control.ExitGroup.PButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.PButton);
			field.GuildManagePopup.Control.ExitGroup.LButton.Handler = new NControl.NGuildManagePopup.NExitGroup.Check();
			field.GuildManagePopup.Control.ExitGroup.LButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.LButton);
			field.GuildManagePopup.Control.ExitGroup.EButton.Handler = new NControl.NGuildManagePopup.NExitGroup.Check();
			field.GuildManagePopup.Control.ExitGroup.EButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.EButton);

			// The kick group uses the same layout, with its Close handler assigned last.
			field.GuildManagePopup.Control.KickGroup.OkButton.Handler = new NControl.NGuildManagePopup.NKickGroup.Ok();
			field.GuildManagePopup.Control.KickGroup.MButton.Handler = new NControl.NGuildManagePopup.NKickGroup.Check();
			field.GuildManagePopup.Control.KickGroup.MButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.MButton);
			field.GuildManagePopup.Control.KickGroup.AButton.Handler = new NControl.NGuildManagePopup.NKickGroup.Check();
			field.GuildManagePopup.Control.KickGroup.AButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.AButton);
			field.GuildManagePopup.Control.KickGroup.PButton.Handler = new NControl.NGuildManagePopup.NKickGroup.Check();
			field.GuildManagePopup.Control.KickGroup.PButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.PButton);
			field.GuildManagePopup.Control.KickGroup.LButton.Handler = new NControl.NGuildManagePopup.NKickGroup.Check();
			field.GuildManagePopup.Control.KickGroup.LButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.LButton);
			field.GuildManagePopup.Control.KickGroup.EButton.Handler = new NControl.NGuildManagePopup.NKickGroup.Check();
			field.GuildManagePopup.Control.KickGroup.EButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.EButton);
			field.GuildManagePopup.Control.KickGroup.CloseButton.Handler = new NControl.NGuildManagePopup.Close();

			// The condition group adjusts a level through its down and up buttons and links its
			// possible tab to a SelectPossible handler.
			field.GuildManagePopup.Control.ConditionGroup.CloseButton.Handler = new NControl.NGuildManagePopup.Close();
			field.GuildManagePopup.Control.ConditionGroup.OkButton.Handler = new NControl.NGuildManagePopup.NConditionGroup.Ok();
			field.GuildManagePopup.Control.ConditionGroup.LevelDownButton.Handler = new NControl.NGuildManagePopup.NConditionGroup.LevelDown();
			field.GuildManagePopup.Control.ConditionGroup.LevelUpButton.Handler = new NControl.NGuildManagePopup.NConditionGroup.LevelUp();
			field.GuildManagePopup.Control.ConditionGroup.PossibleTab.Link(new NControl.NGuildManagePopup.NConditionGroup.SelectPossible());

			// The Ok button in the change-leader group runs the ChangeLeader handler of the manage
			// popup; its Cancel button closes the popup.
			field.GuildManagePopup.Control.ChangeLeaderGroup.OkButton.Handler = new NControl.NGuildManagePopup.NChangeLeaderGroup.ChangeLeader();
			field.GuildManagePopup.Control.ChangeLeaderGroup.CancelButton.Handler = new NControl.NGuildManagePopup.Close();

			// The appoint group links its type selector to a SelectAppointType handler.
			field.GuildManagePopup.Control.AppointGuroup.OkButton.Handler = new NControl.NGuildManagePopup.NAppointGroup.Ok();
			field.GuildManagePopup.Control.AppointGuroup.SelectAppointType.Link(new NControl.NGuildManagePopup.NAppointGroup.SelectAppointType());
			field.GuildManagePopup.Control.AppointGuroup.CloseButton.Handler = new NControl.NGuildManagePopup.Close();

			// A short name for the same Control used above.
			NGameObject.NControl.GuildManagePopup guildManagePopup = Static.Instance.Field.GuildManagePopup.Control;

			// All seven groups are hidden first, so the branch below leaves exactly one group
			// visible.
			guildManagePopup.KickGroup.gameObject.SetActive(false);
			guildManagePopup.DestroyGroup.gameObject.SetActive(false);
			guildManagePopup.DestroyFailGroup.gameObject.SetActive(false);
			guildManagePopup.ConditionGroup.gameObject.SetActive(false);
			guildManagePopup.ChangeLeaderGroup.gameObject.SetActive(false);
			guildManagePopup.ExitGroup.gameObject.SetActive(false);
			guildManagePopup.AppointGuroup.gameObject.SetActive(false);

			// The content switch decides which flow this button opens: grade appointment when
			// GuildReform is on, a plain leader change when it is off.
			bool enableGuildReform =
				Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);

			if (enableGuildReform)
			{
				guildManagePopup.AppointGuroup.gameObject.SetActive(true);

				// Pushes the appoint group's close button onto StackBackButton's stack.
				NGameObject.NControl.StackBackButton.Push(field.GuildManagePopup.Control.AppointGuroup.CloseButton);

				// Preselects the appoint type from the member's current grade without firing a
				// change: normal selects index 1, subleader 0 and leader 2. Any other grade leaves
				// the selection as it is.
				if (field.GuildManagePopup.item.Guilder.grade == Logic.NFeature.Guild.Guilder.EGrade.normal)
					guildManagePopup.AppointGuroup.SelectAppointType.SelectedNotChange(1);

				if (field.GuildManagePopup.item.Guilder.grade == Logic.NFeature.Guild.Guilder.EGrade.subleader)
					guildManagePopup.AppointGuroup.SelectAppointType.SelectedNotChange(0);

				if (field.GuildManagePopup.item.Guilder.grade == Logic.NFeature.Guild.Guilder.EGrade.leader)
					guildManagePopup.AppointGuroup.SelectAppointType.SelectedNotChange(2);

				// Records the chosen member's character number on the appoint group.
				guildManagePopup.AppointGuroup.NewAppointCharNo = field.GuildManagePopup.item.Guilder.charNo;
			}
			else
			{
				// Without the reform, the change-leader group is shown for the chosen member.
				guildManagePopup.ChangeLeaderGroup.gameObject.SetActive(true);

				// Shows the member's character name and keeps their character number on the group.
				guildManagePopup.ChangeLeaderGroup.LeaderName.SetText(field.GuildManagePopup.item.Guilder.viewData.charName);
				guildManagePopup.ChangeLeaderGroup.NewLeaderCharNo = field.GuildManagePopup.item.Guilder.charNo;

				// The Cancel button goes on StackBackButton's stack, as the appoint group's close
				// button does above.
				NGameObject.NControl.StackBackButton.Push(field.GuildManagePopup.Control.ChangeLeaderGroup.CancelButton);
			}

		}

		/// <summary>
		/// Loader-facing overload: the field finishes the UI load, then the popup is configured and
		/// its fonts are set.
		/// </summary>
		public void LoadComplete(UnityEngine.Object obj, IContext context)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			field.LoadCompleteUI(obj, context);
			LoadComplete(field.GuildManagePopup);

			// Fonts are applied after all groups have been configured and shown.
			Common.SetFont(field.GuildManagePopup.Control);
		}

	}
}
