/*
 * Adds one typed key to the cached item count. If the result would pass the popup's transaction
 * limit, it notifies and sets the count to the limit instead. Either way it redraws the count
 * label from the cache.
 */
namespace NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NUI;
    using NGameProcess.NField.NFunction.NResource.NUI;

    public class NumberKey : IHandler
    {
        private string value;
        public NumberKey(string numberValue)
        {
            value = numberValue;
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            long num;
            // The combined text is parsed before the cache changes. If TryParse fails, num is 0,
            // and unless the limit is negative the key is appended as usual.
            string text = field.StoragePopup.CacheCount.Value + value;
            long.TryParse(text, out num);

            if (num > field.StoragePopup.LimitTransactionCount)
            {
                // 한도를 초과하여 입력하셨습니다.
                NFunction.NUI.SystemMessage.Notify("Storage_InputLimit");

                // Example: with limit 120 and cache 50, pressing 0 gives 500, so the cache becomes
                // 120 instead.
                field.StoragePopup.CacheCount.SetValue(field.StoragePopup.LimitTransactionCount.ToString());
            }
            else
            {
                field.StoragePopup.CacheCount.Append(value);
            }

            long countValue = field.StoragePopup.CacheCount.LongValue;
            field.StoragePopup.Control.ItemTransaction.Count.SetText(countValue.ToString(), false);
        }
    }
}
