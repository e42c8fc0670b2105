/*
 * Switches the store to the store type this button was built with. A release does nothing while
 * the store or its control is missing, or when the store already shows that type.
 */
using NBase.NObject;


namespace NGameProcess.NField.NHandler.NControl.NStore.NFrame
{
    class BtnSwap : NBase.NObject.IHandler
    {
        private NGameObject.NControl.Store.StoreType storeType;

        public BtnSwap(NGameObject.NControl.Store.StoreType storeType)
        {
            this.storeType = storeType;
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
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            
            if (null == fieldObject.Store || null == fieldObject.Store.Control)
            {
                return;
            }

            if (fieldObject.Store.StoreType == this.storeType)
            {
                return;
            }

            // The new type is written before SwapStore is called, so it is already in place when
            // the swap runs.
            fieldObject.Store.StoreType = this.storeType;
            NGameProcess.NField.NFunction.NStore.Store.SwapStore();
        }
    }
}
