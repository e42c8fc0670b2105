/*
 * Applies the selected guild mark. Releasing the button checks that the user is guild leader and
 * that a mark is selected in the mark edit group. It then sends the mark index to the server and
 * unloads the edit popup.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NMarkEditGroup
{
    public class ChangeMark : NBase.NObject.IHandler
    {
        public ChangeMark()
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

            // SelectMark sets SelectedMark; with nothing chosen, the notice shows and the popup
            // stays open.
            if (objectControl.MarkEditGroup.SelectedMark == null)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_ChangeMark_EmptyMark");
                return;
            }

            var markIndex = objectControl.MarkEditGroup.SelectedMark.Index;
            // The popup is unloaded right after sending, without waiting for a server reply.
            Logic.NPerform.NGame.NGuild.QA_ChangeMark.Send(markIndex);

            var field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildEditPopup>.Unload(field.GuildEditPopup);
            field.GuildEditPopup = null;
        }
    }
}
