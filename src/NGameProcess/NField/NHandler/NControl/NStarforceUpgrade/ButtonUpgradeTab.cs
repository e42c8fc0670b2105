/*
 * Switches the star force upgrade menu to the Upgrade tab on release, unless the selected item is
 * sealed.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    public class ButtonUpgradeTab : NBase.NObject.IHandler
    {
        public ButtonUpgradeTab()
        {
        }

        #region IHandler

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
            // 강화할 아이템
            Logic.NFeature.Item item = NFunction.StarforceUpgrade.SelectedItem;

            // 봉인 상태 체크
            if (item.Equip.IsSealed)
            {
                // A sealed item shows StarforceUpgrade_Can_Not_Open and the tab does not change.
                // Sealed items are the only ones the Transmission tab button accepts.
                NFunction.NUI.SystemMessage.Notify("StarforceUpgrade_Can_Not_Open");
                return;
            }

            // 강화 탭 선택
            NFunction.StarforceUpgrade.SelectMenuTab(NGameObject.NControl.StarforceUpgrade.ETab.Upgrade);
        }

        #endregion
    }
}
