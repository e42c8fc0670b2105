/*
 * Uses a bag-slot ticket. If the current bag tier has a next tier and no bag expand popup is
 * already open, it loads the bag expand popup. It marks that popup as a ticket expansion carrying
 * the ticket's item number. When loading completes, the callback fills in the popup's slot counts,
 * description, icon and cost, and attaches the confirm and cancel handlers.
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
    public class Etc_AddBagSlot : NBase.NObject.IHandler {
        public Etc_AddBagSlot() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            var currentBag = Logic.Static.Entity.User.Bag.Flyweight;
            
            // A null Next means the bag is already at its last tier.
            if (currentBag.Next == null) {
                // 확장 한계
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Bag_ExpandLimit");
                return;
            }

            var field = NGameObject.NObject.Static.Instance.Field;

            if (field.BagExpandPopup != null) {
                //< 가방 확장 UI가 이미 오픈되어 있으면 넘어간다.
                return;
            }

            // Stores the popup on the field right away. The completion callback asserts it
            // receives this same object, and the open check above uses this field.
            field.BagExpandPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BagExpandPopup>.Load(LoadCompleteBagExpandUI);
            field.BagExpandPopup.UseExpandBagByTicket = true;
            // Records the ticket's item number on the popup, converted to long, next to the flag
            // marking this as a ticket expansion.
            field.BagExpandPopup.ticketItemIndex = (long)info.ItemFeature.Base.ItemNo;
        }

        /// <summary>
        /// Runs when the popup finishes loading. It reads the bag's next tier, which OnUp checked
        /// was present when the load began.
        /// </summary>
        public void LoadCompleteBagExpandUI(NGameObject.NObject.NField.NControl.BagExpandPopup objectControl) {
            var field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.BagExpandPopup);

            var popupControl = field.BagExpandPopup.Control;
            // Enables the popup before its handlers and texts are set.
            popupControl.Enable(true);

            popupControl.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NBagExpandPopup.Confirm();
            popupControl.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NBagExpandPopup.Cancel();

            // 가방 확장 가방의 전체 크기를 받아와
            int currentBagSize = Logic.Static.Entity.User.Bag.Size;
            int currentExpandedSlotCount = Logic.Static.Entity.User.Bag.Flyweight.ExpandedSlot.Value;
            // 기본 슬롯 넣어주지
            int defaultBagSlotContainerSize = currentBagSize - currentExpandedSlotCount;
            var maxSlotCountFlyweight = Logic.NTable.NFlyweight.NBag.Bag.Static.Instance.MaxFlyweight.ExpandedSlot.Value;
            var maxExpandedSlotCount = maxSlotCountFlyweight;
            // 기본슬롯 합침
            var totalMaxExpandSlot = defaultBagSlotContainerSize + maxExpandedSlotCount; 
            
            //< 최대 확장 슬롯수 맥스몰 스트링으로
            var languageFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("BagExpandPopup_MaxSlot");
            var maxSlotContent = string.Format(languageFlyweight.Msg.Value, totalMaxExpandSlot);
            popupControl.MaxSlotDescription.SetText(maxSlotContent, false);

            //< 기본 가방과 확장된 가방의 전체 수량을 넣어줌
            int nextExpandedSlotCount = Logic.Static.Entity.User.Bag.Flyweight.Next.ExpandedSlot.Value;
            // Continuing the example, a next tier of 30 expanded slots shows 60 before and 70
            // after.
            int nextBagSize = defaultBagSlotContainerSize + nextExpandedSlotCount;
            popupControl.PrevSlotCount.SetText(currentBagSize.ToString(), false);
            popupControl.NextSlotCount.SetText(nextBagSize.ToString(), false);
                              
            //< 가방 확장슬롯 티켓은 따로 글 출력
            var descMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("BagExpandPopup_Description_ByTicket");
            popupControl.Description.DefaultText = descMessage;
            popupControl.Icon.SetSprite("Icon_AddBagSlot_Coupon", false);
            //< 비용 대신 1을 넣어 짜투리 처리를 할 수 없어서 강제로 넣어줌
            popupControl.Cost.SetText("1", false);
        }
    }
}
