/*
 * Opens the upgrade inner popup for the item shown, after two checks. A message key left in the
 * shared UI Temp.Key slot blocks the action and is shown as a system message. The user's battler
 * must also be enabled.
 */
using Swift;
using UIBase;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NBag;
using Logic.NFeature;
using NGameObject.NObject;
using UnityEngine;
using NGameProcess.NField.NFunction.NItemPopup;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info {
    public class BtnUpgrade : NBase.NObject.IHandler {
        NGameObject.NControl.NItemPopup.NData.Info info;
        public BtnUpgrade(NGameObject.NControl.NItemPopup.NData.Info info) {
            this.info = info;
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            // Temp.Key is read as a string here. A non-empty value is treated as a message key
            // that blocks the upgrade.
            var key = (string)UIBase.NComponent.Static.Instance.Temp.Key;
            if (false == string.IsNullOrEmpty(key)) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(key);
                return;
            }

            // Checked after the Temp.Key message, so a pending key message takes precedence over
            // this one.
            if (false == Logic.Static.Entity.User.Property.Battler.IsEnable) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_CannotUseAutoMove");
                return;
            }

            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupUpgradePopup, this.info);
        }
    }
}
