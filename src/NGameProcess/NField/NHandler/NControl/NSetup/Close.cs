/*
 * Closes the settings popup: it is unloaded and field.Setup set to null, so no reference to the
 * unloaded popup remains on the field.
 */
namespace NGameProcess.NField.NHandler.NControl.NSetup
{
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NResource.NUI;

    public class Close : global::NBase.NObject.IHandler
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
            Field field = Static.Instance.Field;
            Loader<NGameObject.NObject.NField.NControl.Setup>.Unload(field.Setup);
            field.Setup = null;
        }
    }
}
