/*
 * Checks and sends a storage money deposit or withdrawal using the amount typed into the popup.
 * Zero is refused first. Then the source balance must cover the amount, and the destination total
 * must stay within the asset limit of the player's level. A command is built and executed only
 * after these checks pass. Unlike the item transaction confirm, this handler does not close the
 * popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NStoragePopup.NMoneyTransaction
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NFunction.NUI;
    using Logic.NPerform;
    using Logic.NPerform.NGame.NItem;

    public class Confirm : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.NField.NControl.StoragePopup.EType type = NGameObject.NObject.Static.Instance.Field.StoragePopup.Type;
            long money = NGameObject.NObject.Static.Instance.Field.StoragePopup.CacheMoney.LongValue;

            if (money == 0)
            {
                // 입력된 금액이 없습니다.
                NFunction.NUI.SystemMessage.Notify("Storage_EmptyMoney");
                return;
            }

            long bagMoney = Logic.Static.Entity.User.Bag.Money;
            long storageMoney = Logic.Static.Entity.User.Storage.Money;
            ICommand command = null;

            switch (type)
            {
                case NGameObject.NObject.NField.NControl.StoragePopup.EType.Deposit:
                    {
                        // Example: with storage 900, an amount of 200 and a limit of 1000, the sum
                        // is 1100, which is refused with Storage_LackMoneySpace.
                        long sum = storageMoney + money;
                        Logic.NTable.NFlyweight.NCharacter.Level.Flyweight playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level;
                        // The storage cap comes from the player's current level flyweight, so it
                        // follows the player's level.
                        int storageLimit = playerLevel.AssetLimit.Storage.Metho.Value;

                        // Balance is checked before capacity, so a short bag reports Bag_LackMoney
                        // even when the cap would also be exceeded.
                        if (bagMoney < money)
                        {
                            // 소지금이 부족합니다.
                            NFunction.NUI.SystemMessage.Notify("Bag_LackMoney");
                            return;
                        }

                        if (sum > storageLimit)
                        {
                            // 보관금액이 한도를 초과 하여 입금할 수 없습니다.
                            NFunction.NUI.SystemMessage.Notify("Storage_LackMoneySpace");
                            return;
                        }

                        command = new CQ_DepositMoney((int)money);
                    }
                    break;

                case NGameObject.NObject.NField.NControl.StoragePopup.EType.Withdrawal:
                    {
                        // Withdrawal mirrors deposit. Storage must cover the amount, and the bag
                        // total must stay within the bag limit from the same level flyweight.
                        long sum = bagMoney + money;
                        Logic.NTable.NFlyweight.NCharacter.Level.Flyweight playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level;
                        int bagLimit = playerLevel.AssetLimit.Bag.Metho.Value;

                        if (storageMoney < money)
                        {
                            // 보관금액이 부족합니다.
                            NFunction.NUI.SystemMessage.Notify("Storage_LackMoney");
                            return;
                        }

                        // Example: with a bag of 500, an amount of 300 and a bag limit of 700, the
                        // sum is 800, which is refused with Bag_LackMoneySpace.
                        if (sum > bagLimit)
                        {
                            // 소지금이 한도를 초과 하여 출금 할 수 없습니다.
                            NFunction.NUI.SystemMessage.Notify("Bag_LackMoneySpace");
                            return;
                        }

                        command = new CQ_WithdrawalMoney((int)money);
                    }
                    break;
            }

            // Both branches share this single execution point; each check above returns before
            // reaching it.
            command.Execute();
        }
    }
}
