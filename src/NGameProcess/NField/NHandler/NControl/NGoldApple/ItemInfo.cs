/*
 * Shows item details for one gold apple reward, using the gold apple entry and item table entry
 * each handler carries. A branch flag picks the path. One path builds OpenPopupData with the
 * entry's period and opens the shared ItemPopup. The other loads ItemInfoPopup; once loaded, it
 * sets the popup to the gold apple type, installs close handlers and shows the item. In all six
 * sub-popups it then hides the trade, bag and storage sections and shows the remaining-period
 * text.
 */
using NGameObject;
using NGameObject.NControl.NItemInfoPopup;
using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NItemPopup;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using Swift.Infra;
using NObject = NGameObject.NObject;
using ItemPopup = NGameProcess.NField.NFunction.NItemPopup.ItemPopup;

namespace NGameProcess.NField.NHandler.NControl.NGoldApple
{
    public class ItemInfo : NBase.NObject.IHandler
    {
        /// <summary>
        /// The gold apple table entry; only its PeriodCode flyweight is read, for the period shown
        /// on either path.
        /// </summary>
        private Logic.NTable.NFlyweight.NGoldApple.Item.Flyweight flyweight;
        /// <summary>
        /// The reward's item table entry, given to the new popup as ItemFlyweight and to the old
        /// one for item display and period text.
        /// </summary>
        private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemflyweight;

        /// <summary>
        /// Both entries are stored as given and read only on release, not at construction.
        /// </summary>
        public ItemInfo(Logic.NTable.NFlyweight.NGoldApple.Item.Flyweight flyweight, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemflyweight)
        {
            this.flyweight = flyweight;
            this.itemflyweight = itemflyweight;
        }

        public void OnDown()
        {

        }

        public void OnLongDown()
        {

        }

        public void OnHover()
        {

        }

        public void OnUp()
        {
            // The flag is read on every release, so its current value picks the popup path each
            // time.
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {
                ContentsData contentsData = new ContentsData();
                // The period is taken from the gold apple entry's PeriodCode rather than from the
                // item table entry.
                ContentsData.PeriodData periodData = new ContentsData.PeriodData(flyweight.PeriodCode.Flyweight);
                contentsData.Period = periodData;

                OpenPopupData openPopupData = new OpenPopupData();
                openPopupData.BaseOpenType = new OpenPopupData.OpenType(ContentsType.None, ButtonType.Multi, contentsData, true);
                // No comparison type and no item feature instance are set; the popup gets only the
                // table entry through ItemFlyweight.
                openPopupData.CompareOpenType = null;
                openPopupData.ItemFeature = null;
                openPopupData.ItemFlyweight = itemflyweight;

                ItemPopup.Open(openPopupData);
            }
            else
            {
                NObject.Field field = NGameObject.NObject.Static.Instance.Field;

                // Load's return value is stored in Field.ItemInfoPopup, and the rest of setup
                // waits for LoadCompleteItemInfoPopup. That callback asserts that the loaded
                // object equals this stored field.
                field.ItemInfoPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadCompleteItemInfoPopup);
            }
        }

