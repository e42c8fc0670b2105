/*
 * On button release, sends a crystal shop tab read carrying the table's current version, then a
 * store-open request with arguments 2, 0, 0.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
    public class QuickShop : IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp()
        {
            Logic.NPerform.NGame.NOperate.QA_ReadCristalShopTab.Send(Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.Version);
            Logic.NPerform.NGame.NStore.QA_StoreOpen.Send(2, 0, 0);
        }
    }
}
