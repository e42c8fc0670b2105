/*
 * Row handler in the direct-upgrade item list: on release it checks that its item can be upgraded
 * and, if so, opens the confirm popup for that item.
 */
using NBase.NObject;
using Logic.NFeature;
using NGameProcess.NField.NFunction.NDirectUpgrade;
using NGameProcess.NField.NFunction.NUI;
using Logic.NBranch;

namespace NGameProcess.NField.NHandler.NControl.NDirectUpgradePopup
{
    public class SelectItem : IHandler
    {
        Item selectItem;

        public SelectItem(Item selectItem)
        {
            this.selectItem = selectItem;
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
            // A null item, one without equipment data, or equipment without upgrade data ends the
            // press with no message.
            if (null == selectItem)
                return;

            if (selectItem.Base.Flyweight.Equip.Null)
                return;

            if (selectItem.Base.Flyweight.Equip.Upgrade.Null)
                return;

            // Index 11873 alone is refused with the EventRing_NotUpgrade notice.
            if (selectItem.Base.Flyweight.Index == 11873)
            {
                SystemMessage.Notify("EventRing_NotUpgrade");
                return;
            }

            NFunction.NDirectUpgrade.Common.SetPopup_Confirm(selectItem);
        }
    }
}