        /// <summary>
        /// Runs when the old-style popup has loaded. It enables and types the control, installs
        /// handlers, shows the item, then gives all six item-kind sub-popups the same section and
        /// label settings.
        /// </summary>
        private void LoadCompleteItemInfoPopup(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // If Field.ItemInfoPopup now holds a different object than the one passed in, the
            // assertion fails.
            Trace.Assert(objectControl == field.ItemInfoPopup);

            NGameObject.NControl.ItemInfoPopup control = field.ItemInfoPopup.Control;

            // Enable and SetType run first; handler setup and item display follow in that order.
            control.Enable(true);

            control.SetType(NGameObject.NControl.ItemInfoPopup.EType.GoldAppleSpecialItem);


            // Gives each sub-popup close button, the set popup's close button and the drop popup's
            // cancel button a new handler.
            InitializeInfoPopup();

            // Display is driven by the item table entry alone; no bag item is passed.
            NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowDummyGoldAppleItemInfo(itemflyweight);

            // The period text is computed once from the item entry and the gold apple period, then
            // written into all six sub-popups below.
            string remainTime = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText(itemflyweight, flyweight.PeriodCode.Flyweight);

            //장비
            EquipInfoPopupSet equipInfoPopupSet = control.EquipInfoPopupSet;
            // Each sub-popup gets the same treatment. The auction, bag, gold-leaf shop, item shop,
            // storage and suit sections are hidden, the three price labels are disabled, and the
            // expiry label is enabled with the period text.
            equipInfoPopupSet.AuctionSet.SetActive(false);
            equipInfoPopupSet.BagSet.SetActive(false);
            equipInfoPopupSet.GoldLeafShopSet.SetActive(false);
            equipInfoPopupSet.ItemShopSet.SetActive(false);
            equipInfoPopupSet.StorageSet.SetActive(false);
            equipInfoPopupSet.SuitSet.SetActive(false);

            // Equip-style sets keep their price and expiry labels under SingleItemInfoPopup, while
            // the consumable and etc popups hold them directly.
            equipInfoPopupSet.SingleItemInfoPopup.AuctionPrice.Disable();
            equipInfoPopupSet.SingleItemInfoPopup.GoldLeafShopPrice.Disable();
            equipInfoPopupSet.SingleItemInfoPopup.ItemShopPrice.Disable();

            equipInfoPopupSet.SingleItemInfoPopup.ExpireRemainTime.Enable();
            equipInfoPopupSet.SingleItemInfoPopup.ExpireRemainTime.SetText(remainTime);

            //캐쉬장비
            EquipInfoPopupSet cashEquipInfoPopupSet = control.CashEquipInfoPopupSet;
            // Cash equipment repeats the equipment steps on its own EquipInfoPopupSet.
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
            cashEquipInfoPopupSet.SingleItemInfoPopup.ExpireRemainTime.SetText(remainTime);

            //소비
            ConsumableInfoPopup consumableInfoPopup = control.ConsumableInfoPopup;
            // The consumable popup gets the same six sections and labels, reached without
            // SingleItemInfoPopup.
            consumableInfoPopup.AuctionSet.SetActive(false);
            consumableInfoPopup.BagSet.SetActive(false);
            consumableInfoPopup.GoldLeafShopSet.SetActive(false);
            consumableInfoPopup.ItemShopSet.SetActive(false);
            consumableInfoPopup.StorageSet.SetActive(false);
            consumableInfoPopup.SuitSet.SetActive(false);

            consumableInfoPopup.AuctionPrice.Disable();
            consumableInfoPopup.GoldLeafShopPrice.Disable();
            consumableInfoPopup.ItemShopPrice.Disable();

            consumableInfoPopup.ExpireRemainTime.Enable();
            consumableInfoPopup.ExpireRemainTime.SetText(remainTime);

            //기타
            EtcInfoPopup etcInfoPopup = control.EtcInfoPopup;
            etcInfoPopup.AuctionSet.SetActive(false);
            etcInfoPopup.BagSet.SetActive(false);
            etcInfoPopup.GoldLeafShopSet.SetActive(false);
            etcInfoPopup.ItemShopSet.SetActive(false);
            etcInfoPopup.StorageSet.SetActive(false);
            etcInfoPopup.SuitSet.SetActive(false);
            // The etc popup is the only one with BagJewelSet, hidden here along with the six
            // common sections.
            etcInfoPopup.BagJewelSet.SetActive(false);

            etcInfoPopup.AuctionPrice.Disable();
            etcInfoPopup.GoldLeafShopPrice.Disable();
            etcInfoPopup.ItemShopPrice.Disable();

            etcInfoPopup.ExpireRemainTime.Enable();
            etcInfoPopup.ExpireRemainTime.SetText(remainTime);

            //펫
            EquipInfoPopupSet petPopupSet = control.PetPopupSet;
            // Pet and pet equipment are EquipInfoPopupSet too, so their steps match the equipment
            // block.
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
            petPopupSet.SingleItemInfoPopup.ExpireRemainTime.SetText(remainTime);

            //펫장비
            EquipInfoPopupSet petEquipPopup = control.PetEquipPopup;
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
            petEquipPopup.SingleItemInfoPopup.ExpireRemainTime.SetText(remainTime);
        }

        /// <summary>
        /// Static because it uses no handler state. It reads the popup from Field.ItemInfoPopup, so
        /// it must run only after that field holds the loaded popup.
        /// </summary>
        private static void InitializeInfoPopup()
        {
            NObject.Field field = NObject.Static.Instance.Field;

            NGameObject.NControl.ItemInfoPopup control = field.ItemInfoPopup.Control;

            // Each close button gets a handler from the namespace for its item kind; equipment and
            // cash equipment share NItemInfoEquipment.Close.
            control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            // The set-item popup inside the equipment popup's SingleItemInfoPopup gets its own
            // CloseSetPopup handler.
            control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            control.ConsumableInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Close(); ;
            control.EtcInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Close();
            control.PetPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Close();
            control.PetEquipPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Close();
            // The drop popup gets a Cancel handler on its CancelButton rather than a close
            // handler.
            control.DropPopup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoDrop.Cancel();
        }
    }
}
