/*
 * Sends a request to move the popup's item from the suit to the bag and closes the popup at once,
 * without waiting for a reply. Nothing happens if the popup has no item. A vehicle item (one whose
 * Vehicle flyweight is not Null) is left alone while the user's battler is not enabled.
 */
using Swift;
using UIBase;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NBag;
using Logic.NFeature;
using NGameObject.NObject;
using UnityEngine;
using NGameProcess.NField.NFunction.NItemPopup;
using Logic.NPerform.NGame.NItem;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info {
    public class BtnUnEquip_Equip : NBase.NObject.IHandler {
        NGameObject.NControl.NItemPopup.NData.Info info;

        public BtnUnEquip_Equip(NGameObject.NControl.NItemPopup.NData.Info info) {
            this.info = info;
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var targetItem = this.info.ItemFeature;
            if (targetItem == null) {
                return;
            }

            // Both conditions must hold to block. Non-vehicle items pass whatever the battler
            // state is.
            if ((false == this.info.ItemFlyweight.Vehicle.Null) &&
                (false == Logic.Static.Entity.User.Property.Battler.IsEnable)) {
                return;
            }

            var itemNo = targetItem.Base.ItemNo;

            CQ_MoveFromSuitToBag.Send(itemNo);
            ItemPopup.Close();
        }
    }
}
