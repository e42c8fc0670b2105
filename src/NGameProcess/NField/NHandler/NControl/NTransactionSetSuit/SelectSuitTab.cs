/*
 * Handles release on a suit tab. It reads the chosen tab from the shared UIBase temp key and
 * records it. It switches the tab control, hides every suit content group and disables the swap
 * button. It then turns back on only what the chosen tab needs and resets that tab's pet or jewel
 * focus. OnUp is the only callback that does any work.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetSuit
{
    public class SelectSuitTab : NBase.NObject.IHandler
    {
        public void OnDown() {}

        public void OnLongDown() {}

        public void OnHover() {}

        public void OnUp()
        {
            // The tab comes from UIBase.NComponent.Static.Instance.Temp.Key, cast to int and then
            // to ETab. It is only as correct as whatever set that key before this release: a key
            // equal to (int)ETab.Jewel selects the Jewel case.
            NGameObject.NControl.NTransactionSet.Suit.ETab tab =
                (NGameObject.NControl.NTransactionSet.Suit.ETab)((int)
                    (UIBase.NComponent.Static.Instance.Temp.Key));

            // The bag list is refreshed only when the bag shows the Etc tab (the jewels) and the suit tab
            // is moving to or from Jewel.
            bool changeBag = false;
            // changeBag must be decided here, before Tab.Change below. At this point SelectIndex
            // still holds the previous suit tab. After the change, the "moving away from Jewel"
            // half of the test would compare against the new tab instead.
            if ((NGameObject.NObject.Static.Instance.Field.
                Bag.Control.bag.Tab.SelectIndex == (int)NGameObject.NControl.NTransactionSet.Bag.ETab.Etc))
            {
                if (((NGameObject.NObject.Static.Instance.Field.
                    Suit.Control.suit.Tab.SelectIndex == (int)NGameObject.NControl.NTransactionSet.Suit.ETab.Jewel) ||
                    (tab == NGameObject.NControl.NTransactionSet.Suit.ETab.Jewel)))
                {
                    changeBag = true;
                }
            }

            // Stores the enum name as text, for example "Jewel" or "Pet", rather than its number.
            NGameObject.NObject.Static.Instance.Field.Suit.SelectedSuitTabCode = tab.ToString();

            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.Tab.Change((int)tab);

            // All five groups are hidden and the swap button is disabled first. The switch then
            // only has to enable what the new tab shows, and a tab value with no case leaves
            // everything hidden.
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit. EquipGroup.SetActive(false);
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit. CashEquipGroup.SetActive(false);
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit. PetGroup.gameObject.SetActive(false);
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.InfoObject.SetActive(false);
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);

            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.SwapButton.Disable();

            if (changeBag)
            {
                // The bag refresh runs after the old groups are hidden but before the new tab's
                // group is shown.
                NGameProcess.NField.NFunction.NTransactionSet.Bag.RefreshShownList();
            }

            switch (tab)
            {
                case NGameObject.NControl.NTransactionSet.Suit.ETab.Equip:
                    {
                        NGameObject.NObject.Static.Instance.Field.Suit.Control.suit. EquipGroup.SetActive(true);
                        NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.InfoObject.SetActive(true);
                        NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.SwapButton.Enable();
                    }
                    break;
                case NGameObject.NControl.NTransactionSet.Suit.ETab.Pet:
                    {
                        NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup.gameObject.SetActive(true);

                        NGameObject.NControl.NTransactionSet.Pet petTab = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;
                        // A pet slot selection at Slot4 or beyond is moved back to Slot1, and the
                        // slot tab control is set to index 0. ResetPetDeckSlot below then receives
                        // Slot1 rather than the old slot.
                        if (petTab.SelectedTab >= NGameObject.NControl.NTransactionSet.Pet.ETab.Slot4)
                        {
                            petTab.SelectedTab = NGameObject.NControl.NTransactionSet.Pet.ETab.Slot1;
                            petTab.SlotTab.Change(0);
                        }

                        NGameProcess.NField.NFunction.Pet.ResetPetDeckSlot((byte)petTab.SelectedTab);
                    }
                    break;
                case NGameObject.NControl.NTransactionSet.Suit.ETab.Cash:
                    {
                        NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.CashEquipGroup.SetActive(true);
                        NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.InfoObject.SetActive(true);
                        NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.SwapButton.Enable();
                    }
                    break;
                case NGameObject.NControl.NTransactionSet.Suit.ETab.Jewel:
                    {
                        NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.gameObject.SetActive(true);

                        NGameObject.NControl.NTransactionSet.Jewel JewelTab = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup;
                        // The jewel view always reopens on page 0 with FocusSlot set to -1 before
                        // ResetJewelDeckPage rebuilds the page.
                        JewelTab.FocusPage = 0;
                        JewelTab.FocusSlot = -1;

                        NGameProcess.NField.NFunction.Jewel.ResetJewelDeckPage();
                    }
                    break;
            }
        }
    }
}
