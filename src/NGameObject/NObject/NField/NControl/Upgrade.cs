/*
 * Implements the object control interface directly, storing its upgrade control in a field.
 * SetControl uses a hard cast, so any other control type throws InvalidCastException instead of
 * becoming null.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class Upgrade : IObjectControl
    {
        NGameObject.NControl.Upgrade _control;

        public NGameObject.NControl.Upgrade Control
        {
            get { return this._control; }
        }

        public void SetControl(NGameObject.NControl.IControl control)
        {
            this._control = (NGameObject.NControl.Upgrade)control;
        }

        public NGameObject.NControl.IControl GetControl()
        {
            return this._control;
        }
    }
}
