/*
 * Closes the bag and, when it had been opened as the suit bag, re-enables the menu if the menu's
 * memory check passes.
 */
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetBag
{
    public class Close : NBase.NObject.IHandler
    {
        public Close()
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
            NGameObject.NObject.Field objectField = Static.Instance.Field;
            // BagType is captured before Bag.Close is called, so the later test uses the type the
            // bag had while open. With no field or no bag, the type stays None and the menu step
            // is skipped.
            NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType eType = NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.None;
            if(objectField != null && objectField.Bag != null)
            {
                eType = objectField.Bag.BagType;
            }

            NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();


            if(NGameProcess.NField.NFunction.NUI.Menu.CheckMemory() == true && eType == NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Suit)
            {
                NGameProcess.NField.NFunction.NUI.Menu.Enable();
            }
        }
    }
}
