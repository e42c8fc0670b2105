/*
 * Typed wrapper for the disassemble item selection control; it keeps no state beyond the attached
 * control.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using NGameObject.NControl;

    public class DisassembleItemSelect : AObjectControl
    {
        public NGameObject.NControl.DisassembleItemSelect Control { get { return GetControl() as NGameObject.NControl.DisassembleItemSelect; } }
    }
}
