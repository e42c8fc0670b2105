/*
 * Uses a jewel page expansion item. It refuses when the current page count plus the item's
 * expansion count would exceed the configured maximum. Otherwise it loads the page expand popup
 * and stores the item on it. When loading completes, the callback unloads the popup if the field
 * is gone. Otherwise it fills in the description and count, attaches the handlers, and enables the
 * popup.
 */
using Swift;
using UIBase;
using NGameObject.NControl.NItemPopup.NData;
using Logic.NConfig;
using Logic.NPerform.NGame.NItem;
using Logic.NFeature;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse {
    public class Etc_JewelPageExpansion : NBase.NObject.IHandler {
        public Etc_JewelPageExpansion() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            // Example: 3 pages plus an expansion of 2 gives 5. A maximum of 4 refuses, while a
            // maximum of 5 allows it, because equality passes.
            int expandedPageCount = Logic.Static.Entity.User.JewelDeck.TotalPage + info.ItemFlyweight.JewelPageExpansion.ExpansionCount;
            if (Logic.NConfig.Static.NLogic.Jewel.MaxPageCount < expandedPageCount) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Jewel_PageExpandMax");
                return;
            }

            var field = NGameObject.NObject.Static.Instance.Field;
            field.JewelPageExpand = NGameProcess.NField.NFunction.NResource.NUI.Loader<JewelPageExpand>.Load(LoadComplate);
            // The item is stored on the popup so the completion callback can read it back.
            field.JewelPageExpand.ExpandItem = info.ItemFeature;
        }

        private void LoadComplate(NGameObject.NObject.NField.NControl.JewelPageExpand objectControl) {
            var field = NGameObject.NObject.Static.Instance.Field;

            // Without a field, nothing can hold the popup, so it is unloaded straight away.
            if (field == null) {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<JewelPageExpand>.Unload(objectControl);
                return;
            }

            Swift.Infra.Trace.Assert(objectControl == field.JewelPageExpand);

            // Reads the item stored by OnUp instead of the Info. The callback has no access to the
            // Info.
            Logic.NFeature.Item expandItem = field.JewelPageExpand.ExpandItem;
            var itemFlyweight = field.JewelPageExpand.ExpandItem.Base.Flyweight;

            int jewelPageCount = Logic.Static.Entity.User.JewelDeck.TotalPage;
            int countpage = itemFlyweight.JewelPageExpansion.ExpansionCount;

            string buyPageDesc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("JewelPageExpand_Desc");
            // Continuing the example, the description is formatted with 3 and 5, the page counts
            // before and after expansion.
            var sendData = string.Format(buyPageDesc, jewelPageCount, jewelPageCount + countpage);
            field.JewelPageExpand.Control.PageDesc.text = sendData;
            field.JewelPageExpand.Control.Count.text = itemFlyweight.JewelPageExpansion.ExpansionCount.ToString();
            
            // Both the close and cancel buttons get a PageExpandCancle handler. Only confirm gets
            // PageExpand.
            field.JewelPageExpand.Control.Btn_Close.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetJewel.PageExpandCancle();
            field.JewelPageExpand.Control.Btn_Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetJewel.PageExpand();
            field.JewelPageExpand.Control.Btn_Cancel.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetJewel.PageExpandCancle();

            // Enabled last, after every text and handler is in place.
            field.JewelPageExpand.Control.Enable(true);
        }
    }
}
