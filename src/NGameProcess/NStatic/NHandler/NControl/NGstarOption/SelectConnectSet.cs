/*
 * On release, calls the Gstar option function that opens the connect set; other input is ignored.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class SelectConnectSet : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() { NGameProcess.NStatic.NFunction.GstarOption.OpenConnectSet(); }
    }
}
