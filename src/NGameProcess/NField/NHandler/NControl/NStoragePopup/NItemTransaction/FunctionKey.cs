/*
 * Handles the Delete, Half and Max keys of the item transaction keypad. Each press rewrites the
 * popup's cached count, then redraws the count label from the cache's long value. Half and Max are
 * based on GetMaxCount, which is the focused item's stack count, or 1 when the item has no Normal
 * part.
 */
namespace NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction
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
                    NGameObject.NObject.Static.Instance.Field.StoragePopup.CacheCount.Clear();
                    break;

                case EType.Half:
                    {
                        long maxCount = GetMaxCount();

                        // 최대 개수가 1개인 경우만 1/2을 했을 경우 1이 들어가도록 예외 처리 함 
                        if (maxCount == 1)
                        {
                            // Without this case 1 / 2 would give 0, which Confirm refuses with
                            // Storage_EmptyCount.
                            NGameObject.NObject.Static.Instance.Field.StoragePopup.CacheCount.SetValue("1");
                        }
                        // 홀수 인 경우도 내림 처리 함 ( 표시가 정수이므로) 
                        else
                        {
                            // Integer division rounds down: a stack of 7 gives 3 and a stack of 10
                            // gives 5.
                            long halfCount = maxCount / 2;
                            NGameObject.NObject.Static.Instance.Field.StoragePopup.CacheCount.SetValue(halfCount.ToString());
                        }
                    }
                    break;

                case EType.Max:
                    {
                        long maxCount = GetMaxCount();
                        NGameObject.NObject.Static.Instance.Field.StoragePopup.CacheCount.SetValue(maxCount.ToString());
                    }
                    break;
            }

            // The label is redrawn from the cache's value rather than the number just computed, so
            // Delete refreshes it the same way.
            long countValue = NGameObject.NObject.Static.Instance.Field.StoragePopup.CacheCount.LongValue;
            NGameObject.NObject.Static.Instance.Field.StoragePopup.Control.ItemTransaction.Count.SetText(countValue.ToString(), false);
        }

        private long GetMaxCount()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // Items without a Normal part count as one unit, so Max sets 1 and Half takes the
            // maxCount == 1 case.
            if (field.StoragePopup.FocusItem.Normal == null)
            {
                return 1;
            }

            return field.StoragePopup.FocusItem.Normal.StackCount;
        }
    }
}
