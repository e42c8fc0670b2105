/*
 * Opens the guild manage popup on its leave-guild page for a guild member who is not the leader.
 * OnUp returns silently when the user has no guild, is the leader, or already has a popup open.
 * Otherwise it loads the popup and stores the guild on it. LoadComplete wires only the exit
 * group's buttons and hides all groups. It then shows the cleared exit group and registers its
 * disabled OK button for the back action.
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
using NExitGroup = NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NExitGroup;

using UIBase.NComponent;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NListEditGroup
{
    using Close = NGameProcess.NField.NHandler.NControl.NGuildManagePopup.Close;
    public class EditExit : IHandler
    {
        public EditExit()
        {
        }

        #region Definition of IHandler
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
            // 보급 탈퇴 버튼을 누르면,
            // 현재 접속중인 유저의 길드가 있는지 확인
            Logic.NFeature.Guild userGuild = Logic.Static.Entity.User.Property.Guilder.Guild;
            // No guild means there is nothing to leave.
            if (userGuild == null)
            {
                return;
            }

            bool isUserMaster = NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
            // The leader test is the reverse of EditCondition and EditDestroy and shows no
            // message: a leader's press is ignored.
            if (isUserMaster == true)
            {
                // 마스터인 경우,
                return;
            }

            Field field = NGameObject.NObject.Static.Instance.Field;
            // An existing popup reference blocks another load until Close resets it to null.
            if (field.GuildManagePopup != null)
            {
                return;
            }
            field.GuildManagePopup = Loader<GuildManagePopup>.Load(LoadComplete);
            field.GuildManagePopup.guild = userGuild;
        }

        public void LoadComplete(GuildManagePopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.GuildManagePopup);
            field.GuildManagePopup.Control.Enable(true);

            // Both the disabled OK and the close button only close the popup; the real OK gets
            // NExitGroup.Ok.
            field.GuildManagePopup.Control.ExitGroup.OkDisableButton.Handler = new Close();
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


            // Every group is hidden before the exit group alone is switched back on.
            NGameObject.NControl.GuildManagePopup control = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control;
            control.KickGroup.gameObject.SetActive(false);
            control.DestroyGroup.gameObject.SetActive(false);
            control.DestroyFailGroup.gameObject.SetActive(false);
            control.ConditionGroup.gameObject.SetActive(false);
            control.ChangeLeaderGroup.gameObject.SetActive(false);
            control.ExitGroup.gameObject.SetActive(false);
            control.AppointGuroup.gameObject.SetActive(false);
            control.ExitGroup.gameObject.SetActive(true);
            // The exit group is cleared after activation, so each opening starts from the same
            // state.
            control.ExitGroup.Clear();
            // The disabled OK button, not the close button, is what gets pushed for the back
            // action here.
            NGameObject.NControl.StackBackButton.Push(field.GuildManagePopup.Control.ExitGroup.OkDisableButton);
        }

        /// <summary>
        /// Generic UI load first, then the typed setup, then fonts on the configured control.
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
