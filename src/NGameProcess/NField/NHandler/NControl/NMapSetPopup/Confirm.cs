/*
 * Closes the map-set popup on release by unloading it and setting the field's reference to null.
 * Unlike Cancel, it does not clear the focus point first.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMapSetPopup
{
    public class Confirm : IHandler
    {
        public Confirm() { }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            Field field = Static.Instance.Field;
            Loader<NGameObject.NObject.NField.NControl.MapSetPopup>.Unload(field.MapSetPopup);
            field.MapSetPopup = null;
        }
    }
}
