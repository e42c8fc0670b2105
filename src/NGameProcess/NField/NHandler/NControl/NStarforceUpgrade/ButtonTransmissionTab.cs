/*
 * Switches the star force upgrade menu to the Transmission tab on release, but only when the
 * selected item is sealed.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    public class ButtonTransmissionTab : NBase.NObject.IHandler
    {
        public ButtonTransmissionTab()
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

            // 봉인 상태가 아님
            if (!item.Equip.IsSealed)
            {
                // This is the reverse of the upgrade and toad hammer tabs: an unsealed item is
                // refused with Transmission_Can_Not_Open and the tab stays as it was.
                NFunction.NUI.SystemMessage.Notify("Transmission_Can_Not_Open");
                return;
            }

            // 전송 탭 선택
            NFunction.StarforceUpgrade.SelectMenuTab(NGameObject.NControl.StarforceUpgrade.ETab.Transmission);
        }

        #endregion
    }
}
