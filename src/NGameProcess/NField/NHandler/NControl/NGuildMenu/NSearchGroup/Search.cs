/*
 * Opens the guild search popup on its search page. OnUp starts the load when no popup is open. The
 * raw-object LoadCompleteUI overload finishes the Field's load step, calls the typed overload,
 * then sets the fonts. The typed overload wires handlers on every group and shows only the search
 * group. It sets the search target to guild name when none is chosen yet and registers the close
 * button for the back key. It then opens the keyboard unless a system tutorial UI is present.
 * CallbackInput copies keyboard text into the search box.
 */
using System;
using UnityEngine;

using NGameObject;
using NGameProcess;
using Logic;
using Swift;
using NObject = NGameObject.NObject;
using Field = NGameObject.NObject.Field;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NSearchGroup
{
    public class Search : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            Field field = NObject.Static.Instance.Field;

            // A non-null slot means a search popup is already open or loading, so nothing more is
            // started.
            if (field.GuildSearchPopup != null)
                return;

            field.GuildSearchPopup = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSearchPopup>.Load(LoadCompleteUI);
        }

        /// <summary>
        /// The assert checks that the loaded control is the one OnUp stored, because the code below
        /// goes through field.GuildSearchPopup.
        /// </summary>
        public void LoadCompleteUI(NGameObject.NObject.NField.NControl.GuildSearchPopup objectControl)
        {
            Field field = NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.GuildSearchPopup);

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


            NGameObject.NControl.GuildSearchPopup guildSearchPopup = NObject.Static.Instance.Field.GuildSearchPopup.Control;
            guildSearchPopup.Enable();
            guildSearchPopup.CreateGroup.gameObject.SetActive(false);
            guildSearchPopup.JoinGroup.gameObject.SetActive(false);
            guildSearchPopup.SearchGroup.gameObject.SetActive(true);

            // A target of None means no search target has been picked yet, so guild name becomes
            // the default. A target chosen earlier is kept.
            if (guildSearchPopup.SearchGroup.Target == NGameObject.NControl.NGuildSearchPopup.SearchGroup.ETarget.None)
                guildSearchPopup.SearchGroup.ChangeTarget(NGameObject.NControl.NGuildSearchPopup.SearchGroup.ETarget.GuildName);

            // The close button is pushed onto the back-button stack so the device back key closes
            // this popup.
            NGameObject.NControl.StackBackButton.Push(guildSearchPopup.SearchGroup.CloseButton);

            // While a system tutorial UI exists, the popup opens without raising the keyboard.
            if (field.SystemTutorialUI != null)
                return;

            NGameProcess.NStatic.Keyboard.Open(CallbackInput, true);
        }

        /// <summary>
        /// This overload has the loader's raw callback signature. Field.LoadCompleteUI runs first
        /// so the popup's Control exists before it is configured.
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

        public void CallbackInput(string text, bool isEnd)
        {
            NGameObject.NControl.GuildSearchPopup control = NObject.Static.Instance.Field.GuildSearchPopup.Control;

            var inputText = control.SearchGroup.InputText;

            // An empty string or a lone backspace clears the search box; any other text replaces
            // it whole.
            if (string.IsNullOrEmpty(text) || text == "\b")
                inputText.SetText(string.Empty);
            else
                inputText.SetText(text);
        }
    }
}
