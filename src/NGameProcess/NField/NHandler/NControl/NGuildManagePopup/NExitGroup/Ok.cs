/*
 * Sends the guild leave request, which takes no arguments. It then unloads the guild management
 * popup and clears Field's reference to it, without waiting for any reply.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NExitGroup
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

            Logic.NPerform.NGame.NGuild.QA_Exit.Send();

            NGameObject.NObject.Field field_l = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildManagePopup>.Unload(field_l.GuildManagePopup);
            field_l.GuildManagePopup = null;
        }
    }
}
