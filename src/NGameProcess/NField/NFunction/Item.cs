/*
 * Brings the client UI in line after an item has entered or left the user's bag in the logic
 * layer. Both methods follow the same path: quick-equip and pet-potion hooks, then the potion
 * quick-slot controls in both slot dictionaries, then inventory-full marks, then the client-side
 * bag package Put or Pop, then the open bag window, then refreshes tied to equipment, pets,
 * vehicles and pet equipment. The counts shown come from logic state (QuickSlot.ItemTree,
 * Bag.SortTree, Bag sizes) read at call time. Removal also closes popups that may be showing the
 * removed item and takes used-up items out of the quick slot.
 */
using System.Collections.Generic;
using UnityEngine;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NControl;
using NGameObject.NObject.NField.NAgent;
using NGameObject.NControl.NMainInterface;
using NGameProcess.NField.NFunction.NUI;
using NGameObject.NControl.NItemPopup;
using NBase.NProcess;
using NGameProcess.NField.NFunction.NResource;
using Swift.Infra;
using ClientLogic.Table.NFlyweight;
using Logic;
using Logic.NPerform.NGame;

namespace NGameProcess.NField.NFunction
{
    public class Item
    {
        public static void InsertIntoBagUpdateUI(Logic.NFeature.Item item)
        {
            // Equipment items are registered with the quick-equip list.
            if (false == item.Base.Flyweight.Equip.Null)
            {
                QuickEquipManager.Insert(item);
            }

            if (false == item.Base.Flyweight.Potion.Null)
            {
                Pet.UpdatePotion();
            }

            Field field = NGameObject.NObject.Static.Instance.Field;

            //퀵슬롯에 넣은 아이템이 추가됨
            if (Logic.NTable.NFlyweight.NItem.Item.EQuickSlotPlace.None != item.Base.Flyweight.QuickSlotPlace)
            {
                Dictionary<byte, PotionSlot> dicSlot = field.MainInterface.Control.ControlContainer.PotionSlotTree;
                // Two passes share the per-slot logic: pass 0 walks PotionSlotTree and pass 1
                // walks PotionSlotViewTree.
                for (int i = 0; i < 2; i++)
                {
                    if (1 == i)
                    {
                        dicSlot = field.MainInterface.Control.ControlContainer.PotionSlotViewTree;
                    }

                    foreach (KeyValuePair<byte, PotionSlot> pair in dicSlot)
                    {
                        byte slotNo = pair.Key;
                        PotionSlot control = pair.Value;
                        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight f;
                        // Slots with nothing assigned in the logic quick slot are left unchanged
                        // on insert.
                        if (false == Logic.Static.Entity.User.QuickSlot.ItemTree.TryGetValue(slotNo, out f))
                        {
                            continue;
                        }

                        //프리팹의 item 과 이 item 이 같으냐?
                        if (item.Base.Flyweight != f)
                        {
                            continue;
                        }

                        Logic.NFeature.NProperty.Bag.Sort sort;
                        // If the bag has no Sort entry for this item type, the slot keeps its
                        // current look.
                        if (false == Logic.Static.Entity.User.Bag.SortTree.TryGetValue(item.Base.Flyweight, out sort))
                        {
                            continue;
                        }

                        // The icon name comes from the client-side table entry reached through
                        // pair, and the number shown is the stack count from the bag's Sort entry.
                        ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight fly = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                        control.ShowActiveSet(fly.IconName, sort.StackCount);
                    }
                }
                Character.RefreshPotionRegistMark();
                NGameProcess.NField.NFunction.NUI.MainInterface.SyncSlotEffect();

            }

            NGameProcess.NField.NFunction.NUI.MainInterface.UpdateInvenFullMark();
            NGameProcess.NField.NFunction.NUI.Menu.UpdateInvenFullMark();
            //인터페이스
            int nItem = Logic.NFeature.Item.GetStackCount(item);

            // The client bag is found in two steps: first the place that matches the item's
            // package place, then the package by code within it.
            NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(item.Base.Flyweight.Package.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package bag = place.Search(item.Base.Flyweight.Package.Code.Value);
            uint slotNo2 = bag.Put(item.Base.ItemNo, item.Base.Flyweight, nItem, item.IsNew);

            // A new item raises the new-item marks on both the menu container's inventory entry
            // and the bag menu.
            if (true == item.IsNew)
            {
                Field f = NGameObject.NObject.Static.Instance.Field;
                f.MainInterface.Control.MenuContainer.SetNewNotify(MenuContainer.MenuType.Inven, true);

                NGameProcess.NField.NFunction.NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.Bag, true);
            }

            NGameObject.NObject.NField.NControl.Bag bagField = NGameObject.NObject.Static.Instance.Field.Bag;
            if (null != bagField)
            {
                NTransactionSet.NBag.Common.UpdateSlotInfo();

                NTransactionSet.Bag.UpdateTabNewMark();

                // For unlimited places, the list is rebuilt when the logic holds more draggable
                // items than the panel has rows. Example: 40 rows shown, 45 items in ItemTree and
                // 3 numerable gives 42 > 40, so ReCreate runs. Otherwise only the shown list is
                // refreshed. Limited places always just refresh.
                if (false == item.Base.Flyweight.Package.Place.Flyweight.Limit.Value)
                {
                    int shown = NGameObject.NObject.Static.Instance.Field.Bag.Control.bag.ItemList.DraggablePanel.ItemCount;
                    int draggable = Logic.Static.Entity.User.Bag.ItemTree.Count - Logic.Static.Entity.User.Bag.NumerableItemCount;
                    if (draggable > shown)
                    {
                        NTransactionSet.Bag.ReCreate();
                    }
                    else
                    {
                        NTransactionSet.Bag.RefreshShownList();
                    }
                }
                else
                {
                    NTransactionSet.Bag.RefreshShownList();
                }
            }

            //새로 추가된것이 장비류라면? 장비는 벗어도 수량이 1씩이라 이렇게 넣어도 정확함
            if (false == item.Base.Flyweight.Equip.Null && null != NGameObject.NObject.Static.Instance.Field.Suit)
            {
                NGameProcess.NField.NFunction.Suit.UpdateSlotPlusIcon();
            }

            if (false == item.Base.Flyweight.Pet.Null)
            {
                NGameProcess.NField.NFunction.Pet.RefreshPetQuickSlotRegistMark();
                NGameProcess.NField.NFunction.NUI.MainInterface.SyncSlotEffect();
            }
            // The vehicle check reads the client-side table entry, and a vehicle change refreshes
            // the potion registration marks and slot effects.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight fly2 = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            if (false == fly2.Vehicle.Null)
            {
                NGameProcess.NField.NFunction.Character.RefreshPotionRegistMark();
                NGameProcess.NField.NFunction.NUI.MainInterface.SyncSlotEffect();
            }
            //인벤에 들어가는 펫 장비도 팝업에 출력되야 함
            if (false == item.Base.Flyweight.Pet.Null || false == item.Base.Flyweight.PetEquip.Null)
            {
                NGameProcess.NField.NFunction.Pet.ResetPetDeckSlot();
            }
        }

