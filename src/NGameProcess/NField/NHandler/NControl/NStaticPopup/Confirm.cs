/*
 * Closes the field's static popup control when its confirm button is released. The field keeps its
 * StaticPopup reference, since nothing here sets it to null.
 */
namespace NGameProcess.NField.NHandler.NControl.NStaticPopup
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;

    public class Confirm : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.StaticPopup popup = field.StaticPopup.Control;
            popup.Close();
        }
    }
}
