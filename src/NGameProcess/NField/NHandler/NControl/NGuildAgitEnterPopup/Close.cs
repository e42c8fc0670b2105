/*
 * Closing the guild agit enter popup clears its control's DummyFlyweight, then unloads the popup
 * through the UI loader and nulls the field's reference.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildAgitEnterPopup
{
    public class Close : NBase.NObject.IHandler
    {
        public Close()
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
            var objectControl = NGameObject.NObject.Static.Instance.Field.GuildAgitEnterPopup.Control;
            // EnterAgit reads DummyFlyweight while the popup is open, so it is cleared here before
            // the popup goes away.
            objectControl.DummyFlyweight = null;

            var field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildAgitEnterPopup>.Unload(field.GuildAgitEnterPopup);
            // A null reference marks the popup as closed for code that checks the field.
            field.GuildAgitEnterPopup = null;
        }
    }
}
