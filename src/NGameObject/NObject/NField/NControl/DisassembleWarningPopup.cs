/*
 * Typed access to the disassemble warning popup control; yields null for any other attached
 * control type.
 */
namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;

    public class DisassembleWarningPopup : AObjectControl
    {
        public NGameObject.NControl.DisassembleWarningPopup Control { get { return GetControl() as NGameObject.NControl.DisassembleWarningPopup; } }
    }
}
