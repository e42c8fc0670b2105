/*
 * Pet command bar "feed" action for the agent held in UIBase's Temp.Key. It stops if that agent's
 * dummy is not a pet, if its PetMaster slot index has no PetDeck slot, or if the bag holds zero of
 * the pet's feed item. Otherwise it resets the command bar timer and requests one feeding from
 * that deck slot.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetCommand
{

    /// <summary>

    /// 먹이주기

    /// </summary>

    class Feed : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            // The pet agent the command bar belongs to is taken from Temp.Key.
            NGameObject.NObject.NField.Agent agent = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NObject.NField.Agent;

            Logic.NFeature.IAgent logic_agent = agent.LogicAgent;

            // A dummy whose pet flyweight is Null is not a pet, so none of the steps below apply.
            if (logic_agent.Property.Dummy.Flyweight.Pet.Null)
            {
                return;
            }



            // The pet in the world is tied to its deck entry through PetMaster.SlotIndex.
            byte petSlotIndex = logic_agent.Property.PetMaster.SlotIndex;


            Logic.NFeature.NProperty.PetDeck.Slot slot = null;
            // TryGetValue leaves slot null when the index is missing, which the check below
            // handles.
            Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(petSlotIndex, out slot);
            if (slot == null)
            {
                return;
            }


            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight feedItem = slot.item.Base.Flyweight.Pet.FeedItemCode;
            int feedItemStackCount = 0;
            {
                Logic.NFeature.NProperty.Bag.Sort sort = null;
                // The bag's SortTree is keyed by the item flyweight. A missing entry leaves the
                // count at 0, the same as an empty stack.
                Logic.Static.Entity.User.Bag.SortTree.TryGetValue(feedItem, out sort);

                if(sort != null)
                {
                    feedItemStackCount = sort.StackCount;
                }
                
            }
            


            if (feedItemStackCount == 0)
            {
                return;
            }



            // The timer is reset only after every check has passed, just before the request is
            // sent.
            agent.Pet.CommandBar.ResetTime();


            // The arguments are the deck slot, the feed item's Index and a quantity of 1.
            Logic.NPerform.NGame.NItem.CQ_FeedFromPetDeck.Send(petSlotIndex, feedItem.Index, 1);
        }

        #endregion

    }
}
