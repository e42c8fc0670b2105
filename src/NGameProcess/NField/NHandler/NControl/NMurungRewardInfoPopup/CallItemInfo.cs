/*
 * Shows item details for a Murung weekly-ranking reward item. OnUp reads the tapped widget's key
 * from the shared Temp slot and looks up the reward item in the ranking's
 * MurungRewardItemFeatureTree. Depending on a branch define, it either opens the newer item popup
 * with period data from the "Mureung_7" entry or loads the older ItemInfoPopup. In the older path
 * the loaded popup keeps the item as FocusItem, and LoadComplete fills in the item info and
 * prepares all six popup layouts for display.
 */
using UnityEngine;

using Swift.Infra;

using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;

using NBase.NObject;

using Logic;
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NPerform.NGame.NThemaDungeon.NMulungDojo;
using Logic.NTable.NDynamic;
using Logic.NTable.NFlyweight.NItem;
using Logic.NFeature.NProperty;
using Logic.NFeature;


namespace NGameProcess.NField.NHandler.NControl.NMurungRewardInfoPopup
{
    public class CallItemInfo : IHandler
    {
        public void OnDown()        { }

        public void OnLongDown()    { }

        public void OnHover()       { }


        public void OnUp()
        {
            global::NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;

            // An ItemInfoPopup already on Field means one is open or loading, so the tap is
            // ignored. This guard applies to both branches below.
            if (field.ItemInfoPopup != null)
            {
                return;
            }

            WeeklyRanking ranking = WeeklyRanking.GetRanking();

            // Without a reward table there is nothing to look up.
            if (ranking.MurungRewardItemFeatureTree == null)
            {
                return;
            }

            // The widget key is narrowed to ushort for the lookup, and a key not found in the tree
            // ends the handler.
            ushort EquipState = (ushort)global::UIBase.NComponent.Static.Instance.Temp.Key;
            global::Logic.NFeature.Item item = null;
            if (!ranking.MurungRewardItemFeatureTree.TryGetValue(EquipState, out item))
            {
                return;
            }

            // The define flag selects the popup: true opens the newer ItemPopup, false loads the
            // older ItemInfoPopup.
            if (global::Logic.NBranch.Static.Instance.Define[global::Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08] == true)
            {
                global::Logic.NTable.NFlyweight.NItem.Period.Flyweight period = global::Logic.NTable.NFlyweight.NItem.Period.Static.Instance.Container.SearchCode("Mureung_7");
                global::NGameObject.NControl.NItemPopup.NData.ContentsData contentsData = null;
                // If the period entry is missing, contentsData stays null and the popup opens
                // without period data.
                if (period != null)
                {
                    contentsData = new global::NGameObject.NControl.NItemPopup.NData.ContentsData();
                    global::NGameObject.NControl.NItemPopup.NData.ContentsData.PeriodData periodData = new global::NGameObject.NControl.NItemPopup.NData.ContentsData.PeriodData(period);
                    contentsData.Period = periodData;
                }

                global::NGameObject.NControl.NItemPopup.NData.OpenPopupData openPopupData = new global::NGameObject.NControl.NItemPopup.NData.OpenPopupData();
                // The popup opens with no contents type and the multi-button layout. Only the
                // item's flyweight is passed, with no compare popup and no item feature.
                openPopupData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.None, NGameObject.NControl.NItemPopup.Types.ButtonType.Multi, contentsData);
                openPopupData.CompareOpenType = null;
                openPopupData.ItemFeature = null;
                openPopupData.ItemFlyweight = item.Base.Flyweight;

                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openPopupData);
            }
            else
            {
                // The loaded popup is stored on Field at once, which is what the null check above
                // tests. FocusItem is set on it for LoadComplete to read.
                field.ItemInfoPopup = global::NGameProcess.NField.NFunction.NResource.NUI.Loader<global::NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete);
                field.ItemInfoPopup.FocusItem = item;
            }
        }

        /// <summary>
        /// Completion callback for the older path. It reads FocusItem from the stored popup and
        /// configures all six layouts, not only the one matching the item type.
        /// </summary>
        public void LoadComplete(global::NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            global::NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
            // Asserts that the callback concerns the popup stored in OnUp.
            global::Swift.Infra.Trace.Assert(objectControl == field.ItemInfoPopup);

            var popup = field.ItemInfoPopup;
            popup.Control.Enable(true);


            // The close button is wired to the item-info close handler.
            popup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();

            // ShowDummyItemInfo renders the reward from its flyweight alone, with 0 as the short
            // argument.
            global::NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowDummyItemInfo(field.ItemInfoPopup.FocusItem.Base.Flyweight, (short)0);
            global::NGameObject.NControl.ItemInfoPopup data = global::NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control;
            data.Enable(true);

            global::Logic.NTable.NFlyweight.NItem.Period.Flyweight period = global::Logic.NTable.NFlyweight.NItem.Period.Static.Instance.Container.SearchCode("Mureung_7");
            // One period text is computed here and reused for the expiry label of every layout
            // below.
            string time = global::NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(field.ItemInfoPopup.FocusItem.Base.Flyweight, period);

            // Each layout gets the same treatment. The auction, bag, gold leaf shop, item shop,
            // storage and suit sections are hidden, their price labels disabled, and the expiry
            // label enabled with the period text.
            global::NGameObject.NControl.NItemInfoPopup.EquipInfoPopupSet equipInfoPopupSet = data.EquipInfoPopupSet;
            equipInfoPopupSet.AuctionSet.SetActive(false);
            equipInfoPopupSet.BagSet.SetActive(false);
            equipInfoPopupSet.GoldLeafShopSet.SetActive(false);
            equipInfoPopupSet.ItemShopSet.SetActive(false);
            equipInfoPopupSet.StorageSet.SetActive(false);
            equipInfoPopupSet.SuitSet.SetActive(false);            
            equipInfoPopupSet.SingleItemInfoPopup.AuctionPrice.Disable();
            equipInfoPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.Disable();
            equipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.Disable();
            equipInfoPopupSet.SingleItemInfoPopup.ExpireRemainTime.Enable();
            equipInfoPopupSet.SingleItemInfoPopup.ExpireRemainTime.SetText(time);

            global::NGameObject.NControl.NItemInfoPopup.EquipInfoPopupSet cashEquipInfoPopupSet = data.CashEquipInfoPopupSet;
            cashEquipInfoPopupSet.AuctionSet.SetActive(false);
            cashEquipInfoPopupSet.BagSet.SetActive(false);
            cashEquipInfoPopupSet.GoldLeafShopSet.SetActive(false);
            cashEquipInfoPopupSet.ItemShopSet.SetActive(false);
            cashEquipInfoPopupSet.StorageSet.SetActive(false);
            cashEquipInfoPopupSet.SuitSet.SetActive(false);
            cashEquipInfoPopupSet.SingleItemInfoPopup.AuctionPrice.Disable();
            cashEquipInfoPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.Disable();
            cashEquipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.Disable();
            cashEquipInfoPopupSet.SingleItemInfoPopup.ExpireRemainTime.Enable();
            cashEquipInfoPopupSet.SingleItemInfoPopup.ExpireRemainTime.SetText(time);

            // The consumable layout holds its price and expiry labels directly instead of inside a
            // SingleItemInfoPopup.
            global::NGameObject.NControl.NItemInfoPopup.ConsumableInfoPopup cunsumableInfoPopup = data.ConsumableInfoPopup;
            cunsumableInfoPopup.AuctionSet.SetActive(false);
            cunsumableInfoPopup.BagSet.SetActive(false);
            cunsumableInfoPopup.GoldLeafShopSet.SetActive(false);
            cunsumableInfoPopup.ItemShopSet.SetActive(false);
            cunsumableInfoPopup.StorageSet.SetActive(false);
            cunsumableInfoPopup.SuitSet.SetActive(false);            
            cunsumableInfoPopup.AuctionPrice.Disable();
            cunsumableInfoPopup.GoldLeafShopPrice.Disable();
            cunsumableInfoPopup.ItemShopPrice.Disable();
            cunsumableInfoPopup.ExpireRemainTime.Enable();
            cunsumableInfoPopup.ExpireRemainTime.SetText(time);

            // The etc layout also has a jewel bag section, which is hidden as well.
            global::NGameObject.NControl.NItemInfoPopup.EtcInfoPopup cunsumableExtensionInfoPopup = data.EtcInfoPopup;
            cunsumableExtensionInfoPopup.AuctionSet.SetActive(false);
            cunsumableExtensionInfoPopup.BagSet.SetActive(false);
            cunsumableExtensionInfoPopup.GoldLeafShopSet.SetActive(false);
            cunsumableExtensionInfoPopup.ItemShopSet.SetActive(false);
            cunsumableExtensionInfoPopup.StorageSet.SetActive(false);
            cunsumableExtensionInfoPopup.SuitSet.SetActive(false);
            cunsumableExtensionInfoPopup.BagJewelSet.SetActive(false);
            cunsumableExtensionInfoPopup.AuctionPrice.Disable();
            cunsumableExtensionInfoPopup.GoldLeafShopPrice.Disable();
            cunsumableExtensionInfoPopup.ItemShopPrice.Disable();
            cunsumableExtensionInfoPopup.ExpireRemainTime.Enable();
            cunsumableExtensionInfoPopup.ExpireRemainTime.SetText(time);

            // The pet and pet-equipment layouts use the same set type as equipment and are cleared
            // the same way.
            global::NGameObject.NControl.NItemInfoPopup.EquipInfoPopupSet petPopupSet = data.PetPopupSet;
            petPopupSet.AuctionSet.SetActive(false);
            petPopupSet.BagSet.SetActive(false);
            petPopupSet.GoldLeafShopSet.SetActive(false);
            petPopupSet.ItemShopSet.SetActive(false);
            petPopupSet.StorageSet.SetActive(false);
            petPopupSet.SuitSet.SetActive(false);            
            petPopupSet.SingleItemInfoPopup.AuctionPrice.Disable();
            petPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.Disable();
            petPopupSet.SingleItemInfoPopup.ItemShopPrice.Disable();
            petPopupSet.SingleItemInfoPopup.ExpireRemainTime.Enable();
            petPopupSet.SingleItemInfoPopup.ExpireRemainTime.SetText(time);

            global::NGameObject.NControl.NItemInfoPopup.EquipInfoPopupSet petEquipPopup = data.PetEquipPopup;
            petEquipPopup.AuctionSet.SetActive(false);
            petEquipPopup.BagSet.SetActive(false);
            petEquipPopup.GoldLeafShopSet.SetActive(false);
            petEquipPopup.ItemShopSet.SetActive(false);
            petEquipPopup.StorageSet.SetActive(false);
            petEquipPopup.SuitSet.SetActive(false);            
            petEquipPopup.SingleItemInfoPopup.AuctionPrice.Disable();
            petEquipPopup.SingleItemInfoPopup.GoldLeafShopPrice.Disable();
            petEquipPopup.SingleItemInfoPopup.ItemShopPrice.Disable();
            petEquipPopup.SingleItemInfoPopup.ExpireRemainTime.Enable();
            petEquipPopup.SingleItemInfoPopup.ExpireRemainTime.SetText(time);
        }
    }
}
