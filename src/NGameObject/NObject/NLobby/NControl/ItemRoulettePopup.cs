/*
 * Wraps the base control as NControl.ItemRoulettePopup, null on mismatch, plus a public
 * RouletteIndex that starts at 0.
 */
using NBase.NObject;
using NGameObject.NControl;

namespace NGameObject.NObject.NLobby.NControl
{    
    public class ItemRoulettePopup : AObjectControl
    {
        public int RouletteIndex = 0;

        public ItemRoulettePopup() : base() { }
        public new NGameObject.NControl.ItemRoulettePopup Control { get { return base.GetControl() as NGameObject.NControl.ItemRoulettePopup; } }
    }
}
