/*
 * Handles release of the change-leader button in the guild management popup. It reads the new
 * leader's character number from the popup's ChangeLeaderGroup, sends the change-leader request
 * and then closes the popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NChangeLeaderGroup
{
    public class ChangeLeader : NBase.NObject.IHandler
    {
        public ChangeLeader()
        {
        }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NControl.GuildManagePopup guildManagePopup = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control as NGameObject.NControl.GuildManagePopup;

            ulong charNo = guildManagePopup.ChangeLeaderGroup.NewLeaderCharNo;

            Logic.NPerform.NGame.NGuild.QA_ChangeLeader.Send(charNo);

            NGameObject.NObject.Field field_l = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildManagePopup>.Unload(field_l.GuildManagePopup);
            // After Unload the Field reference is cleared, so any check of GuildManagePopup
            // against null sees the popup as closed.
            field_l.GuildManagePopup = null;
        }
    }
}
