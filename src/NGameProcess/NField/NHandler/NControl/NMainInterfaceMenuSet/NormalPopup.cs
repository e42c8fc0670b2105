/*
 * Opens the normal package popup through the field function on every release, with no check for a
 * popup that is already open.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class NormalPopup : IHandler
    {
        public NormalPopup()
        {

        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            global::NGameProcess.NField.NFunction.NormalPackagePopup.Open();
        }
    }
}
