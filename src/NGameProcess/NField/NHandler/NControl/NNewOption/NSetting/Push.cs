/*
 * Push is a button handler whose release calls Push() on the main handler's ToyListener; the other
 * input callbacks are empty.
 */
using UnityEngine;
using Common;

namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting
{
    public class Push : NBase.NObject.IHandler
    {
        public Push()
        {
        }
        // Public
        public void OnDown()
        {
        }
        public void OnLongDown()
        {
        }
        public void OnHover()
        {
        }
        public void OnUp()
        {
            // The global:: prefix is needed because, inside this namespace, a bare NHandler would
            // resolve to the enclosing NGameProcess.NField.NHandler namespace.
            global::NHandler.Main.Instance.ToyListener.Push();
        }
    }
}
