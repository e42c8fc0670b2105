/*
 * State for the disassembly confirm popup: the logic item it concerns and a typed view of its
 * control, which is null if the control type differs.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using NGameObject.NControl;

    public class DisassembleConfirmPopup : AObjectControl
    {
        public Item LogicItem = null;

        public NGameObject.NControl.DisassembleConfirmPopup Control { get { return GetControl() as NGameObject.NControl.DisassembleConfirmPopup; } }
    }
}
