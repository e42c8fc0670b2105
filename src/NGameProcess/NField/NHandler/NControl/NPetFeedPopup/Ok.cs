/*
 * OK button of the pet feed popup. For the popup's deck slot, it requires a nonzero bag stack of
 * the pet's feed item and a pet level with a Next level. It then sends CQ_FeedFromPetDeck for one
 * item.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetFeedPopup
{
    /// <summary>

    /// 확인

    /// </summary>

    public class Ok : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NControl.PetFeedPopup control = NGameObject.NObject.Static.Instance.Field.PetFeedPopup.Control;



            // 해당 슬롯 찾기
            Logic.NFeature.NProperty.PetDeck.Slot slot;
            Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(control.SlotIndex, out slot);
            // A missing slot returns silently, with no message.
            if (slot == null)
            {
                return;
            }



            // 먹이 아이템이 인벤토리에 있는지 확인한다.
            int feedItemStackCount = 0;
            {
                Logic.NFeature.NProperty.Bag.Sort sort;
                Logic.Static.Entity.User.Bag.SortTree.TryGetValue(slot.item.Base.Flyweight.Pet.FeedItemCode, out sort);
                // A missing bag entry leaves the count at 0 and is treated like an empty stack.
                if(sort != null)
                {
                    feedItemStackCount = sort.StackCount;
                }
            }
            if (feedItemStackCount == 0)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_NotExistFeedItem");
                return;
            }



            // 펫이 최고 레벨이면 먹이를 줄 수 없다.
            if (slot.item.Pet.PetLevel.Next == null)
            {
                // A null Next marks the final level, which blocks feeding.
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_CanNotFeed");
                return;
            }



            // 서버패킷
            Logic.NPerform.NGame.NItem.CQ_FeedFromPetDeck.Send(control.SlotIndex
                , slot.item.Base.Flyweight.Pet.FeedItemCode.Index
                , 1);
        }

        #endregion

    }
}
