/*
 * On release, switches the field bag's control into the Disassemble select mode. It only sets
 * SelectMode, sends no request, and needs the field's Bag to be loaded.
 */
using NGameObject.NControl.NTransactionSet;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetBag
{
    public class Disassemble : NBase.NObject.IHandler
    {
        public Disassemble()
        {
        }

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
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NTransactionSet.Bag controlBag = objectField.Bag.Control.bag;

            controlBag.SelectMode = Bag.ESelectMode.Disassemble;
        }
    }
}
