/*
 * On release, sends the CristalShopTab read with the current tab container version, then the store
 * open request with 2, 0, 0. Unlike Shop, it skips the battler check.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class QuickShopPopup : IHandler
    {
        public QuickShopPopup()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            Logic.NPerform.NGame.NOperate.QA_ReadCristalShopTab.Send(Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.Version);
            Logic.NPerform.NGame.NStore.QA_StoreOpen.Send(2, 0, 0);
        }
    }
}
