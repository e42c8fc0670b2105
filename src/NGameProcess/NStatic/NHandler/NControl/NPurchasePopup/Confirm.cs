/*
 * On release, hands control to the purchase popup's shared Confirm function; other input is
 * ignored.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NPurchasePopup
{
    public class Confirm : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() { NGameProcess.NStatic.NFunction.PurchasePopup.Confirm(); }
    }
}
