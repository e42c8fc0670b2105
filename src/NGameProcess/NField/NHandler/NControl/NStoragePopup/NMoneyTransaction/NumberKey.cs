/*
 * Adds one typed key to the cached money amount. If the result would pass the popup's money
 * transaction limit, it notifies and sets the amount to the limit instead. It then shows the
 * cached value formatted as money.
 */
namespace NGameProcess.NField.NHandler.NControl.NStoragePopup.NMoneyTransaction
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NUI;
    using NGameProcess.NField.NFunction.NResource.NUI;

    public class NumberKey : IHandler
    {
        string _value;
        public NumberKey(string numberValue)
        {
            _value = numberValue;                        
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            long num;
            // The combined text is parsed before the cache changes. If parsing fails, num is 0 and
            // the key is appended as in the normal case, unless the limit is negative.
            string text = field.StoragePopup.CacheMoney.Value + _value;
            long.TryParse(text, out num);
           
            if (num > field.StoragePopup.LimitTransactionMoney)
            {
                // 한도를 초과하여 입력하셨습니다.
                NFunction.NUI.SystemMessage.Notify("Storage_InputLimit");

                // Example: with limit 5000 and cache 600, pressing 0 gives 6000, so the cache is
                // set to 5000 and the notice is shown.
                field.StoragePopup.CacheMoney.SetValue(field.StoragePopup.LimitTransactionMoney.ToString());
            }
            else
            {
                field.StoragePopup.CacheMoney.Append(_value);
            }

            long moneyValue = field.StoragePopup.CacheMoney.LongValue;
            string str = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)moneyValue);

            field.StoragePopup.Control.MoneyTransaction.MoneyValue.SetText(str, false);
        }
    }
}
