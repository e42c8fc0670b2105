/*
 * Carries the failure message text for the disassembly fail popup, next to its typed control.
 */
namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;

    public class DisassembleFailPopup : AObjectControl
    {
        public string FailMessage = null;

        public NGameObject.NControl.DisassembleFailPopup Control { get { return GetControl() as NGameObject.NControl.DisassembleFailPopup; } }
    }
}
