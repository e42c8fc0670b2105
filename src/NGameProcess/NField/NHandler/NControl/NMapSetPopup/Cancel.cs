/*
 * Closes the map-set popup. It clears the popup's focus point, then unloads the popup and drops
 * the field's reference to it.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;


namespace NGameProcess.NField.NHandler.NControl.NMapSetPopup
{
    public class Cancel : IHandler
    {
        public Cancel() { }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            Field field = Static.Instance.Field;

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight current = Logic.Static.Entity.User.Property.World.Flyweight;

            field.MapSetPopup.FocusPoint = null;

            // Unload comes before the reference is nulled, so the field never keeps a popup that
            // is already unloaded.
            Loader<NGameObject.NObject.NField.NControl.MapSetPopup>.Unload(field.MapSetPopup);
            field.MapSetPopup = null;
        }
    }
}
