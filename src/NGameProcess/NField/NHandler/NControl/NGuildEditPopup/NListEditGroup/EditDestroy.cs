/*
 * Opens the guild manage popup on its disband page for the guild leader. OnUp makes the same
 * checks as EditCondition before loading the popup and storing the guild on it. Those checks are:
 * the user has a guild, leads it, and no popup is open. LoadComplete wires only the destroy and
 * destroy-failure groups, then hides every group. It shows either the failure notice or the
 * disband confirmation, depending on how many entries the guild's GuilderTree holds.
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

using UIBase.NComponent;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NListEditGroup
{
    using Close = NGameProcess.NField.NHandler.NControl.NGuildManagePopup.Close;
    public class EditDestroy : IHandler
    {
        public EditDestroy()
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
            // 보급 해체 버튼을 누르면,
            // 현재 접속중인 유저의 길드가 있는지 확인
            Logic.NFeature.Guild userGuild = Logic.Static.Entity.User.Property.Guilder.Guild;
            // Without a guild the press does nothing.
            if (userGuild == null)
            {
                return;
            }

            bool isUserMaster = NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
            // A non-leader sees Guild_NotLeader and no popup is loaded.
            if (isUserMaster == false)
            {
                // 마스터가 아닌 경우.
                SystemMessage.Notify("Guild_NotLeader");
                return;
            }

            Field field = NGameObject.NObject.Static.Instance.Field;
            // An already open or loading popup blocks a second load.
            if (field.GuildManagePopup != null)
            {
                return;
            }
            field.GuildManagePopup = Loader<GuildManagePopup>.Load(LoadComplete);
            // LoadComplete decides which page to show from this guild's GuilderTree.
            field.GuildManagePopup.guild = userGuild;
        }

        public void LoadComplete(GuildManagePopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.GuildManagePopup);
            field.GuildManagePopup.Control.Enable(true);

            field.GuildManagePopup.Control.DestroyGroup.CloseButton.Handler = new Close();
            // OkDisableButton also just closes the popup; it is the button pushed for the back
            // action when the confirmation is shown.
            field.GuildManagePopup.Control.DestroyGroup.OkDisableButton.Handler = new Close();
            field.GuildManagePopup.Control.DestroyGroup.OkButton.Handler = new NDestroyGroup.Ok();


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


            // The failure group's only button closes the popup.
            field.GuildManagePopup.Control.DestroyFailGroup.OkButton.Handler = new Close();

            // All groups start hidden, so exactly one of the two pages below becomes visible.
            NGameObject.NControl.GuildManagePopup control = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control;
            control.KickGroup.gameObject.SetActive(false);
            control.DestroyGroup.gameObject.SetActive(false);
            control.DestroyFailGroup.gameObject.SetActive(false);
            control.ConditionGroup.gameObject.SetActive(false);
            control.ChangeLeaderGroup.gameObject.SetActive(false);
            control.ExitGroup.gameObject.SetActive(false);
            control.AppointGuroup.gameObject.SetActive(false);

            // Any count above one shows the failure group instead of the confirmation. For
            // example, 2 entries show DestroyFailGroup, while 1 entry shows DestroyGroup.
            if (1 < field.GuildManagePopup.guild.GuilderTree.Count)
            {
                control.DestroyFailGroup.gameObject.SetActive(true);
                NGameObject.NControl.StackBackButton.Push(field.GuildManagePopup.Control.DestroyFailGroup.OkButton);
            }
            else
            {

                control.DestroyGroup.gameObject.SetActive(true);
                // The confirmation group is activated first and then cleared, each time this page
                // is shown.
                control.DestroyGroup.Clear();
                NGameObject.NControl.StackBackButton.Push(field.GuildManagePopup.Control.DestroyGroup.OkDisableButton);

            }
        }

        /// <summary>
        /// Runs the field's generic UI load, then the typed setup above, then applies the font to
        /// the finished control.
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
