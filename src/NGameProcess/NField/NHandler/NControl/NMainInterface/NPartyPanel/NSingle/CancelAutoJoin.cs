/*
 * Turns off automatic party joining on release by passing false to the party function. The other
 * input callbacks are left empty.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NSingle
{
    public class CancelAutoJoin : NBase.NObject.IHandler
    {
        public CancelAutoJoin() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
			NGameProcess.NField.NFunction.Party.AutomaticJoin(false);
		}
    }
}
