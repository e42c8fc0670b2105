/*
 * Sends the kick request for the character number held in the popup's KickGroup as KickCharNo. It
 * then unloads the guild management popup and clears Field's reference to it. No reply is awaited
 * before the popup closes.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NKickGroup
{
    public class Ok : NBase.NObject.IHandler
    {
        public Ok()
        {
        }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NControl.GuildManagePopup guildManagePopup = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control as NGameObject.NControl.GuildManagePopup;

            ulong charNo = guildManagePopup.KickGroup.KickCharNo;

            Logic.NPerform.NGame.NGuild.QA_Kick.Send(charNo);

            NGameObject.NObject.Field field_l = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildManagePopup>.Unload(field_l.GuildManagePopup);
            field_l.GuildManagePopup = null;
        }
    }
} // namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NKickGroup
