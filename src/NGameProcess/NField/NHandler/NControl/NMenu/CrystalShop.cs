/*
 * A menu button handler for the crystal shop. On release, if the player's battler IsEnable is
 * false, it disables the menu and shows the "CannotUseAutoMove" system message. Otherwise it sends
 * a tab read request with the cached tab container's Version, followed by a store-open request
 * with the arguments 1, 0, 0.
 */
using Swift.Infra;
using Logic.NTable.NDynamic;
using Logic.NTable.NFlyweight;

using Logic.NPerform.NGame.NStore;
using Logic.NPerform.NGame.NOperate;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
    public class CrystalShop : NBase.NObject.IHandler
    {
        public CrystalShop()
        {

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
            if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                NGameProcess.NField.NFunction.NUI.Menu.Disable(true);
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
            }
            else
            {
                Logic.NPerform.NGame.NOperate.QA_ReadCristalShopTab.Send(Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.Version);
                Logic.NPerform.NGame.NStore.QA_StoreOpen.Send(1, 0, 0);
            }
        }


    }
}
