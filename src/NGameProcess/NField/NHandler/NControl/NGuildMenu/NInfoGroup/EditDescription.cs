/*
 * Opens the guild edit popup in description-editing mode when a guild leader releases this
 * control. OnUp checks the shared Field state and the user's guild and leader status, then starts
 * loading the popup. The LoadComplete overloads attach the popup's button handlers, show only the
 * description group, clear its text and open the keyboard. Each keystroke reaches CallbackInput,
 * which checks the length and updates the label and the stored TextData.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
    public class EditDescription : NBase.NObject.IHandler
    {
        public EditDescription()
        {
        }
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A non-null popup means one is already open or being loaded, so a second press does
            // nothing rather than replacing it.
            if (field.GuildEditPopup != null)
            {
                return;
            }
            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            if (guild == null)
            {
                return;
            }
            // Only a leader may edit; a member with a guild gets the "Guild_NotLeader" system
            // message and no popup.
            bool is_leader = NGameProcess.NField.NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
            if (!is_leader)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_NotLeader");
                return;
            }
            // The object returned by Load is stored in Field right away, and the LoadSuccess
            // callback later hands that same object to LoadComplete.
            field.GuildEditPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildEditPopup>.Load(new NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildEditPopup>.LoadSuccess(LoadComplete));
        }
        public void LoadComplete(NGameObject.NObject.NField.NControl.GuildEditPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Expects the loaded object to be the one OnUp stored in Field.GuildEditPopup.
            Swift.Infra.Trace.Assert(objectControl == field.GuildEditPopup);
            field.GuildEditPopup.Control.Enable(true);
            // Handlers for both groups are attached, even though the mark group is hidden just
            // below.
            field.GuildEditPopup.Control.MarkEditGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NMarkEditGroup.ChangeMark();
            field.GuildEditPopup.Control.MarkEditGroup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NMarkEditGroup.Close();
            field.GuildEditPopup.Control.DescEditGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NDescEditGroup.ChangeDesc();
            field.GuildEditPopup.Control.DescEditGroup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.Close();
            field.GuildEditPopup.Control.DescEditGroup.InputButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NDescEditGroup.Input();
            NGameObject.NControl.GuildEditPopup popup = NGameObject.NObject.Static.Instance.Field.GuildEditPopup.Control;
            // Only the description group is visible, and both its stored TextData and its label
            // start empty.
            popup.MarkEditGroup.gameObject.SetActive(false);
            popup.DescEditGroup.gameObject.SetActive(true);
            popup.DescEditGroup.TextData = string.Empty;
            popup.DescEditGroup.InputText.SetText(string.Empty, false);
            // Keyboard input is routed to CallbackInput for the rest of the edit.
            NGameProcess.NStatic.Keyboard.Open(new NGameObject.NObject.NStatic.Keyboard.InputCallback(CallbackInput), true);
            // Pushing the cancel button lets the back button close the popup.
            NGameObject.NControl.StackBackButton.Push(field.GuildEditPopup.Control.DescEditGroup.CancelButton);
        }
        /// <summary>
        /// Finishes the generic UI load through Field.LoadCompleteUI, then applies the typed setup
        /// and the font to the popup.
        /// </summary>
        public void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadComplete(field.GuildEditPopup);
            Common.SetFont(field.GuildEditPopup.Control);
        }
        public void CallbackInput(string text, bool isEnd)
        {
            NGameObject.NControl.GuildEditPopup popup = NGameObject.NObject.Static.Instance.Field.GuildEditPopup.Control;
            // Input longer than the table limit is rejected and the label keeps its previous text;
            // with a limit of 100, a 101-character string triggers "Guild_CanNotInput".
            if (text != null && text.Length > Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxGuildDescriptionLength.Value)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_CanNotInput");
                return;
            }
            UIBase.NComponent.CUIText edit = popup.DescEditGroup.InputText;
            // Empty input or a lone backspace shows the default description message in the label
            // while TextData stays empty, so the label and the stored text differ in this case.
            if (string.IsNullOrEmpty(text) || text == "\b")
            {
                text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIGuildEditPopup_DefaultDescription");
                popup.DescEditGroup.TextData = string.Empty;
            }
            else
            {
                popup.DescEditGroup.TextData = text;
            }
            edit.SetText(text, false);
        }
    }
}
