/*
 * OK button of the pet period extension popup. It checks several conditions in order: a period is
 * selected, the deck slot exists, the pet's period is not infinite, and the bag's Money covers the
 * chosen option's cost. The first failure shows its system message, except a missing slot, and
 * keeps the popup open. When all checks pass, it sends CQ_ExtendPeriodFromPetDeck and unloads the
 * popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetExtendPeriodPopup
{
    public class Ok : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NControl.PetExtendPeriodPopup control = NGameObject.NObject.Static.Instance.Field.PetExtendPeriodPopup.Control;



            // SelectPeriod is set by the SelectPeriod handler when a list entry is tapped.
            if (control.SelectPeriod == null)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_SelectPeriod");
                return;
            }



            Logic.NFeature.NProperty.PetDeck.Slot slot;
            Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(control.SlotIndex, out slot);
            // A missing slot returns silently, with no message.
            if (slot == null)
            {
                return;
            }



            // An infinite-period item cannot be extended, so the request is never sent.
            if (slot.item.Period.IsInfinite == true)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_CantExtendInfinityItem");
                return;
            }



            // The comparison is strict, so equal money passes; for example, 500 in the bag against
            // a cost of 500 proceeds.
            if (Logic.Static.Entity.User.Bag.Money < control.SelectPeriod.ExtendCost.Money.Value)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_ExtendPeriodLackMoney");
                return;
            }



            // The request carries the deck slot and the chosen period entry's index value.
            Logic.NPerform.NGame.NItem.CQ_ExtendPeriodFromPetDeck.Send(control.SlotIndex
                , control.SelectPeriod.Index.Value);



            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // The popup is closed only on this success path; each rejection above leaves it open.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetExtendPeriodPopup>.Unload(field.PetExtendPeriodPopup);
            field.PetExtendPeriodPopup = null;
        }

        #endregion

    }

}
