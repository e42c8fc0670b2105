/*
 * Closes the item-sell shop together with its bag, then reloads the suit with the inventory's
 * completion callback and asks the Tapjoy listener for an inventory placement. When a suit is
 * already loaded, the method stops after unloading, and no placement request is made.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetBag
{
    public class ItemSellShopClose : NBase.NObject.IHandler
    {
        public ItemSellShopClose()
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

            //부모끊고 Close 해야함 안그러면 하위 다끄버림
            objectField.Bag.Control.transform.parent = null;

            // Shop and bag are unloaded and their field references set to null right away, so
            // later checks on the field see both as closed.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Shop>.Unload(objectField.Shop);
            objectField.Shop = null;

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Bag>.Unload(objectField.Bag);
            objectField.Bag = null;

            if (objectField.Suit != null)
            {
                return;
            }

            objectField.Suit = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Suit>.Load(
                new NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Suit>.LoadSuccess(
                    NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Inventory.LoadCompleteSuit));

            //TapjoyListener 광고 요청 추가 
            global::NHandler.Main.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.Inventory);
        }
    }
}
