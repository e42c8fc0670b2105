/*
 * Closes the store on release. Afterwards it enables the menu again only when CheckMemory returns
 * true.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NStore.NFrame
{
    class BtnClose : NBase.NObject.IHandler
    {
        public BtnClose()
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
            NGameProcess.NField.NFunction.NStore.Store.Close();

            if (true == NGameProcess.NField.NFunction.NUI.Menu.CheckMemory())
            {
                NGameProcess.NField.NFunction.NUI.Menu.Enable();
            }
        }
    }
}
