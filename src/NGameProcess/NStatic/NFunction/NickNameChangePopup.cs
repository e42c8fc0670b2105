/*
 * Manages the one nickname change popup model kept in Static.Instance. Open loads the model if
 * needed, then fills in the character number, the old name taken from the account's character
 * tree, and an empty new name. Typed text comes back through CallbackInput. Refresh draws the
 * state, and LoadComplete attaches the button handlers once the control exists. Close shuts the
 * keyboard, unloads the model and clears the slot.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Model = NGameObject.NObject.NStatic.NControl.NickNameChangePopup;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The popup asking a new nickname for a character whose name must be changed.
    /// </summary>
    public static class NickNameChangePopup
    {
        public static void Open(long charNo)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.NickNameChangePopup;
            if (null == popup)
            {
                // The loaded model is stored at once, so a second Open reuses it instead of
                // loading again.
                popup = Loader<Model>.Load(LoadComplete);
                NGameObject.NObject.NStatic.Static.Instance.NickNameChangePopup = popup;
            }
            popup.CharNo = charNo;
            Logic.NFeature.Account.CharacterData data;
            // A character number that is not in CharacterTree leaves the old name empty.
            popup.OldNickName = Logic.Static.Entity.Account.CharacterTree.TryGetValue(charNo, out data) ? data.character.Property.Player.CharName : string.Empty;
            popup.NewNickName = string.Empty;
            // If the control is not there yet, this Refresh returns early, and the Refresh in
            // LoadComplete shows these values later.
            Refresh();
        }

        public static void Close()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.NickNameChangePopup;
            if (null == popup) { return; }
            // The keyboard is closed before unloading because it may still be feeding
            // CallbackInput.
            Keyboard.Close();
            Loader<Model>.Unload(popup);
            NGameObject.NObject.NStatic.Static.Instance.NickNameChangePopup = null;
        }

        /// <summary>
        /// Keeps what is typed as the new nickname and shows it.
        /// </summary>
        public static void CallbackInput(string text, bool isInputEnd)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.NickNameChangePopup;
            if (null == popup) { return; }
            popup.NewNickName = text;
            Refresh();
        }

        private static void Refresh()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.NickNameChangePopup;
            if (null == popup || null == popup.Control) { return; }
            // An empty new name shows the old one. For example, with old name "A": nothing typed
            // shows "A" with the warning on, and typing "B" shows "B" with the warning off.
            popup.Control.NickNameText.SetText(string.IsNullOrEmpty(popup.NewNickName) ? popup.OldNickName : popup.NewNickName, false);
            // The warning tells that the present name can no longer be used.
            popup.Control.Warning.SetActive(string.IsNullOrEmpty(popup.NewNickName));
        }

        private static void LoadComplete(Model popup)
        {
            NGameObject.NControl.NickNameChangePopup control = popup.Control;
            control.ConfirmButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NNickNameChangePopup.Confirm();
            control.CancelButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NNickNameChangePopup.Cancel();
            control.InputButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NNickNameChangePopup.Input();
            // Refresh runs here too, so values set by Open before the control existed appear as
            // soon as it is ready.
            control.Enable(true);
            Refresh();
        }
    }
}
