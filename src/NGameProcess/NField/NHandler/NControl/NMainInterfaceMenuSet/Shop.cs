/*
 * On release and after a battler check, opens the store: the CristalShopTab read is sent with the
 * current tab container version, then the store open request with 1, 0, 0.
 */
using ClientLogic.Table.NFlyweight.NMessage;
using NBase.NObject;
using NGameProcess.NField.NFunction.NUI;
using Logic.NPerform.NGame.NOperate;
using Logic.NPerform.NGame.NStore;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class Shop : IHandler
    {
        public Shop()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            // 상태이상 체크
            if(!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }
            // The tab read always comes before the store open request; QuickShopPopup sends the
            // same pair with 2 as the first store argument.
            QA_ReadCristalShopTab.Send(Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.Version);
            QA_StoreOpen.Send(1, 0, 0);
        }
    }
}