        public static void RemoveFromBagUpdateUI(Logic.NFeature.Item item)
        {
            //장비류가 삭제됨?
            if (false == item.Base.Flyweight.Equip.Null)
            {
                // Removed equipment is taken off the quick-equip list.
                QuickEquipManager.Remove(item);
            }

            if (false == item.Base.Flyweight.Potion.Null)
            {
                Pet.UpdatePotion();
            }

            //퀵슬롯에 넣은 아이템이 삭제됨
            Field field = NGameObject.NObject.Static.Instance.Field;

            if (Logic.NTable.NFlyweight.NItem.Item.EQuickSlotPlace.None != item.Base.Flyweight.QuickSlotPlace)
            {
                Dictionary<byte, PotionSlot> dicSlot = field.MainInterface.Control.ControlContainer.PotionSlotTree;
                for (int i = 0; i < 2; i++)
                {
                    if (1 == i)
                    {
                        dicSlot = field.MainInterface.Control.ControlContainer.PotionSlotViewTree;
                    }

                    foreach (KeyValuePair<byte, PotionSlot> pair in dicSlot)
                    {
                        byte slotNo = pair.Key;
                        PotionSlot control = pair.Value;
                        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight f;
                        // An empty logic slot is shown inactive only in the view dictionary (pass
                        // 1). Slots in the main dictionary are left as they are.
                        if (false == Logic.Static.Entity.User.QuickSlot.ItemTree.TryGetValue(slotNo, out f))
                        {
                            if (1 == i)
                            {
                                control.ShowInActiveSet(false);
                            }
                            continue;
                        }

                        //프리팹의 item 과 이 item 이 같으냐?
                        if (item.Base.Flyweight != f)
                        {
                            continue;
                        }

                        //펫 버프아이템은 교체 or 즉시 사용 시에 퀵슬롯에서 삭제될 수 있음
                        if (false == f.Vehicle.Null)
                            continue;

                        Logic.NFeature.NProperty.Bag.Sort sort;
                        // If the bag has no Sort entry, the slot goes inactive. If the remaining
                        // ItemCount is 0, the slot goes inactive, the entry is removed from the
                        // logic quick slot, and the pet buff-potion checks are rerun. Otherwise
                        // the slot shows the remaining stack.
                        if (false == Logic.Static.Entity.User.Bag.SortTree.TryGetValue(item.Base.Flyweight, out sort))
                        {
                            control.ShowInActiveSet(false);
                        }
                        else
                        {
                            if (0 == sort.ItemCount)
                            {
                                control.ShowInActiveSet(false);
                                // Removal targets QuickSlot.ItemTree, not the dictionary being
                                // iterated, so the foreach continues normally.
                                Logic.Static.Entity.User.QuickSlot.ItemTree.Remove(slotNo);
                                PetSet.CheckAll_BuffPotionItemEnable();
                            }
                            else
                            {
                                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight fly = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                                control.ShowActiveSet(fly.IconName, sort.StackCount);
                            }
                        }
                    }

                }
                Character.RefreshPotionRegistMark();
                NGameProcess.NField.NFunction.NUI.MainInterface.SyncSlotEffect();
            }

            NGameProcess.NField.NFunction.NUI.MainInterface.UpdateInvenFullMark();
            NGameProcess.NField.NFunction.NUI.Menu.UpdateInvenFullMark();

            //인터페이스
            NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(item.Base.Flyweight.Package.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package bag = place.Search(item.Base.Flyweight.Package.Code.Value);

            // The client-side package drops the entry by item number.
            uint slotNo2 = bag.Pop(item.Base.ItemNo);

            if (null != NGameObject.NObject.Static.Instance.Field.Bag)
            {

                //제한되지 않은 가방은 무조건 갱신해줌
                if (false == item.Base.Flyweight.Package.Place.Flyweight.Limit.Value)
                {
                    // Unlimited places only need their shown list refreshed after a removal.
                    NTransactionSet.Bag.RefreshShownList();
                }
                else
                {
                    //여기가 수정되면 거의 인벤토리 전체가 다시 셋팅되는데
                    //그럴 필요 없어야 정상이겠지만, 현재 서버로직 상
                    //빈 칸이 앞에 있어도, 뒤에 새로운 아이템을 먹어도 무조건 char3 가방에 넣어준다(완전히 정렬된 상태로)
                    //이를 바꾸려면 서버에서 그냥 남는 칸이 있으면 거기 넣게 해야할텐데
                    //그러면 기획적으로 까다로워질 문제가 발생하니 그냥 지금처럼 두고
                    //여기서 캐릭터 정보 갱신할때마다 매번 리스트를 다시 셋팅하도록 했음
                    //해당 계산에 쓰이는 변수가 운영서버에서는 100, 200, 70 등으므로 GC에 심각한 수준의 문제가 발생하지는 않는다는 결론
                    int shown = NGameObject.NObject.Static.Instance.Field.Bag.Control.bag.ItemList.DraggablePanel.ItemCount;
                    int draggable1 = Logic.Static.Entity.User.Bag.Size;
                    int draggable2 = Logic.Static.Entity.User.Bag.NumerableItemCount;
                    // The expected row count is the larger of bag size and numerable count.
                    // Example: size 100 and 70 numerable gives 100, so a panel showing 101 rows is
                    // rebuilt and one showing 100 is only refreshed.
                    int draggable = draggable1 > draggable2 ? draggable1 : draggable2;
                    if (shown != draggable)
                    {
                        NTransactionSet.Bag.ReCreate();
                    }
                    else
                    {
                        NTransactionSet.Bag.RefreshShownList();
                    }
                }
            }

            //1회로 제한했지만, 이미 인벤되어있던 아이템이 사용하고 끝장나도 메시지가 뜸
            if (null != NGameObject.NObject.Static.Instance.Field.ItemInfoPopup &&
                (null == NGameObject.NObject.Static.Instance.Field.StarforceUpgrade || null == NGameObject.NObject.Static.Instance.Field.StarforceUpgrade.Control))
            {
                NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control.Disable();
                Field currentField = NGameObject.NObject.Static.Instance.Field;
                currentField.ItemInfoPopup.FocusItem = null;
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(currentField.ItemInfoPopup);
                currentField.ItemInfoPopup = null;
            }

            //이미 인벤된 아이템이 사용하고 끝장나도 메시지가 뜸
            if (null != NGameObject.NObject.Static.Instance.Field.BagSubEquipPopup)
            {
                NGameProcess.NField.NFunction.NUI.BagSubEquipPopup.Close();
            }


            // On removal, slot info is updated even when the bag window is not open.
            NTransactionSet.NBag.Common.UpdateSlotInfo();

            //장비는 벗어도 수량이 1씩이라 이렇게 빼도 정확함
            if (false == item.Base.Flyweight.Equip.Null && null != NGameObject.NObject.Static.Instance.Field.Suit)
            {
                NGameProcess.NField.NFunction.Suit.UpdateSlotPlusIcon();
            }

            if (false == item.Base.Flyweight.Pet.Null)
            {
                NGameProcess.NField.NFunction.Pet.RefreshPetQuickSlotRegistMark();
                NGameProcess.NField.NFunction.NUI.MainInterface.SyncSlotEffect();
            }

            //탈것류가 지워졌다면?
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyPo = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            // A removed vehicle refreshes the potion registration marks and slot effects, the same
            // as on insert.
            if (false == flyPo.Vehicle.Null)
            {
                NGameProcess.NField.NFunction.Character.RefreshPotionRegistMark();
                NGameProcess.NField.NFunction.NUI.MainInterface.SyncSlotEffect();
            }

            //신비상자 팝업이 여는 중에 사용 아이템이 인벤에서 삭제되면 강제 종료 (2개 이상인 예외케이스에서 걸림)
            if (null != NGameObject.NObject.Static.Instance.Field.BoxInfoPopup)
            {
                //사용 성공 팝업도 사라지진 않았을 때만 
                if (false == NGameObject.NObject.Static.Instance.Field.BoxInfoPopup.UseSuccessPopup)
                {
                    BoxInfoPopup.Close();
                }
            }

            //컬러박스처럼 즉시 사용 창이 강강제 닫히는게 불편할 것 같은 조건에서는 조건을 걸자
            if (null != NGameObject.NObject.Static.Instance.Field.ItemPopup)
            {
                Logic.NFeature.Item itemPopup = NGameObject.NObject.Static.Instance.Field.ItemPopup.PopupData.BaseInfo.ItemFeature;
                // The item popup closes only when it shows this same item instance and no
                // starforce upgrade control is open.
                if (item == itemPopup && (null == NGameObject.NObject.Static.Instance.Field.StarforceUpgrade || null == NGameObject.NObject.Static.Instance.Field.StarforceUpgrade.Control))
                {
                    NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                }
            }

            //펫 팝업 사라질 때 빈칸 이탈하면 장착되는 문제가 있는 문제 해결 위해 방탄 추가
            if (false == item.Base.Flyweight.Pet.Null || false == item.Base.Flyweight.PetEquip.Null)
            {
                NGameProcess.NField.NFunction.Pet.ResetPetDeckSlot();
            }
            // An open jewel-attach window is closed on every removal, whatever kind of item was
            // removed.
            if (null != NGameObject.NObject.Static.Instance.Field.JewelAttach)
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelAttach();
            }
        }
    }
}
