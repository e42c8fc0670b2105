/*
 * Paired setter and getter for an object's NControl.IControl.
 */
namespace NGameObject
{
    namespace NObject
    {
        public interface IObjectControl
        {
            void SetControl(NControl.IControl control);

            NControl.IControl GetControl();
        }
    }
}
