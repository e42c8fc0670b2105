/*
 * Storage cancel handler whose four input callbacks are all empty, so using it has no effect.
 */
using NBase.NObject;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetStorage
{
    public class Cancel : IHandler
    {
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
        }
    }
}
