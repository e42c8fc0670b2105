/*
 * Opens the guild search popup on its join page for a guild row picked from the search list. OnUp
 * reads the row from the UI Temp slot and checks three things: the user has no guild, meets the
 * global minimum guild level, and meets the guild's own join level. It then loads the popup and
 * attaches the row to it. LoadComplete wires handlers on every group and shows only the join
 * group. It chooses the first-join panel, or the re-join panel when a join request is already
 * pending. The matching cancel button is pushed onto the back-button stack.
 */
using System;
using UnityEngine;

using NGameObject;
using NGameProcess;
using Logic;
using Swift;

using NUI = NGameProcess.NField.NFunction.NResource.NUI;
using NObject = NGameObject.NObject;
using Field = NGameObject.NObject.Field;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NSearchGroup
{
    public class Join : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        /// <summary>
        /// This runs when the popup has loaded. The assert ties the control it receives to the
        /// instance that OnUp stored in the Field.
        /// </summary>
        public void LoadComplete(NGameObject.NObject.NField.NControl.GuildSearchPopup objectControl)
        {
            Field field = NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.GuildSearchPopup);

            NGameObject.NControl.GuildSearchPopup guildSearchPopup = NObject.Static.Instance.Field.GuildSearchPopup.Control;
            guildSearchPopup.Enable();

            field.GuildSearchPopup.Control.CreateGroup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.Close();
            field.GuildSearchPopup.Control.CreateGroup.CreateButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NCreateGroup.Create();
            field.GuildSearchPopup.Control.CreateGroup.NameInputButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NCreateGroup.NameInput();

            field.GuildSearchPopup.Control.SearchGroup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.Close();
            field.GuildSearchPopup.Control.SearchGroup.SearchButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NSearchGroup.Search();
            field.GuildSearchPopup.Control.SearchGroup.InputButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NSearchGroup.Input();
            field.GuildSearchPopup.Control.SearchGroup.TargetTab.Link(new NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NSearchGroup.SelectTarget());

            field.GuildSearchPopup.Control.JoinGroup.FirstJoinOkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NJoinGroup.RequestJoin();
            field.GuildSearchPopup.Control.JoinGroup.FirstJoinCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.Close();

            field.GuildSearchPopup.Control.JoinGroup.ReJoinOkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NJoinGroup.RequestJoin();
            field.GuildSearchPopup.Control.JoinGroup.ReJoinCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.Close();

            guildSearchPopup.CreateGroup.gameObject.SetActive(false);
            guildSearchPopup.SearchGroup.gameObject.SetActive(false);
            guildSearchPopup.JoinGroup.gameObject.SetActive(true);

            // The SearchListItem that OnUp attached to the popup supplies the guild's search info
            // and name.
            guildSearchPopup.JoinGroup.SearchInfo = field.GuildSearchPopup.item.SearchInfo;

            ulong joiningGuildNo = Static.Entity.User.Property.Guilder.JoiningGuildNo;
            // A nonzero JoiningGuildNo means a join request is already pending with some guild, so
            // the re-join panel is used. The old guild's name label is hidden.
            if (joiningGuildNo != 0)
            {
                guildSearchPopup.JoinGroup.FirstJoin.SetActive(false);
                guildSearchPopup.JoinGroup.ReJoin.SetActive(true);
                guildSearchPopup.JoinGroup.ReJoinNewGuildName.SetText(field.GuildSearchPopup.item.SearchInfo.guildName);
                guildSearchPopup.JoinGroup.ReJoinOldGuildName.gameObject.SetActive(false);

                // Only the cancel button of the visible panel is pushed, so the back key closes
                // the panel that is showing.
                NGameObject.NControl.StackBackButton.Push(guildSearchPopup.JoinGroup.ReJoinCancelButton);
            }
            else
            {
                guildSearchPopup.JoinGroup.FirstJoin.SetActive(true);
                guildSearchPopup.JoinGroup.ReJoin.SetActive(false);
                guildSearchPopup.JoinGroup.FirstJoinGuildName.SetText(field.GuildSearchPopup.item.SearchInfo.guildName);

                NGameObject.NControl.StackBackButton.Push(guildSearchPopup.JoinGroup.FirstJoinCancelButton);
            }
        }

        /// <summary>
        /// This raw-object overload is the loader callback. Field.LoadCompleteUI has to run before
        /// the typed LoadComplete reads field.GuildSearchPopup.
        /// </summary>
        public void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            Field field = NObject.Static.Instance.Field;

            field.LoadCompleteUI(obj, context);

            LoadComplete(field.GuildSearchPopup);
        }

        public void OnUp()
        {
            // The pressed row comes from UIBase's shared Temp key. A row without SearchInfo has no
            // guild to join.
            NGameObject.NControl.NGuildMenu.SearchListItem control = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NGuildMenu.SearchListItem;
            if (control.SearchInfo == null)
                return;
            // Players already in a guild are refused before any level check.
            if (Static.Entity.User.Property.Guilder.Guild != null)
            {
                NFunction.NUI.SystemMessage.Notify("Guild_Join_ExistGuilder");
                return;
            }


            int playerLevel             = Static.Entity.User.Property.Player.Level.Level.Index.Value;
            int needLevel               = Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MinGuilderLevel.Flyweight.Index.Value;
            // The global minimum is checked first. For example, a level-9 player with a required
            // level of 10 gets Guild_Join_NotEnoughLevel with 10 inserted into the text.
            if (playerLevel < needLevel)
            {
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight messageFlyweight  = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_Join_NotEnoughLevel");
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language        = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_Join_NotEnoughLevel");
                NFunction.NUI.SystemMessage.Notify(string.Format(language.Msg.Value, needLevel), messageFlyweight.MessageType.Flyweight);
                return;
            }
            // Each guild also sets its own join level: a guild needing level 20 refuses a level-15
            // player with Guild_Join_FailCondition.
            if (control.SearchInfo.guildJoinLevel > Static.Entity.User.Property.Player.Level.Level.Index.Value)
            {
                NFunction.NUI.SystemMessage.Notify("Guild_Join_FailCondition");
                return;
            }

            Field field = NObject.Static.Instance.Field;
            // Another search popup that is open or loading blocks this one.
            if (field.GuildSearchPopup != null)
                return;

            field.GuildSearchPopup = NUI.Loader<NGameObject.NObject.NField.NControl.GuildSearchPopup>.Load(LoadComplete);
            // The row is attached to the popup right after Load returns, and LoadComplete later
            // reads it through field.GuildSearchPopup.item.
            field.GuildSearchPopup.item = control;
        }
    }
}
