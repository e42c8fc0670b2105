/*
 * Drives the HP potion quick slot on the main interface. A release uses the item registered in
 * quick slot 0, and a long press opens the shortcut registration list. A release also opens that
 * list when slot 0 is empty or points at nothing in the bag. The list is built from bag entries
 * that restore health, with one slot per entry. Its Dictionary is filled right after Load returns,
 * and the load callbacks read its Count to create the visible rows.
 */
using System.Collections.Generic;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class HpPotion : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
            // A long press opens the list at once; OnUp then sees LongDown and does nothing.
            ShowShortcusRegistList();
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            UIBase.NComponent.CUIButton button = field.MainInterface.Control.ControlContainer.HPPotionSlot.ActiveButton;
            // Skipping here keeps the release that ends a long press from also using a potion.
            if (button.LongDown == true)
            {
                return;
            }

            // QuickSlot.ItemTree[0] holds the key into Bag.SortTree, so the key itself and its bag
            // entry are both checked before use.
            if (Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0) == false)
            {
                ShowShortcusRegistList();
                return;
            }

            if (Logic.Static.Entity.User.Bag.SortTree.ContainsKey(Logic.Static.Entity.User.QuickSlot.ItemTree[0]) == false)
            {
                ShowShortcusRegistList();
                return;
            }

            // Items under the key are tried in order; the first one the player's level allows is
            // used and the method returns.
            foreach (Logic.NFeature.Item item in Logic.Static.Entity.User.Bag.SortTree[Logic.Static.Entity.User.QuickSlot.ItemTree[0]])
            {
                Logic.NPerform.ICommand handler = null;

                // Potion is checked before Elixir, so an item that has both gets the elixir's
                // level and QA_UseElixir.
                int valueNum = 0;
                if (item.Base.Flyweight.Potion.Null == false)
                {
                    valueNum = item.Base.Flyweight.Potion.Level;
                    handler = new Logic.NPerform.NGame.NItem.CQ_UsePotion(item.Base.ItemNo);
                }
                
                if (item.Base.Flyweight.Elixir.Null == false)
                {
                    valueNum = item.Base.Flyweight.Elixir.Level;
                    handler = new Logic.NPerform.NGame.NItem.QA_UseElixir(item.Base.ItemNo);
                }

                // For example, at player level 5 with an item level of 10, the notice is formatted
                // with 10 and the loop moves to the next item; each item that fails posts its own
                // notice.
                if (Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value < valueNum)
                {
                    string messageCode = "UsePotion_NotEnoughLevel";
                    // The same message code looks up both the message type (system message table)
                    // and the text (language table), and valueNum fills the text's format
                    // argument.
                    ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(messageCode);
                    ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight typeFlyweight = systemMessageFlyweight.MessageType.Flyweight;

                    ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight messageBinaryFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(messageCode);
                    string message = string.Format(messageBinaryFlyweight.Msg.Value, valueNum);
                    NFunction.NUI.SystemMessage.Notify(message, typeFlyweight);
                }
                else
                {
                    // Execute runs only for an item that passes the level check, and the return
                    // stops the loop after one use.
                    handler.Execute();
                    return;
                }
            }
        }

        /// <summary>
        /// Does nothing while a registration popup is already stored on Field.
        /// </summary>
        private void ShowShortcusRegistList()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // 작업이 시작되었나?
            if (field.ShortcutsRegistPopup != null)
            {
                return;
            }

            /// 성공 핸들러
            field.ShortcutsRegistPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Load(LoadCompleteShortcutsRegistPopup);
            // DicSlot is read from the object that Load just returned, before the load callbacks
            // run; they then use its Count to create rows.
            System.Collections.Generic.Dictionary<int, NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot> dicSlotTemp
                = field.ShortcutsRegistPopup.DicSlot;

            dicSlotTemp.Clear();
            // A bag entry qualifies if it has a potion with Health above 0 or an elixir with
            // HealthPercent above 0, and either one is enough.
            foreach (var pairItemSort in Logic.Static.Entity.User.Bag.SortTree)
            {
                bool isPotion = false;
                if (pairItemSort.Key.Potion.Null == false && 0 < pairItemSort.Key.Potion.Health)
                {
                    isPotion = true;
                }

                if (pairItemSort.Key.Elixir.Null == false && 0 < pairItemSort.Key.Elixir.HealthPercent)
                {
                    isPotion = true;
                }

                if (isPotion == false)
                {
                    continue;
                }

                // The as cast yields null when the key's pair is not an Item BinaryFlyweight, and
                // that null is stored in the slot.
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = pairItemSort.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                // The break takes only the first item of each entry, and StackCount is the entry's
                // total rather than a count for that item.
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
                    
                    // Keys follow insertion order, 0, 1, 2 and so on; for example, two qualifying
                    // entries become keys 0 and 1.
                    dicSlotTemp.Add(dicSlotTemp.Count, slot);
                    break;
                }
            }

            // This assigns back the same Dictionary instance; SortOrder then reorders the list.
            field.ShortcutsRegistPopup.DicSlot = dicSlotTemp;
            NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SortOrder();
        }

        /// <summary>
        /// Typed-callback overload; it keeps the popup disabled and shows InitSlotButton with a
        /// TouchPotionItem(0) handler, which HpPotionEmpty hides.
        /// </summary>
        private static void LoadCompleteShortcutsRegistPopup(NGameObject.NObject.NField.NControl.ShortcutsRegistPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ShortcutsRegistPopup);
            field.ShortcutsRegistPopup.Control.Enable(false);

            field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(true);
            field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false);

            field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = new NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(0);
            field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NHandler.NControl.NShortcutRegistPopup.Close();

            // One row is created for each slot gathered in DicSlot, and every row uses a
            // TouchPotionItem(0) handler.
            NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(0));
            NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
        }

        /// <summary>
        /// Untyped-callback overload; it runs field.LoadCompleteUI before the same setup and
        /// applies fonts last.
        /// </summary>
        private static void LoadCompleteShortcutsRegistPopup(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            field.ShortcutsRegistPopup.Control.Enable(false);

            field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(true);
            field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false);

            field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = new NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(0);
            field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NHandler.NControl.NShortcutRegistPopup.Close();

            NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(0));
            NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
            NControl.Common.SetFont(field.ShortcutsRegistPopup.Control);
        }
    }
}
