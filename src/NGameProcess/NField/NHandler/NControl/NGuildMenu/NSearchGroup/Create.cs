/*
 * Checks that the player can create a guild, then opens the guild search popup on its create page.
 * OnUp compares the player's level with the guild MinGuilderLevel and starts an asynchronous load
 * of the popup unless one is already open. The raw-object LoadCompleteUI overload hands the loaded
 * asset to Field.LoadCompleteUI, then calls the typed overload and sets the popup fonts. The typed
 * overload shows only the create group and clears its name input. It shows a Money or a Cash cost,
 * depending on whether GuildReform content is enabled. It attaches handlers to the buttons of
 * every group and opens the keyboard for the guild name unless a system tutorial UI is present.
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
    public class Create : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            Field field = NObject.Static.Instance.Field;

            int playerLevel             = Static.Entity.User.Property.Player.Level.Level.Index.Value;
            int needLevel               = Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MinGuilderLevel.Flyweight.Index.Value;
            // A level-9 player with a required level of 10 is refused, and the needed level 10 is
            // inserted into the localized message.
            if (playerLevel < needLevel)
            {
                // The same code looks up both the message type (how it is shown) and the localized
                // text (what it says).
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight messageFlyweight  = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_Create_NotEnoughLevel");
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language        = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_Create_NotEnoughLevel");
                NFunction.NUI.SystemMessage.Notify(string.Format(language.Msg.Value, needLevel), messageFlyweight.MessageType.Flyweight);
                return;
            }

            // Blocks a second popup while one is already open or still loading.
            if (field.GuildSearchPopup != null)
                return;

            field.GuildSearchPopup = NUI.Loader<NGameObject.NObject.NField.NControl.GuildSearchPopup>.Load(LoadCompleteUI);
        }

        public void LoadCompleteUI(NGameObject.NObject.NField.NControl.GuildSearchPopup objectControl)
        {
            Field field = NObject.Static.Instance.Field;
            // The loaded control must be the instance stored in field.GuildSearchPopup by OnUp,
            // since the code below works through the field slot.
            Swift.Infra.Trace.Assert(objectControl == field.GuildSearchPopup);

            NGameObject.NControl.GuildSearchPopup guildSearchPopup = NObject.Static.Instance.Field.GuildSearchPopup.Control;
            guildSearchPopup.Enable();
            // Only the create group is visible. The search and join groups are hidden but still
            // get their handlers below.
            guildSearchPopup.CreateGroup.gameObject.SetActive(true);
            guildSearchPopup.JoinGroup.gameObject.SetActive(false);
            guildSearchPopup.SearchGroup.gameObject.SetActive(false);
            // Resets the name draft, the warning flag and the label, so an earlier create attempt
            // leaves nothing behind.
            guildSearchPopup.CreateGroup.TextData = string.Empty;
            guildSearchPopup.CreateGroup.NameWarning = false;
            guildSearchPopup.CreateGroup.NameInputText.SetText(string.Empty);

            var condition = Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition;
            // With GuildReform enabled the cost is shown in Money with the Money icon; otherwise
            // it is shown in Cash. OriginCost keeps the raw number, so a Money cost of 5000 shows
            // "5000" and stores 5000.
            bool isGuildReform = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
            if (isGuildReform) {
				guildSearchPopup.CreateGroup.CreateButtonIconMetho.SetActive(true);
                guildSearchPopup.CreateGroup.CostText.SetText(condition.Create.Money.Value.ToString());
                guildSearchPopup.CreateGroup.OriginCost = condition.Create.Money.Value;
            } else {
                guildSearchPopup.CreateGroup.CreateButtonIconCash.SetActive(true);
                guildSearchPopup.CreateGroup.CostText.SetText(condition.Create.Cash.Value.ToString());
                guildSearchPopup.CreateGroup.OriginCost = condition.Create.Cash.Value;
            }

            // All three groups are wired, including groups hidden here, and Close is attached to
            // every close and cancel button.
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

            // When a system tutorial UI exists, the popup is left open without raising the
            // keyboard.
            if (field.SystemTutorialUI != null)
                return;

            // Keyboard input for the guild name goes to Guild.CreateInputCallback instead of a
            // method of this class.
            NGameProcess.NStatic.Keyboard.Open(NFunction.Guild.CreateInputCallback, true);
        }

        /// <summary>
        /// This overload has the loader's raw callback signature. Field.LoadCompleteUI must finish
        /// first, so field.GuildSearchPopup has its Control before the typed overload uses it.
        /// </summary>
        public void LoadCompleteUI(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            Field field = NObject.Static.Instance.Field;

            field.LoadCompleteUI(obj, context);

            LoadCompleteUI(field.GuildSearchPopup);

            #region 폰트 설정
            Common.SetFont(field.GuildSearchPopup.Control);
            #endregion
        }
    }
}
