/*
 * Handles the Delete, Half and Max keys of the money keypad. Half and Max use GetMaxMoney, which
 * asks the storage function for the possible deposit or withdrawal amount depending on the popup
 * type. After any key, the cached amount is read back, formatted with FormatMoneyType and written
 * to the money label.
 */
namespace NGameProcess.NField.NHandler.NControl.NStoragePopup.NMoneyTransaction
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NUI;
    using NGameProcess.NField.NFunction.NResource.NUI;

    public class FunctionKey : IHandler
    {
        public enum EType
        {
            Delete,
            Half,
            Max,
        }
        private EType _type;
        public FunctionKey(EType type)
        {
            _type = type;
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            switch (_type)
            {
                case EType.Delete:
                    NGameObject.NObject.Static.Instance.Field.StoragePopup.CacheMoney.Clear();
                    break;

                case EType.Half:
                    {
                        long maxCount = GetMaxMoney();
                        // Unlike the item keypad there is no special case for 1: half of 1 is 0,
                        // and odd amounts round down, so 15 becomes 7.
                        long halfCount = maxCount / 2;
                        NGameObject.NObject.Static.Instance.Field.StoragePopup.CacheMoney.SetValue(halfCount.ToString());
                    }
                    break;

                case EType.Max:
                    {
                        long maxCount = GetMaxMoney();
                        NGameObject.NObject.Static.Instance.Field.StoragePopup.CacheMoney.SetValue(maxCount.ToString());
                    }
                    break;
            }

            long moneyValue = NGameObject.NObject.Static.Instance.Field.StoragePopup.CacheMoney.LongValue;
            // The cached long is cast to ulong for formatting, so Delete and the other keys redraw
            // the same way.
            string str = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)moneyValue);
            NGameObject.NObject.Static.Instance.Field.StoragePopup.Control.MoneyTransaction.MoneyValue.SetText(str, false);
        }

        private long GetMaxMoney()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.NControl.StoragePopup.EType type = field.StoragePopup.Type;

            switch (type)
            {
                case NGameObject.NObject.NField.NControl.StoragePopup.EType.Deposit:
                    return NGameProcess.NField.NFunction.Storage.GetPossibleDepositMoney();

                case NGameObject.NObject.NField.NControl.StoragePopup.EType.Withdrawal:
                    return NGameProcess.NField.NFunction.Storage.GetPossibleWithdrawalMoney();

                // Popup types other than Deposit and Withdrawal give 0, so Half and Max then set
                // the amount to 0.
                default:
                    return 0;
            }
        }
    }
}
