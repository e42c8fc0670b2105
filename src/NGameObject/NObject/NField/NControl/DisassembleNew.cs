/*
 * Holds the state of the newer disassembly screen: a State stage with accumulated time, the result
 * tree and GoldleafCount, and the picked list items keyed by ulong. SelectedTree starts as an
 * empty dictionary rather than null, so entries can be added to it at once.
 */
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using NGameObject.NControl;
    using NGameObject.NControl.NDisassembleNew;

    public class DisassembleNew : AObjectControl
    {
        public enum State
        {
            Ready,

            Start,
            FadeOut,
            Stay,
            FadeIn,

            Complete,
        }
        public State state = State.Ready;
        public float accumTime = 0f;
        public Dictionary<short, int> ResultTree = null;
        public long GoldleafCount = 0;
        public Dictionary<ulong, ListItem> SelectedTree = new Dictionary<ulong, ListItem>();

        public NGameObject.NControl.DisassembleNew Control { get { return GetControl() as NGameObject.NControl.DisassembleNew; } }
    }
}
