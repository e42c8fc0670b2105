/*
 * Checks an item picked in the step upgrade popup and, if it qualifies, prepares the confirm popup
 * with it. Null items, non-equipment and equipment without upgrade data are skipped silently. One
 * specific flyweight index gets a system message instead.
 */
namespace NGameProcess.NField.NHandler.NControl.NStepUpgradePopup
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NUI;
    using Logic.NFeature;
    using Logic.NBranch;
    using NGameObject.NControl.NItemPopup.NData;

    public class SelectItem : IHandler
    {
        private Item selectItem;
        public SelectItem(Item selectItem)
        {
            this.selectItem = selectItem;
        }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            // 장비 유무 확인
            if (selectItem == null)
            {
                return;
            }

            // Equip is checked before Upgrade because Upgrade is read through Equip. Both use
            // their Null flag rather than a null reference.
            if (selectItem.Base.Flyweight.Equip.Null)
            {
                return;
            }

            if (selectItem.Base.Flyweight.Equip.Upgrade.Null)
            {
                return;
            }

            // Index 11873 stops here with the EventRing_NotUpgrade notice, before the confirm
            // popup is changed.
            if (selectItem.Base.Flyweight.Index == 11873)
            {
                // 이벤트 반지는 강화불가 메세지 출력
                NFunction.NUI.SystemMessage.Notify("EventRing_NotUpgrade");
                return;
            }
            // 선택한 아이템으로 확인 팝업 설정
            NFunction.StepUpgrade.SetConfirmPopup(selectItem);
        }
    }
}
