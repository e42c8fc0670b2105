/*
 * Handler for an equip slot press in the user popup; all four of its events are empty, so pressing
 * the slot has no effect.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using NGameObject;
    using NGameObject.NObject;
    using NGameObject.NResource;

    public class SelectEquipSlot : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public SelectEquipSlot()
        {
        }

        // 이벤트 핸들러들 모임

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
        }
    }
}
