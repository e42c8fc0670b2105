/*
 * Runs the inventory half of the equipment (suit) window as an IBag: it draws bag slots, opens
 * item info popups for the selected slot, clears "new" markers when tabs change, and tears
 * everything down on close. IsAvailableItem decides whether the current player can use an item,
 * and SetSlot turns that result into the slot's black mark. All methods read and write the shared
 * Field object from NGameObject.NObject.Static.Instance, mainly its Suit, Bag and ItemInfoPopup
 * members. SelectSlot loads the popup control and stores the focused item on it, and
 * LoadCompleteItemInfoPopup later wires the buttons and shows that item. Close unloads Suit and
 * Bag and sets both to null, and the popup callback checks Suit so it can back out if the window
 * is already gone.
 */
using System;
using NGameObject.NObject;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTransactionSet.NBag
{
    /// <summary>
    /// 장비창의 인벤토리 세트운영
    /// </summary>
    public class SuitBag : IBag
    {
        /// <summary>
        /// 착용할 수 있는 아이템인지 알려준다
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool IsAvailableItem(Logic.NFeature.Item item)
        {
            // The item's category is chosen by which sub-record of its flyweight is non-null,
            // checked in a fixed order: Equip first, then Potion, and otherwise the item counts as
            // always usable.
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = item.Base.Flyweight;

            // For equipment, the checks run in order (sealed, job, gender, level), and the first
            // one that fails returns false.
            if(!itemFlyweight.Equip.Null)
            {
                // 착용 불가능한 상태라면
                if(item.Equip.IsSealed)
                {
                    return false;
                }

                // 잘못된 직업이라면
                if( !itemFlyweight.Equip.JobSet.IsInclude(Logic.Static.Entity.User.Property.Player.Job, itemFlyweight) )
                {
                    return false;
                }

                // 잘못된 성별이라면
                if( null != itemFlyweight.Equip.GenderRef && !itemFlyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender) )
                {
                    return false;
                }

                // 잘못된 레벨이라면
                int userLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
                // The player's DecreaseEquipLevel battle option widens the allowed level. For
                // example, a level 50 player with an option value of 5 may wear items up to level
                // 55, so an item of level 54 passes and one of level 56 fails.
                int itemLevel = itemFlyweight.Equip.Level;
                Logic.NFeature.NProperty.NBattler.Option option = Logic.Static.Entity.User.Property.Battler.Option;
                int decreaseable = option.GetInteger( Logic.NTable.NSubFlyweight.Option.Type.EInteger.DecreaseEquipLevel );
                if( itemLevel > (userLevel + decreaseable) )
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if(!itemFlyweight.Potion.Null)
            {
                // 잘못된 레벨이라면
                int userLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
                // Potions compare against the raw player level with no option bonus. A level 30
                // potion is refused for a level 29 player and allowed at level 30 or above.
                int itemLevel = itemFlyweight.Potion.Level;
                if( itemLevel > userLevel )
                {
                    return false; // 착용할 수 없다.
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Items with neither an Equip nor a Potion record have no usage restriction here.
                return true;
            }
        }

        #region Propoerty

        /// <summary>
        /// 인벤토리의 위치를 알려준다
        /// </summary>
        public Vector2 Position
        {
            get
            {
                // The suit bag uses the fixed screen position that the Bag control defines for the
                // suit layout.
                return NGameObject.NControl.NTransactionSet.Bag.SUIT_POSITION;
            }
        }

        #endregion // Propoerty

        #region Method

        /// <summary>
        /// 인벤토리를 닫는다
        /// </summary>
        public void Close()
        {
            // Teardown runs in order: destroy the preview creature, release the preview texture,
            // clear "new" flags and menu markers, then deactivate and unload the UI and set the
            // shared Field references to null.
            NGameObject.NObject.NField.NControl.Suit suit = NGameObject.NObject.Static.Instance.Field.Suit;

            if (suit.Creature != null)
            {
                UnityEngine.GameObject.Destroy(suit.Creature.GameObject);
            }

            UIBase.NComponent.CUITexture t = suit.Control.suit.Texture;
            if( null != t )
            {
                NBase.NObject.Resource.Texture prev = t.Resource;

                // The texture resource is unloaded and then the reference is cleared, so the
                // CUITexture no longer points at an unloaded resource.
                NBase.NProcess.NPerform.Resource.Unload( t.Resource );
                t.Resource = null;
            }

            // The package of the bag tab that is currently selected has its "new" flags cleared
            // when the window closes, the same way SelectTab does when leaving a tab.
            string selectedBagTabCode = NGameObject.NObject.Static.Instance.Field.Bag.SelectedBagTabCode;
            Logic.NTable.NFlyweight.NItem.Package.Flyweight selectFlyweight = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchCode(selectedBagTabCode);
            NGameProcess.NStatic.Bag.DisableNewFlag( selectFlyweight.Index.Value );

            // The inventory notification on the main interface menu and the bag menu's new mark
            // are switched off only when no new item remains anywhere.
            if( !Common.IsExistNewItem() )
            {
                NGameObject.NObject.Static.Instance.Field.MainInterface.Control.MenuContainer.SetNewNotify( NGameObject.NControl.NMainInterface.MenuContainer.MenuType.Inven, false );
                NGameProcess.NField.NFunction.NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.Bag, false);
            }

            // 인벤토리에서 사용하는 리소스 해제
            suit.Control.suit.PetGroup.gameObject.SetActive(false);
            suit.Control.suit.JewelGroup.gameObject.SetActive(false);
            suit.Control.suit.gameObject.SetActive(false);
            // The bag control is detached from its parent transform before the two Loader unloads.
            // Suit and Bag are then set to null, and LoadCompleteItemInfoPopup relies on that null
            // to detect that the window has closed.
            NGameObject.NObject.Static.Instance.Field.Bag.Control.transform.parent = null;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Suit>.Unload(NGameObject.NObject.Static.Instance.Field.Suit);
            NGameObject.NObject.Static.Instance.Field.Suit = null;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Bag>.Unload(NGameObject.NObject.Static.Instance.Field.Bag);
            NGameObject.NObject.Static.Instance.Field.Bag = null;
        }

        /// <summary>
        /// 아이템을 가방의 슬롯에 설정한다
        /// </summary>
        /// <param name="slot"></param>
        /// <param name="item"></param>
        public void SetSlot(NGameObject.NControl.NTransactionSet.BagSlot slot, Logic.NFeature.Item item)
        {
            // The table flyweight's pair is cast to the client-side flyweight, which holds the
            // icon and grade data that the slot displays.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            int itemStackCount = Logic.NFeature.Item.GetStackCount(item);
            // A stack of one shows no number, while a stack of 5 shows "5".
            string countText = itemStackCount == 1 ? string.Empty : itemStackCount.ToString();

            slot.ItemCount.SetText(countText, false);
            slot.ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);

            // The grade icon appears only for equipment whose Grade is set. Non-equipment items
            // and equipment without a grade get the grade widget disabled.
            if (itemFlyweight.Equip.Null || itemFlyweight.Equip.Grade == null)
            {
                slot.Grade.Disable();
            }
            else
            {
                slot.Grade.Enable();
                ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight gradeFlyweight = itemFlyweight.Equip.Grade;
                slot.Grade.SetSprite(gradeFlyweight.IconName.Value, false);
            }

            // The "new" state comes from the global bag record. The item's package place selects
            // the Place, and the slot's item index is looked up in that place's TotalPackage
            // dictionary.
            NGameObject.NObject.NStatic.NBag.Place b = NGameObject.NObject.Static.Instance.Global.Bag.Search(item.Base.Flyweight.Package.Place.Flyweight);
            NGameObject.NObject.NStatic.NBag.Package p = b.Search(item.Base.Flyweight.Package.Code.Value);
            NGameObject.NObject.NStatic.NBag.Package.Item pp = b.TotalPackage.DicItem[(uint)slot.Item.Index];
            slot.NewFlag.SetActive(pp.IsNew);
            // Both impossible marks are reset first so that a reused slot does not keep marks from
            // an item it showed earlier.
            slot.ImpossibleMarkBlack.SetActive(false);
            slot.ImpossibleMarkRed.SetActive(false);
            // An item the player cannot use gets the black mark.
            bool flag = IsAvailableItem(item);
            if (!flag)
            {
                slot.ImpossibleMarkBlack.SetActive(true);
            }
            else
            {
                slot.ImpossibleMarkBlack.SetActive(false);
            }
            // Sealed equipment ends up without the black mark. IsAvailableItem returns false for
            // it, but this check clears the mark again afterwards.
            if (!itemFlyweight.Equip.Null && item.Equip.IsSealed)
            {
                slot.ImpossibleMarkBlack.SetActive(false);
            }
            // The shared Common helpers add potential, upgrade, comparison, label and expiry
            // details to the same slot after the base icon and marks are set.
            Common.SetPotentialInfo(slot, item);
            Common.SetUpgradeInfo(slot, item);
            Common.SetAbilityCompareInfo(slot, item);
            Common.SetLabelInfo(slot, item);
            Common.SetExpiredInfo(slot, item);
            if (!item.Base.Flyweight.Jewel.Null)
            {
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // Jewel ability details are drawn only while the suit window's tab at index 3 is
                // selected. On other tabs, jewels show just the common information.
                if (field.Suit.Control.suit.Tab.SelectIndex == 3)
                {
                    Common.SetAbilityJewelInfo(slot, item);
                }
            }
        }

        /// <summary>
        /// 아이템을 센드중인 가상슬롯에 설정한다
        /// </summary>
        /// <param name="slot"></param>
        /// <param name="item"></param>
        public void SetVirtualSlot(NGameObject.NControl.NTransactionSet.BagSlot slot, Logic.NFeature.Item item)
        {
            // 가상슬롯은 정보가 계속 변경될 수 있으니 항상 클리어해준다
            slot.Clear();
            // A virtual slot gets only the icon and count, because Clear has already removed
            // grade, new and other marks.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            int itemStackCount = Logic.NFeature.Item.GetStackCount(item);
            string countText = itemStackCount == 1 ? string.Empty : itemStackCount.ToString();

            slot.ItemCount.SetText( countText, false );
            slot.ItemIcon.SetSpriteCustomSize( itemFlyweight.IconName, 2 );
            // The red impossible mark is always shown on a virtual slot. This sets it apart from
            // the normal slots drawn by SetSlot, which reset the red mark to off.
            slot.ImpossibleMarkRed.SetActive(true);
        }

        /// <summary>
        /// Opens item details for a clicked slot. Depending on the branch define, it uses either
        /// the newer ItemPopup system or the older ItemInfoPopup control, which is loaded and then
        /// completed in LoadCompleteItemInfoPopup.
        /// </summary>
        public void SelectSlot(NGameObject.NControl.NTransactionSet.BagSlot BagSlot, Logic.NFeature.Item item)
        {
            // Clicking an empty slot (null item) does nothing.
            if (item == null)
            {
                return;
            }
            // When the popup refactoring define is on, the newer popup is opened with suit-bag
            // content and info buttons plus a comparison view, and the older path below is skipped
            // entirely.
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {
                NGameObject.NControl.NItemPopup.NData.OpenPopupData openPopupData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData
                {
                    BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.SuitBag_Bag, NGameObject.NControl.NItemPopup.Types.ButtonType.SuitBag_Bag_Info, null, true),
                    CompareOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.None, NGameObject.NControl.NItemPopup.Types.ButtonType.Compare, null, true),
                    ItemFeature = item,
                    ItemFlyweight = item.Base.Flyweight
                };

                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openPopupData);
                return;
            }

            // The older path allows only one info popup at a time: while Field.ItemInfoPopup
            // exists, further clicks are ignored.
            if (NGameObject.NObject.Static.Instance.Field.ItemInfoPopup != null)
            {
                return;
            }
            // Box items are shown through ShowBagItemInfo right away, without loading the popup
            // control or wiring handlers here.
            if (!item.Base.Flyweight.Box.Null)
            {
                NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowBagItemInfo(item);
                return;
            }
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The popup control is loaded with LoadCompleteItemInfoPopup as its success callback.
            // The focused item is stored on the popup object, and the callback reads it from
            // there.
            field.ItemInfoPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(new NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.LoadSuccess(LoadCompleteItemInfoPopup));
            field.ItemInfoPopup.FocusItem = item;
        }

        /// <summary>
        /// Completes a popup load that SelectSlot started. If the suit window still exists, it
        /// enables the popup, attaches button handlers to every popup variant, and shows the
        /// focused item.
        /// </summary>
        public void LoadCompleteItemInfoPopup(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The loaded control is expected to be the one stored in Field.ItemInfoPopup. The
            // handlers below are attached through that field, not through the parameter.
            Swift.Infra.Trace.Assert(objectControl == field.ItemInfoPopup);
            // If the suit window was closed, or its control removed, while the popup was loading,
            // all item popups are closed and this popup is unloaded and cleared instead of being
            // shown.
            if (field.Suit == null || null == field.Suit.Control)
            {
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                field.ItemInfoPopup = null;
                return;
            }
            field.ItemInfoPopup.Control.Enable(true);

            // Equipment and cash equipment popups receive the same handler types, including the
            // close handlers on both the single and compared set-item sub-popups.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Valuation();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationRetryButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ValuationRetry();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UpgradeButton.Handler = new NGameProcess.NField.NHandler.NControl.NOption.OpenUpgrade();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.LeftCompare();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.RightCompare();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Valuation();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationRetryButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ValuationRetry();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UpgradeButton.Handler = new NGameProcess.NField.NHandler.NControl.NOption.OpenUpgrade();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.LeftCompare();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.RightCompare();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

            // Consumable popups use the NItemInfoConsume handlers, and their sell button is mapped
            // to the Drop handler.
            field.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Close();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.UseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Use();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.SellButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Drop();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.RegistButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Regist();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.RateInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.RateInfo();

            // In the etc popup, a single Drop handler type serves the plain, bag-use and jewel
            // drop buttons, while the jewel buttons also get attach and detach handlers.
            field.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Close();
            field.ItemInfoPopup.Control.EtcInfoPopup.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Drop();
            field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_UseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Use();
            field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Drop();
            field.ItemInfoPopup.Control.EtcInfoPopup.JewelSetDropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Drop();
            field.ItemInfoPopup.Control.EtcInfoPopup.JewelSetAttachButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.AttachJewel();
            field.ItemInfoPopup.Control.EtcInfoPopup.JewelSetDetachButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.DetachJewel();
            
            // Pet popups map the unequip button to Release, and the left and right compare buttons
            // to Left and Right. Pet equipment uses its own NItemInfoPetEquip handlers.
            field.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Close();
            field.ItemInfoPopup.Control.PetPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Equip();
            field.ItemInfoPopup.Control.PetPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Drop();
            field.ItemInfoPopup.Control.PetPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Release();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemLeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Left();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemRightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Right();
            field.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Close();
            field.ItemInfoPopup.Control.PetEquipPopup.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Equip();
            field.ItemInfoPopup.Control.PetEquipPopup.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.UnEquip();
            field.ItemInfoPopup.Control.PetEquipPopup.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Drop();

            field.ItemInfoPopup.Control.DropPopup.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoDrop.Confirm();
            field.ItemInfoPopup.Control.DropPopup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoDrop.Cancel();

            // The focused item is copied to Suit.FocusStorageItem before the info is shown,
            // presumably so the button handlers wired above can find the item they act on.
            field.Suit.FocusStorageItem = field.ItemInfoPopup.FocusItem;
            NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowBagItemInfo(field.ItemInfoPopup.FocusItem);
        }

        /// <summary>
        /// 가방의 탭을 다른 탭을 선택하도록 한다
        /// </summary>
        /// <param name="tab"></param>
        public void SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab tab)
        {
            // Clears the "new" flags for the package of the tab code currently stored on
            // Field.Bag. This method does not change that stored code itself.
            string selectedBagTabCode = NGameObject.NObject.Static.Instance.Field.Bag.SelectedBagTabCode;
            if (selectedBagTabCode != null)
            {
                Logic.NTable.NFlyweight.NItem.Package.Flyweight selectFlyweight = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchCode(selectedBagTabCode);
                NGameProcess.NStatic.Bag.DisableNewFlag( selectFlyweight.Index.Value );
            }
            else
            {
                // A null tab code is reported by throwing and immediately catching an exception so
                // that Trace.Exception can log it. Execution then continues and the requested
                // tab's new mark is still hidden.
                try
                {
                    throw new System.Exception("selectedBagTabCode is null");
                }
                catch (System.Exception e)
                {
                    Swift.Infra.Trace.Exception(e);
                }
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The tab enum value is cast to an index into the bag tab's object array, and the
            // NewMark on that tab's component is switched off.
            NGameObject.NControl.NTransactionSet.NBag.Tab t = field.Bag.Control.bag.Tab.arrObj[(int)tab].GetComponent<NGameObject.NControl.NTransactionSet.NBag.Tab>();
            t.NewMark.SetActive(false);
        }

        #endregion Method
    }
}
