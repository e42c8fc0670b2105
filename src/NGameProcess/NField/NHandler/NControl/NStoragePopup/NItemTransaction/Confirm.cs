/*
 * Submits an item storage transaction using the count typed into the popup. A zero count, or a
 * count above the popup's transaction limit, is refused. Then, by popup type, it sends either a
 * bag-to-storage move for storable items or a storage-to-bag move. Bound items whose owner is not
 * the current character cannot be withdrawn. After a request is sent the popup is torn down the
 * same way Cancel does it. Every refusal returns early and leaves the popup open for another try.
 */
namespace NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NFunction.NUI;
    using Logic.NPerform.NGame.NItem;

    public class Confirm : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.NField.NControl.StoragePopup storagePopup = NGameObject.NObject.Static.Instance.Field.StoragePopup;
            long count = storagePopup.CacheCount.LongValue;

            if (count == 0)
            {
                // 거래 갯수를 입력 해주세요.
                NFunction.NUI.SystemMessage.Notify("Storage_EmptyCount");
                return;
            }

            // Example: with a limit of 5, a count of 6 is refused here and a count of 5 passes.
            if (storagePopup.LimitTransactionCount < count)
            {
                // 보유 갯수를 넘어 섰습니다.
                NFunction.NUI.SystemMessage.Notify("Storage_MoreThanCount");
                return;
            }

            NGameObject.NObject.NField.NControl.StoragePopup.EType type = storagePopup.Type;
            Logic.NFeature.Item focusItem = storagePopup.FocusItem;
            // Both flags are read up front. The flyweight's Storage flag matters only for Store,
            // and isBind only for Withdraw.
            bool flag = focusItem.Base.Flyweight.Storage;
            bool isBind = focusItem.Base.IsBind;

            switch (type)
            {
                case NGameObject.NObject.NField.NControl.StoragePopup.EType.Store:

                    if (!flag)
                    {
                        // 창고에 넣을수 없는 아이템
                        NFunction.NUI.SystemMessage.Notify("Storage_ImpossibleItem");
                        return;
                    }

                    CQ_MoveFromBagToStorage.Send(focusItem, (int)count);
                    break;

                case NGameObject.NObject.NField.NControl.StoragePopup.EType.Withdraw:

                    if (isBind)
                    {
                        // Compares the player's character number, widened to long, with the item's
                        // owner number; a mismatch blocks the withdrawal.
                        bool isOwner = (long)Logic.Static.Entity.User.Property.Player.CharNo == focusItem.Base.OwnerNo;

                        if (!isOwner)
                        {
                            // 소지자만 바인드 아이템을 창고에서 출고할 수 있습니다.
                            NFunction.NUI.SystemMessage.Notify("Storage_BindItem");
                            return;
                        }
                    }

                    CQ_MoveFromStorageToBag.Send(focusItem, (int)count);
                    break;
            }

            // Teardown runs after either send. It also runs when the type matches neither case,
            // since the switch has no default.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            field.StoragePopup.Control.ItemTransaction.gameObject.SetActive(false);

            field.StoragePopup.Control.Disable();
            field.StoragePopup.CacheCount.Clear();
            Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Unload(field.StoragePopup);
            field.StoragePopup = null;
        }
    }
}
