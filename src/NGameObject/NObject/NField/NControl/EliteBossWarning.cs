/*
 * Typed access to the elite boss warning control; null when another control type is attached.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
    public class EliteBossWarning : AObjectControl
    {
        public NGameObject.NControl.EliteBossWarning Control { get { return GetControl() as NGameObject.NControl.EliteBossWarning; } }
    }
}
