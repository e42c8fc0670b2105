/*
 * Gives typed access to the disassemble control; the as-cast yields null for any other control
 * type.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using NGameObject.NControl;
    
    public class Disassemble : AObjectControl
    {
        public NGameObject.NControl.Disassemble Control { get { return GetControl() as NGameObject.NControl.Disassemble; } }
    }
}
