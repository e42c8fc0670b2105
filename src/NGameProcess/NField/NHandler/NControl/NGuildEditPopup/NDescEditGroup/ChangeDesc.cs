/*
 * Submits a new guild description. It checks that the user is guild leader and that the trimmed
 * text fits the table's maximum length. It then sends the change, closes the keyboard, clears the
 * stored text and unloads the edit popup.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NDescEditGroup
{
    public class ChangeDesc : NBase.NObject.IHandler
    {
        public ChangeDesc()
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
            var objectControl = NGameObject.NObject.Static.Instance.Field.GuildEditPopup.Control;
            var isGuildLeader = NGameProcess.NField.NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);

            if (isGuildLeader == false)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_NotLeader");
                return;
            }

            // Trimming first keeps leading and trailing spaces out of the limit; an empty
            // TextData, which Input stores for a blank entry, is sent as an empty string.
            var guildDesc = objectControl.DescEditGroup.TextData.Trim();

            // Example: with a maximum of 100, a trimmed length of 100 is sent, and 101 shows the
            // wrong-text message with the popup left open.
            if (guildDesc.Length > Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxGuildDescriptionLength.Value)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify( "Guild_ChangeDesc_WrongText");
                return;
            }

            Logic.NPerform.NGame.NGuild.QA_ChangeDescription.Send(guildDesc);
            NGameProcess.NStatic.Keyboard.Close();
            objectControl.DescEditGroup.TextData = string.Empty;

            var field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildEditPopup>.Unload(field.GuildEditPopup);
            field.GuildEditPopup = null;
        }
    }
}
