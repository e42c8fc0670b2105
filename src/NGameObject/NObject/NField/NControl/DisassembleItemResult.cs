/*
 * Holds what the disassembly result control shows: resultTree, keyed by short with int values, a
 * GoldleafCount, and typed access to the control.
 */
namespace NGameObject.NObject.NField.NControl
{
    using global::System.Collections.Generic;
    using Logic.NFeature;
    using NGameObject.NControl;

    public class DisassembleItemResult : AObjectControl
    {
        public Dictionary<short, int> resultTree = null;
        public long GoldleafCount = 0;

        public NGameObject.NControl.DisassembleItemResult Control { get { return GetControl() as NGameObject.NControl.DisassembleItemResult; } }
    }
}
