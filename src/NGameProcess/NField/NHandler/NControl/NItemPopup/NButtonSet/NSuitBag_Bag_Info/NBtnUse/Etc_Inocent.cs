/*
 * Passes the popup's item, read from Temp.Key, to the screen opened by NInocentItem.Common.Open.
 * There is no check on the client.
 */
using Swift;
using UIBase;
using NGameObject.NControl.NItemPopup.NData;
using NGameProcess.NField.NFunction.NInocentItem;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse {
    public class Etc_Inocent : NBase.NObject.IHandler {
        public Etc_Inocent() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            NGameProcess.NField.NFunction.NInocentItem.Common.Open(info.ItemFeature);
        }
    }
}
