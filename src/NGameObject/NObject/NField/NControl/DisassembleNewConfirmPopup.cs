/*
 * Collects per-entry data for the newer disassembly confirm popup. InfoTree maps a ushort key to a
 * DiassembleInfo, which holds the item flyweight, an icon name, and Min and Max values. InfoTree
 * starts as an empty dictionary, not null.
 */
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;

    public class DisassembleNewConfirmPopup : AObjectControl
    {
        public class DiassembleInfo
        {
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight LogicItemFlyweight = null;
            public string IconName = null;
            public int Min = 0;
            public int Max = 0;
        }

        public Dictionary<ushort, DiassembleInfo> InfoTree = new Dictionary<ushort, DiassembleInfo>();

        public NGameObject.NControl.DisassembleNewConfirmPopup Control { get { return GetControl() as NGameObject.NControl.DisassembleNewConfirmPopup; } }
    }
}
