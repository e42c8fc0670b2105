/*
 * Opens the beauty coupon screen with the coupon flyweight of the popup's item and that item's
 * number. There is no check on the client first.
 */
using Swift;
using UIBase;
using NGameObject.NControl.NItemPopup.NData;

using ClientLogic.Table.NFlyweight.NMessage;


using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NTable.NFlyweight.NBag;
using ClientLogic.Table.NFlyweight.NLanguage;
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NItemPopup;
using Logic.NPerform.NGame.NItem;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse {
    public class Etc_BeautyCoupon : NBase.NObject.IHandler {
        public Etc_BeautyCoupon() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            NGameProcess.NField.NFunction.BeautyCoupon.Open(info.ItemFlyweight.BeautyCoupon.Flyweight, info.ItemFeature.Base.ItemNo);
        }
    }
}
