/*
 * Handles the HP potion slot while nothing usable is registered. Both a release and a long press
 * open the shortcut registration list, and a release that ends a long press is ignored. The list
 * shows bag entries with a nonzero health value, one slot per entry, keyed 0, 1, 2 in insertion
 * order. On load, the init-slot button is hidden and its disabled marker is shown, so no reset
 * action is offered from this state.
 */
using System;
using System.Collections.Generic;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class HpPotionEmpty : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
            ShowShortcusRegistList();
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            UIBase.NComponent.CUIButton button = field.MainInterface.Control.ControlContainer.HPPotionSlot.InActiveButton;
            // Skipping here keeps the list from being requested again after OnLongDown has already
            // opened it.
            if (button.LongDown == true)
            {
                return;
            }

            ShowShortcusRegistList();
        }

        private void ShowShortcusRegistList()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // 작업이 시작되었나?
            if (field.ShortcutsRegistPopup != null)
            {
                // An existing popup reference means a load is pending or the list is open.
                return;
            }

            /// 성공 핸들러
            field.ShortcutsRegistPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Load(LoadCompleteShortcutsRegistPopup);
            // Filled right after Load returns; the load callbacks use DicSlot.Count to create
            // rows.
            System.Collections.Generic.Dictionary<int, NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot> dicSlotTemp
                = field.ShortcutsRegistPopup.DicSlot;

            dicSlotTemp.Clear();
            foreach (var pairItemSort in Logic.Static.Entity.User.Bag.SortTree)
            {
                bool isPotion = false;
                int value = 0;
                // An elixir's HealthPercent overrides a potion's Health when an entry has both.
                if (pairItemSort.Key.Potion.Null == false)
                {
                    value = pairItemSort.Key.Potion.Health;
                    isPotion = true;
                }

                if (pairItemSort.Key.Elixir.Null == false)
                {
                    value = pairItemSort.Key.Elixir.HealthPercent;
                    isPotion = true;
                }

                if (isPotion == false)
                {
                    continue;
                }

                // For example, an entry with potion Health 50 and elixir HealthPercent 0 ends with
                // value 0 and is skipped, while HpPotion would list it.
                if (value == 0)
                {
                    continue;
                }

                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = pairItemSort.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                // Only the first item of each entry becomes a slot, and StackCount is the entry's
                // total.
                foreach (Logic.NFeature.Item item in pairItemSort.Value)
                {
                    NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot slot = new NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot();
                    slot.ItemNo = item.Base.ItemNo;
                    slot.Flyweight = flyweight;
                    slot.StackCount = pairItemSort.Value.StackCount;
                    if (item.Period != null)
                    {
                        slot.IsExpired = item.Period.IsExpire;
                    }
                    else
                    {
                        slot.IsExpired = false;
                    }

                    dicSlotTemp.Add(dicSlotTemp.Count, slot);
                    break;
                }
            }

            // This assigns back the same Dictionary instance before SortOrder reorders the list.
            field.ShortcutsRegistPopup.DicSlot = dicSlotTemp;
            NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SortOrder();
        }

        /// <summary>
        /// Typed-callback overload; it asserts that the loaded object matches Field, keeps the
        /// popup disabled, hides InitSlotButton and shows InitSlotDisable instead.
        /// </summary>
        private static void LoadCompleteShortcutsRegistPopup(NGameObject.NObject.NField.NControl.ShortcutsRegistPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ShortcutsRegistPopup);
            field.ShortcutsRegistPopup.Control.Enable(false);

            field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(false);
            field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(true);

            field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NHandler.NControl.NShortcutRegistPopup.Close();

            // One TouchPotionItem(0) row is created for each gathered slot.
            NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(0));
            NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
        }

        /// <summary>
        /// Untyped-callback overload; it runs field.LoadCompleteUI first, repeats the setup and
        /// applies fonts last.
        /// </summary>
        private static void LoadCompleteShortcutsRegistPopup(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            field.ShortcutsRegistPopup.Control.Enable(false);

            field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(false);
            field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(true);

            field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NHandler.NControl.NShortcutRegistPopup.Close();

            NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(0));
            NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
            NControl.Common.SetFont(field.ShortcutsRegistPopup.Control);
        }
    }
}
