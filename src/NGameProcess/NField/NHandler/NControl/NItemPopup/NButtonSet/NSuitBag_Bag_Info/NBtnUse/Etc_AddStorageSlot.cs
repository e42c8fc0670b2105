/*
 * Uses a storage-slot ticket. It does nothing if the storage popup is already open. If the storage
 * has not been read yet, it requests it. It then loads the storage popup marked as a ticket
 * expansion with the ticket's item number. The completion callback does the popup setup only when
 * storage data is present.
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
    public class Etc_AddStorageSlot : NBase.NObject.IHandler {
        public Etc_AddStorageSlot() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            var field = NGameObject.NObject.Static.Instance.Field;

            if (field.StoragePopup != null) {
                //< 창고 UI가 이미 오픈되어 있으면 넘어간다.
                return;
            }

            // The read request is sent before the popup load starts. The popup is loaded whether
            // or not the data has arrived yet.
            if (Logic.Static.Entity.User.Storage.Flyweight == null) {
                Logic.NPerform.NGame.NItem.QA_ReadStorage.Send();
            }

            field.StoragePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Load(LoadCompleteStorageExpandUI);
            // Marks the popup as a ticket expansion and stores the ticket's item number, converted
            // to long, for the setup code.
            field.StoragePopup.UseStorageExpandByTicket = true;
            field.StoragePopup.ticketItemIndex = (long)info.ItemFeature.Base.ItemNo;
        }

        public void LoadCompleteStorageExpandUI(NGameObject.NObject.NField.NControl.StoragePopup objectControl) {
            var field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.StoragePopup);
            // If storage data has not arrived by the time the popup finishes loading, the callback
            // returns without running the expansion setup.
            if (Logic.Static.Entity.User.Storage.Flyweight == null) {
                return;
            }

            NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.StorageExpandByTicketInfo.UseStorageExpandPopupSetting();
        }
    }
}
