/*
 * Switches the star force upgrade menu to the ToadHammer tab for the selected item. Two checks can
 * stop it first, each showing a system message.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    public class ButtonToadHammerTab : NBase.NObject.IHandler
    {
        public ButtonToadHammerTab()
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

            // 처리 불가
            if (item.Equip.IsSealed)
            {
                // A sealed item is refused here, with the same message code the upgrade tab uses.
                NFunction.NUI.SystemMessage.Notify("StarforceUpgrade_Can_Not_Open");
                return;
            }

            // 개조 불가
            if (item.Equip.Count < 1 || !item.Equip.GetValued())
            {
                // The item also needs an Equip.Count of at least 1 and GetValued() true; failing
                // either shows ToadHammer_Can_Not_Open.
                NFunction.NUI.SystemMessage.Notify("ToadHammer_Can_Not_Open");
                return;
            }

            // 두꺼비망치 탭 선택
            NFunction.StarforceUpgrade.SelectMenuTab(NGameObject.NControl.StarforceUpgrade.ETab.ToadHammer);
        }

        #endregion
    }
}
