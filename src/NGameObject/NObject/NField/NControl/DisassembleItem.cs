/*
 * State for disassembling one item: the logic item, a lackMetho amount, and resultTree, which maps
 * short keys to int values, plus its typed control.
 */
namespace NGameObject.NObject.NField.NControl
{
    using global::System.Collections.Generic;
    using Logic.NFeature;
    using NGameObject.NControl;

    public class DisassembleItem : AObjectControl
    {
        public Item LogicItem = null;
        public long lackMetho = 0;
        public Dictionary<short, int> resultTree = null;

        public NGameObject.NControl.DisassembleItem Control { get { return GetControl() as NGameObject.NControl.DisassembleItem; } }
    }
}
