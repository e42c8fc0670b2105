/*
 * Opens the direct upgrade screen with the popup Info taken from Temp.Key, then closes the item
 * popup. The order matters: the Info is handed over before the popup closes.
 */
using Swift;
using UIBase;
using NGameObject.NControl.NItemPopup.NData;
using NGameProcess.NField.NFunction.NItemPopup;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse {
    public class Etc_DirectUpgrade : NBase.NObject.IHandler {
        public Etc_DirectUpgrade() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            NGameProcess.NField.NFunction.NDirectUpgrade.Common.Open(info);
            NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Close();
        }
    }
}
