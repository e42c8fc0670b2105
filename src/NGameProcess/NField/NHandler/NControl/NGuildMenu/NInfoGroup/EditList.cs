/*
 * Opens the shared guild edit popup when this control is released, for any user who belongs to a
 * guild. It follows the same load path as the description editor, sharing the Field.GuildEditPopup
 * slot, but skips the leader check. It hides both the mark and description groups and opens no
 * keyboard.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
    public class EditList : NBase.NObject.IHandler
    {
        public EditList()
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
            // An existing popup in Field blocks a second load.
            if (field.GuildEditPopup != null)
            {
                return;
            }
            // A user without a guild gets no popup and no message.
            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            if (guild == null)
            {
                return;
            }
            // Unlike the description editor, no leader check is made before loading.
            field.GuildEditPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildEditPopup>.Load(new NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildEditPopup>.LoadSuccess(LoadComplete));
        }
        /// <summary>
        /// Wires the same five button handlers as the description editor, so either group can work
        /// if it is shown later.
        /// </summary>
        public void LoadComplete(NGameObject.NObject.NField.NControl.GuildEditPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.GuildEditPopup);
            field.GuildEditPopup.Control.Enable(true);
            field.GuildEditPopup.Control.MarkEditGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NMarkEditGroup.ChangeMark();
            field.GuildEditPopup.Control.MarkEditGroup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NMarkEditGroup.Close();
            field.GuildEditPopup.Control.DescEditGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NDescEditGroup.ChangeDesc();
            field.GuildEditPopup.Control.DescEditGroup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.Close();
            field.GuildEditPopup.Control.DescEditGroup.InputButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NDescEditGroup.Input();
            NGameObject.NControl.GuildEditPopup popup = NGameObject.NObject.Static.Instance.Field.GuildEditPopup.Control;
            // Both edit groups start hidden, leaving the popup with neither the mark nor the
            // description editor visible.
            popup.MarkEditGroup.gameObject.SetActive(false);
            popup.DescEditGroup.gameObject.SetActive(false);
        }
        /// <summary>
        /// Runs Field's generic UI completion, then the typed setup, then applies the font to the
        /// popup.
        /// </summary>
        public void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadComplete(field.GuildEditPopup);
            Common.SetFont(field.GuildEditPopup.Control);
        }
    }
}
