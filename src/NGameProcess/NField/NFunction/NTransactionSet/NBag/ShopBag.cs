/*
 * Drives the item bag while it is shown beside a shop. It fills bag slots with icon, stack count,
 * grade, sell-restriction, selection and new markers, and routes a tapped slot either into the
 * sell page's selection or into an item info view. Every method reads and writes the shared Field
 * reached through NGameObject.NObject.Static.Instance, so Field.Shop and its ItemShop.PageSell
 * must be loaded before slots are filled or tapped. Selecting a stacked item on the sell page
 * loads a quantity calculator, and its completion callback wires the calculator buttons and opens
 * it for that item. The legacy item info popup uses the same load-then-callback pattern, and Close
 * tears down the shop and bag in a fixed order.
 */
using System;
using Logic.NFeature;
using NGameObject;
using NGameObject.NControl;
using NGameObject.NControl.NTransactionSet;
using NGameObject.NControl.NTransactionSet.NItemShop;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NStatic.NBag;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl;
using NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop;
using NGameProcess.NField.NFunction.NUI;
using Logic.NTable.NFlyweight;
using NGameProcess.NField.NFunction.NItemPopup;
using UnityEngine;
using static NGameObject.NControl.NItemPopup.Types;
using Flyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using Shop = NGameObject.NObject.NField.NControl.Shop;
using ItemShopCalc = NGameObject.NObject.NField.NControl.ItemShopCalc;
using SelectList = NGameObject.NControl.NTransactionSet.NItemShop.SelectList;

namespace NGameProcess.NField.NFunction.NTransactionSet.NBag
{
    /// <summary>
    /// Shop variant of IBag. It keeps no fields of its own and reaches all state through Field, so
    /// any number of instances behave the same.
    /// </summary>
    public class ShopBag : IBag
    {
        /// <summary>
        /// Returns the shared default bag position, the same value the storage variant returns.
        /// </summary>
        public Vector2 Position { get { return NGameObject.NControl.NTransactionSet.Bag.DEFAULT_POSITION; } }

		#region IBag

        /// <summary>
        /// Clears the sell page selection and the shop selection before disabling the shop control,
        /// so no selected item carries into the next shop session. It then unparents the bag
        /// transform and unloads the shop before the bag.
        /// </summary>
        public void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            field.Shop.ItemShop.PageSell.SelectList.Clear();
            field.Shop.SelectList.Clear();
            field.Shop.GetControl().Disable();
            field.Bag.Control.transform.parent = null;
            // Each Field reference is set to null right after its unload. Later null checks on
            // Field.Shop, such as the one in LoadComplete_ItemInfoPopup, then see the shop as
            // closed.
            Loader<Shop>.Unload(field.Shop);
            field.Shop = null;
            Loader<NGameObject.NObject.NField.NControl.Bag>.Unload(field.Bag);
            field.Bag = null;
        }

