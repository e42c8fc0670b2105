/*
 * Opens the guild manage popup on its join-condition page, but only for the guild leader. OnUp
 * checks three things before loading: the user has a guild, the user leads it, and no manage popup
 * is open yet. It then starts loading the popup and stores the user's guild on it. LoadComplete
 * attaches handlers to the buttons of every group in the popup and hides all groups. It then shows
 * only the condition group, filled from the stored guild. The popup lives in
 * Field.GuildManagePopup until the NGuildManagePopup Close handler unloads it and sets the field
 * back to null.
 */
using System;

using Swift.Infra;
using UnityEngine;
using NBase.NObject;

using NGameObject.NResource;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;


using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NHandler.NControl.NGuildManagePopup;

using Logic.NFeature;
using Logic.NTable;
using Logic.NTable.NFlyweight;
using Logic.NPerform;
using Logic.NPerform.NGame.NGuild;



using Action = System.Action;
using NDestroyGroup = NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NDestroyGroup;
using NExitGroup = NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NExitGroup;
using NKickGroup = NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NKickGroup;
using NConditionGroup = NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NConditionGroup;
using NChangeLeaderGroup = NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NChangeLeaderGroup;
using NAppointGroup = NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NAppointGroup;

using UIBase.NComponent;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NListEditGroup
{
    using Close = NGameProcess.NField.NHandler.NControl.NGuildManagePopup.Close;
    /// <summary>
    /// Holds no state of its own; all popup state is read from and written to
    /// NGameObject.NObject.Static.Instance.Field.
    /// </summary>
    public class EditCondition : IHandler
    {
        public EditCondition()
        {
        }

        #region Definition of IHandler
        /// <summary>
        /// Only the release event does work; down, long-press and hover are left empty.
        /// </summary>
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
            // 보급 길드 가입 조건 버튼을 누르면,
            // 현재 접속중인 유저의 길드 마스터 여부 확인.
            Logic.NFeature.Guild userGuild = Logic.Static.Entity.User.Property.Guilder.Guild;
            // A user with no guild gets no popup and no message.
            if (userGuild == null)
            {
                return;
            }

            // Only the leader may edit join conditions; anyone else sees the Guild_NotLeader
            // system message and nothing is loaded.
            bool isUserMaster = NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
            if (isUserMaster == false)
            {
                // 마스터가 아닌 경우.
                SystemMessage.Notify("Guild_NotLeader");
                return;
            }

            Field field = NGameObject.NObject.Static.Instance.Field;
            // A non-null popup means one is already open or loading. Returning here keeps a second
            // press from starting another load and overwriting the stored reference.
            if (field.GuildManagePopup != null)
            {
                return;
            }
            // The object returned by Load is stored on the field. LoadComplete asserts that the
            // object it receives is this same stored reference.
            field.GuildManagePopup = Loader<GuildManagePopup>.Load(LoadComplete);
            // LoadComplete reads guildJoinLevel and guildJoinable from this guild to fill the
            // condition page.
            field.GuildManagePopup.guild = userGuild;
        }

        /// <summary>
        /// Configures the loaded popup. The two-argument LoadComplete below calls it after the
        /// field's generic UI setup has run.
        /// </summary>
        public void LoadComplete(GuildManagePopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // Everything after the assert goes through field.GuildManagePopup rather than the
            // parameter, so the two must be the same object.
            Trace.Assert(objectControl == field.GuildManagePopup);
            // The control is enabled before any handler is attached or any group is shown.
            field.GuildManagePopup.Control.Enable(true);

            // Handlers are attached for every group, not only the condition group, so any group
            // shown later in this popup instance already responds. Close buttons get the shared
            // Close handler, which unloads the whole popup.
            field.GuildManagePopup.Control.DestroyGroup.CloseButton.Handler = new Close();
            field.GuildManagePopup.Control.DestroyGroup.OkButton.Handler = new NDestroyGroup.Ok();
            // Each of the five lettered check buttons gets its own Check instance and is passed to
            // its own SetReturnKey.
            field.GuildManagePopup.Control.DestroyGroup.MButton.Handler = new NDestroyGroup.Check();
            field.GuildManagePopup.Control.DestroyGroup.MButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.MButton);
            field.GuildManagePopup.Control.DestroyGroup.AButton.Handler = new NDestroyGroup.Check();
            field.GuildManagePopup.Control.DestroyGroup.AButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.AButton);
            field.GuildManagePopup.Control.DestroyGroup.PButton.Handler = new NDestroyGroup.Check();
            field.GuildManagePopup.Control.DestroyGroup.PButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.PButton);
            field.GuildManagePopup.Control.DestroyGroup.LButton.Handler = new NDestroyGroup.Check();
            field.GuildManagePopup.Control.DestroyGroup.LButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.LButton);
            field.GuildManagePopup.Control.DestroyGroup.EButton.Handler = new NDestroyGroup.Check();
            field.GuildManagePopup.Control.DestroyGroup.EButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.EButton);


            // The destroy-failure group has only an OK button, and it just closes the popup.
            field.GuildManagePopup.Control.DestroyFailGroup.OkButton.Handler = new Close();

            // The exit group is wired the same way as the destroy group: close, OK, and five Check
            // buttons.
            field.GuildManagePopup.Control.ExitGroup.CloseButton.Handler = new Close();
            field.GuildManagePopup.Control.ExitGroup.OkButton.Handler = new NExitGroup.Ok();
            field.GuildManagePopup.Control.ExitGroup.MButton.Handler = new NExitGroup.Check();
            field.GuildManagePopup.Control.ExitGroup.MButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.MButton);
            field.GuildManagePopup.Control.ExitGroup.AButton.Handler = new NExitGroup.Check();
            field.GuildManagePopup.Control.ExitGroup.AButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.AButton);
            field.GuildManagePopup.Control.ExitGroup.PButton.Handler = new NExitGroup.Check();
            field.GuildManagePopup.Control.ExitGroup.PButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.PButton);
            field.GuildManagePopup.Control.ExitGroup.LButton.Handler = new NExitGroup.Check();
            field.GuildManagePopup.Control.ExitGroup.LButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.LButton);
            field.GuildManagePopup.Control.ExitGroup.EButton.Handler = new NExitGroup.Check();
            field.GuildManagePopup.Control.ExitGroup.EButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.EButton);

            field.GuildManagePopup.Control.KickGroup.OkButton.Handler = new NKickGroup.Ok();
            field.GuildManagePopup.Control.KickGroup.MButton.Handler = new NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.MButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.MButton);
            field.GuildManagePopup.Control.KickGroup.AButton.Handler = new NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.AButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.AButton);
            field.GuildManagePopup.Control.KickGroup.PButton.Handler = new NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.PButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.PButton);
            field.GuildManagePopup.Control.KickGroup.LButton.Handler = new NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.LButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.LButton);
            field.GuildManagePopup.Control.KickGroup.EButton.Handler = new NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.EButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.EButton);
            field.GuildManagePopup.Control.KickGroup.CloseButton.Handler = new Close();

            // These are the buttons the user actually sees, since this handler shows the condition
            // group. PossibleTab is bound with Link rather than by assigning Handler.
            field.GuildManagePopup.Control.ConditionGroup.CloseButton.Handler = new Close();
            field.GuildManagePopup.Control.ConditionGroup.OkButton.Handler = new NConditionGroup.Ok();
            field.GuildManagePopup.Control.ConditionGroup.LevelDownButton.Handler = new NConditionGroup.LevelDown();
            field.GuildManagePopup.Control.ConditionGroup.LevelUpButton.Handler = new NConditionGroup.LevelUp();
            field.GuildManagePopup.Control.ConditionGroup.PossibleTab.Link(new NConditionGroup.SelectPossible());

            // In the change-leader group, the cancel button closes the whole popup.
            field.GuildManagePopup.Control.ChangeLeaderGroup.OkButton.Handler = new NChangeLeaderGroup.ChangeLeader();
            field.GuildManagePopup.Control.ChangeLeaderGroup.CancelButton.Handler = new Close();

            // The appoint group's type tabs are linked to SelectAppointType, which updates the
            // appointType that NAppointGroup.Ok reads.
            field.GuildManagePopup.Control.AppointGuroup.OkButton.Handler = new NAppointGroup.Ok();
            field.GuildManagePopup.Control.AppointGuroup.SelectAppointType.Link(new NAppointGroup.SelectAppointType());
            field.GuildManagePopup.Control.AppointGuroup.CloseButton.Handler = new Close();

            // Every group is switched off first, so only the condition group ends up visible
            // whatever state the popup started in.
            NGameObject.NControl.GuildManagePopup control = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control;
            control.KickGroup.gameObject.SetActive(false);
            control.DestroyGroup.gameObject.SetActive(false);
            control.DestroyFailGroup.gameObject.SetActive(false);
            control.ConditionGroup.gameObject.SetActive(false);
            control.ChangeLeaderGroup.gameObject.SetActive(false);
            control.ExitGroup.gameObject.SetActive(false);
            control.AppointGuroup.gameObject.SetActive(false);
            control.ConditionGroup.gameObject.SetActive(true);

            // Shows the stored guild's join level as text; for example, a guildJoinLevel of 30 is
            // shown as "30".
            control.ConditionGroup.Level.SetText(field.GuildManagePopup.guild.guildJoinLevel.ToString(), false);
            // Joinable starts as Possible and changes to Impossible only when guildJoinable is
            // false.
            NGameObject.NControl.NGuildManagePopup.ConditionGroup.EJoinable joinable = NGameObject.NControl.NGuildManagePopup.ConditionGroup.EJoinable.Possible;
            if (field.GuildManagePopup.guild.guildJoinable == false)
            {
                joinable = NGameObject.NControl.NGuildManagePopup.ConditionGroup.EJoinable.Impossible;
            }
            // The chosen value is handed to the condition group to display.
            control.ConditionGroup.ChangeJoinable(joinable);
            // The condition group's close button is pushed onto StackBackButton, linking the back
            // action to that button.
            NGameObject.NControl.StackBackButton.Push(field.GuildManagePopup.Control.ConditionGroup.CloseButton);
        }

        /// <summary>
        /// Entry point that takes the raw loaded object and context. LoadCompleteUI processes them
        /// first, then the typed overload configures the popup, and SetFont is applied last, after
        /// every group's text is set.
        /// </summary>
        public void LoadComplete(UnityEngine.Object obj, IContext context)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadComplete(field.GuildManagePopup);
            Common.SetFont(field.GuildManagePopup.Control);
        }
        #endregion
    }

}