        /// <summary>
        /// Renders one real bag item. Grade appears only for equipment that has a grade, and the
        /// black mark covers items whose flyweight forbids shop selling. The select mark mirrors
        /// membership in the sell page select list, and the new flag comes from the global bag. The
        /// red mark is always cleared here; in this class only SetVirtualSlot turns it on.
        /// </summary>
        public void SetSlot(BagSlot slot, Logic.NFeature.Item item)
        {
            // The item's paired flyweight is cast to the binary item flyweight; the icon,
            // equipment and grade reads below all go through it.
            Flyweight flyweight = item.Base.Flyweight.pair as Flyweight;

            int count = Logic.NFeature.Item.GetStackCount(item);
            // A single item shows no number: a count of 1 gives an empty label, while a count of 5
            // gives "5".
            string ItemCount = (count == 1) ? string.Empty : count.ToString();
            slot.ItemCount.SetText(ItemCount);

            slot.ItemIcon.SetSpriteCustomSize(flyweight.IconName);

            // Non-equipment items and ungraded equipment both hide the grade badge, so a slot
            // reused for a different item never keeps an old grade sprite.
            if (flyweight.Equip.Null || flyweight.Equip.Grade == null)
            {
                slot.Grade.Disable();
            }
            else
            {
                slot.Grade.Enable();
                ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight grade = flyweight.Equip.Grade;
                slot.Grade.SetSprite(grade.IconName.Value);
            }

            // Unsellable items stay visible in the bag but are covered by the black mark;
            // SelectSlot also refuses them, without a message.
            if (false == item.Base.Flyweight.ShopSell)
            {
                slot.ImpossibleMarkBlack.SetActive(true);
            }
            else
            {
                slot.ImpossibleMarkBlack.SetActive(false);
            }

            SelectList selectList = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop.PageSell.SelectList;
            bool isSelected = selectList.IsContains(item);
            slot.SelectMark.SetActive(isSelected);

            // Finds the item's place in the global bag. The new flag is then read from that
            // place's total package, keyed by the slot's item index cast to uint.
            Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(item.Base.Flyweight.Package.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package package = place.Search(item.Base.Flyweight.Package.Code.Value);
            NGameObject.NObject.NStatic.NBag.Package.Item packageItem = place.TotalPackage.DicItem[(uint)slot.Item.Index];

            slot.NewFlag.SetActive(packageItem.IsNew);
            slot.ImpossibleMarkRed.SetActive(false);

            // Upgrade, ability comparison and expiry overlays are delegated to Common after the
            // base fields are set.
            Common.SetUpgradeInfo(slot, item);
            Common.SetAbilityCompareInfo(slot, item);
            Common.SetExpiredInfo(slot, item);
        }

        /// <summary>
        /// Renders a placeholder slot. The slot is cleared first, then only the count, icon and
        /// select mark are set, and the red impossible mark is always turned on. Grade, new flag
        /// and the Common overlays are left as Clear leaves them.
        /// </summary>
        public void SetVirtualSlot(BagSlot slot, Logic.NFeature.Item item)
        {
            slot.Clear();
            Flyweight flyweight = item.Base.Flyweight.pair as Flyweight;

            int count = Logic.NFeature.Item.GetStackCount(item);
            string ItemCount = (count == 1) ? string.Empty : count.ToString();
            slot.ItemCount.SetText(ItemCount);
            
            slot.ItemIcon.SetSpriteCustomSize(flyweight.IconName);

            SelectList selectList = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop.PageSell.SelectList;
            bool isSelected = selectList.IsContains(item);
            slot.SelectMark.SetActive(isSelected);
            slot.ImpossibleMarkRed.SetActive(true);
        }

        /// <summary>
        /// Handles a tapped slot. A null item and an item whose flyweight forbids shop selling are
        /// ignored with no message. Otherwise the shop's current tab picks the route: on the Sell
        /// tab the item goes to the sell selection, and on any other tab its details are shown.
        /// </summary>
        public void SelectSlot(BagSlot BagSlot, Logic.NFeature.Item item)
        {
            if (null == item)
            {
                return;
            }
            if (false == item.Base.Flyweight.ShopSell)
            {
                return;
            }

            ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
            if (ItemShop.ETab.Sell == itemShop.eTab)
            {
                ShopSellPageSelectSlot(item);
            }
            else
            {
                ShopBuyPageSelectSlot(item);
            }
        }

        /// <summary>
        /// Shows item details while the shop is on any tab other than Sell. With the branch define
        /// flag on, the shared item popup opens. Its base view is the bag content with a button
        /// that moves to the sell page, and its compare view has no content.
        /// </summary>
        private static void ShopBuyPageSelectSlot(Logic.NFeature.Item item)
        {
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08] == true)
            {
                //팝업 오픈
                OpenPopupData openData = new OpenPopupData();
                openData.BaseOpenType = new OpenPopupData.OpenType(ContentsType.SuitBag_Bag, ButtonType.Shop_Metho_Sell_PageMove);
                openData.CompareOpenType = new OpenPopupData.OpenType(ContentsType.None, ButtonType.Compare);
                openData.ItemFeature = item;
                openData.ItemFlyweight = item.Base.Flyweight;
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openData);
            }
            else
            {
                // Legacy path. Box items get a dummy sell info popup priced at sell price times
                // stack count; for example, a price of 30 with a stack of 4 shows 120. Other items
                // load ItemInfoPopup.
                Field field = NGameObject.NObject.Static.Instance.Field;

                if (false == item.Base.Flyweight.Box.Null)
                {
                    NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowDummyItemShopSellItemInfo(item.Base.Flyweight, item.Base.Flyweight.SellPrice * Logic.NFeature.Item.GetStackCount(item));
                }
                else
                {
                    // Only one legacy popup load runs at a time. A tap while Field.ItemInfoPopup
                    // is set does nothing.
                    if (null != field.ItemInfoPopup)
                    {
                        return;
                    }
                    // FocusItem is set after Load returns. LoadComplete_ItemInfoPopup reads
                    // FocusItem to price and wire the popup, so the callback depends on this
                    // assignment having happened first.
                    field.ItemInfoPopup = Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete_ItemInfoPopup);
                    field.ItemInfoPopup.FocusItem = item;
                }
            }
        }

        /// <summary>
        /// Adds an item to the sell page selection. The checks apply only to items not yet
        /// selected. If the selection already holds SelectListCount entries, a notice is shown and
        /// nothing changes, and a stack larger than 1 opens the quantity calculator instead. An
        /// already selected item, or an unselected single item, goes straight to SelectSellItem
        /// with a quantity of 1.
        /// </summary>
        public static void ShopSellPageSelectSlot(Logic.NFeature.Item item)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (false == field.Shop.ItemShop.PageSell.SelectList.IsContains(item))
            {
                ItemShop itemShop = field.Shop.ItemShop;
                // With a cap of 10 and 10 selected, an eleventh unselected item is refused here.
                // An item already in the list skips this block and still reaches SelectSellItem.
                if (itemShop.PageSell.SelectListCount <= itemShop.PageSell.SelectList.Count)
                {
                    SystemMessage.Notify("Shop_ExcessSellCount");
                    return;
                }

                // Items whose Normal is null, or whose stack is exactly 1, skip the calculator and
                // are added with quantity 1.
                if (null != item.Normal && 1 < item.Normal.StackCount)
                {
                    LoadItemShopCalc(item);
                    return;
                }
            }

            field.Shop.ItemShop.PageSell.SelectSellItem(item, 1);
        }

        /// <summary>
        /// Tab changes need no handling in shop mode.
        /// </summary>
        public void SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab tab)
        {
        }

        /// <summary>
        /// Loads the quantity calculator unless one is already on Field; the early return stops a
        /// second tap from starting another load. The item is stored on the loaded object so that
        /// the completion callback can open the calculator for it.
        /// </summary>
        static void LoadItemShopCalc(Logic.NFeature.Item item)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.ItemShopCalc)
            {
                return;
            }
            field.ItemShopCalc = Loader<ItemShopCalc>.Load(LoadCompleteShopCalc);
            field.ItemShopCalc.logicItem = item;
        }
        /// <summary>
        /// Typed completion for the calculator. It asserts that the loaded object is the one on
        /// Field, then attaches the cancel, confirm, delete and max handlers and enables the
        /// control. Finally it opens the calculator with the stored item and its full stack count.
        /// Normal is non-null here, because LoadItemShopCalc is reached only for stacks above 1.
        /// </summary>
        static void LoadCompleteShopCalc(ItemShopCalc objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            Swift.Infra.Trace.Assert(objectControl == field.ItemShopCalc);

            field.ItemShopCalc.Control.Btn_Cancel.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NCalculator.Cancel();
            field.ItemShopCalc.Control.Btn_Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NCalculator.Confirm();
            field.ItemShopCalc.Control.Btn_Del.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NCalculator.Delete();
            field.ItemShopCalc.Control.Btn_Max.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NCalculator.Max();
            field.ItemShopCalc.Control.Enable(true);

            int count = 0;
            // Each number button gets a Number handler built from its position in NumberList.
            foreach (UIBase.NComponent.CUIButton button in field.ItemShopCalc.Control.NumberList)
            {
                // Because count++ is a post-increment, the first button receives 0, the second 1,
                // and so on.
                button.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NCalculator.Number(count++);
            }

            field.ItemShopCalc.Control.Open(field.ItemShopCalc.logicItem, field.ItemShopCalc.logicItem.Normal.StackCount);
        }
        /// <summary>
        /// Overload that takes the raw Unity object and load context. Field finishes the UI load
        /// first, then the typed completion runs, and fonts are applied to the calculator control
        /// last.
        /// </summary>
        static void LoadCompleteShopCalc(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadCompleteShopCalc(field.ItemShopCalc);

            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.ItemShopCalc.Control);
        }

        /// <summary>
        /// Typed completion for the legacy info popup. If Field.Shop or its Control is null by now,
        /// it closes all item popups, unloads this popup and clears Field.ItemInfoPopup, so a later
        /// tap can load one again. Otherwise it enables the control without the screen input block
        /// and attaches close handlers to every popup type.
        /// </summary>
        static void LoadComplete_ItemInfoPopup(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            Swift.Infra.Trace.Assert(objectControl == field.ItemInfoPopup);

            if (null == field.Shop || null == field.Shop.Control)
            {
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                field.ItemInfoPopup = null;
                return;
            }

            field.ItemInfoPopup.Control.Enable(true);
            field.ItemInfoPopup.Control.ScreenInputBlock.SetActive(false);
            field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Close();
            field.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Close();
            field.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Close();
            field.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Close();

            // Only the consumable, equipment and etc. views get shop buttons: cancel, plus a move
            // handler bound to the focused item.
            field.ItemInfoPopup.Control.ConsumableInfoPopup.ItemShopCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Cancel();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.ItemShopSellButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ItemShopMove(field.ItemInfoPopup.FocusItem);
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ItemShopCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Cancel();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ItemShopSellButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ItemShopMove(field.ItemInfoPopup.FocusItem);
            field.ItemInfoPopup.Control.EtcInfoPopup.ItemShopCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Cancel();
            field.ItemInfoPopup.Control.EtcInfoPopup.ItemShopSellButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ItemShopMove(field.ItemInfoPopup.FocusItem);

            // The stack count defaults to 1 when Normal is null. A stack of 3 with a sell price of
            // 50 gives a total of 150.
            int stackCount = 1;
            if (null != field.ItemInfoPopup.FocusItem.Normal)
            {
                stackCount = field.ItemInfoPopup.FocusItem.Normal.StackCount;
            }

            int totalPrice = field.ItemInfoPopup.FocusItem.Base.Flyweight.SellPrice * stackCount;

            NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowDummyItemShopSellItemInfo(field.ItemInfoPopup.FocusItem.Base.Flyweight, totalPrice);

            field.ItemInfoPopup.Control.ButtonAllDisable();
        }
        /// <summary>
        /// Overload that takes the raw Unity object and load context. Field finishes the UI load,
        /// the typed completion above runs, and fonts are applied to the popup control last.
        /// </summary>
        static void LoadComplete_ItemInfoPopup(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadComplete_ItemInfoPopup(field.ItemInfoPopup);

            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.ItemInfoPopup.Control);
        }
		#endregion
    }
}
