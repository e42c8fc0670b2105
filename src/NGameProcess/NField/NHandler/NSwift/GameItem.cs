using System.Collections.Generic;

using NFunction = NGameProcess.NField.NFunction;
using InnerPopupType = NGameObject.NControl.NItemPopup.Types.InnerPopupType;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Receives item events and turns them into UI refreshes and result popups. A failed ack has
    /// already shown the server's error (Base.OnAck), so the Fail events only put the waiting
    /// popups back.
    /// </summary>
    public partial class GameItem : Logic.NEvent.IGameItem
    {
        public GameItem()
        {
        }

        #region 펫
        public void OnCallPet(byte slotIndex, Logic.NFeature.IAgent petAgent)
        {
            NFunction.Pet.ResetPetQuickSlot(slotIndex);
            NFunction.Pet.ResetPetDeckSlot();
        }

        public void OnRescissionPet(byte slotIndex, Logic.NFeature.IAgent petAgent)
        {
            NFunction.Pet.ResetPetQuickSlot(slotIndex);
            NFunction.Pet.ResetPetDeckSlot();
        }

        /// <summary>
        /// The feed popup stays open after a feed, so it is drawn again with the new level.
        /// </summary>
        public void OnFeedFromPetDeck(byte slotIndex, Logic.NFeature.Item item, Logic.NTable.NFlyweight.NItem.PetLevel.Flyweight prevLevel, Logic.NTable.NFlyweight.NItem.PetLevel.Flyweight nextLevel)
        {
            NFunction.Pet.RefreshFeedPopup(slotIndex);
            NFunction.Pet.ResetPetDeckSlot();
        }

        public void OnInstallPetEquipItem(byte slotIndex, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
        {
            NFunction.Pet.ResetPetDeckSlot();
        }

        public void OnUninstallPetEquipItem(byte slotIndex)
        {
            NFunction.Pet.ResetPetDeckSlot();
        }

        /// <summary>
        /// The accessory upgrade popup stays open after an upgrade, so it is drawn again.
        /// </summary>
        public void OnUpgradePetEquipItem(byte slotIndex, Logic.NFeature.Item item, Logic.NTable.NFlyweight.NItem.PetEquipLevel.Flyweight prevLevel, Logic.NTable.NFlyweight.NItem.PetEquipLevel.Flyweight nextLevel)
        {
            NFunction.Pet.RefreshUpgradeEquipPopup(slotIndex);
            NFunction.Pet.ResetPetDeckSlot();
        }

        public void OnExtendPeriodFromPetDeck(byte slotIndex, Logic.NFeature.Item item)
        {
            NFunction.Pet.ResetPetQuickSlot(slotIndex);
            NFunction.Pet.ResetPetDeckSlot();
        }
        #endregion

        #region 상점
        public void OnSellItem(short index)
        {
            FinishSale();
        }

        public void OnSellItemFail()
        {
            CloseSellItemInfo();
        }

        public void OnSellItems()
        {
            FinishSale();
        }

        public void OnSellItemsFail()
        {
            CloseSellItemInfo();
        }

        public void OnBuyItem(ushort itemIndex)
        {
            CloseBuyItemInfo();
        }

        public void OnBuyItemFail()
        {
            CloseBuyItemInfo();
        }

        /// <summary>
        /// The sell popup plays its effect and closes itself when the effect ends; the sold
        /// selection is emptied and the sell page drawn again.
        /// </summary>
        private static void FinishSale()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.SellItemInfo && null != field.SellItemInfo.Control)
            {
                NGameObject.NControl.SellItemInfo control = field.SellItemInfo.Control;
                control.EffectAnim.PlayAnim(control.EffectName);
                if (false == string.IsNullOrEmpty(control.SoundPath))
                {
                    NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(control.SoundPath, true);
                    NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);
                }
            }

            if (null != field.Shop && null != field.Shop.Control)
            {
                field.Shop.ItemShop.PageSell.SelectList.Clear();
                NFunction.NTransactionSet.NItemShop.ItemShop.ReflashTab();
            }
        }

        private static void CloseSellItemInfo()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.SellItemInfo || null == field.SellItemInfo.Control)
                return;

            field.SellItemInfo.Control.EffectStart = false;
            field.SellItemInfo.Control.Close();
        }

        private static void CloseBuyItemInfo()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.BuyItemInfo && null != field.BuyItemInfo.Control)
                field.BuyItemInfo.Control.Close();
            if (null != field.GoldLeafShopBuyPopup && null != field.GoldLeafShopBuyPopup.Control)
                field.GoldLeafShopBuyPopup.Control.BuyPopup.Close();
        }
        #endregion

        /// <summary>
        /// The warp item has been used up, so the popups that showed it close.
        /// </summary>
        public void OnSuccessWarp()
        {
            NFunction.NItemPopup.ItemPopup.CloseAll();
        }

        #region 강화
        /// <summary>
        /// Without an upgrade window (the ring event upgrade) only the bag and suit are drawn again.
        /// </summary>
        public void OnUpgradeItem(Logic.NFeature.Item item, Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight prevDefaultFlyweight)
        {
            if (null == NFunction.StarforceUpgrade.Control)
            {
                RefreshChangedItem(item);
                return;
            }
            NFunction.StarforceUpgrade.BuildUpgradeResultPopup(item, prevDefaultFlyweight);
        }

        public void OnUpgradeItemFail()
        {
            OpenUpgradeFailPopup();
        }

        /// <summary>
        /// The restore popup shows its result when its effect ends; the inventory takes the
        /// unsealed item.
        /// </summary>
        public void OnUnseal(Logic.NFeature.Item item)
        {
            if (null == NFunction.StarforceUpgrade.Control)
            {
                RefreshChangedItem(item);
                return;
            }
            NFunction.StarforceUpgrade.UpdateInventory();
        }

        public void OnInitializeItemUpgrade(Logic.NFeature.Item item)
        {
            NGameObject.NControl.StarforceUpgrade starforce = NFunction.StarforceUpgrade.Control;
            if (null == starforce)
            {
                RefreshChangedItem(item);
                return;
            }
            NFunction.StarforceUpgrade.UpdateInventory();
            NFunction.StarforceUpgrade.CloseInitializeAskPopup();
            starforce.InitializeResultPopup.gameObject.SetActive(true);
            starforce.InitializeResultPopup.OkButton.Handler = new NControl.NStarforceUpgrade.CloseInitializeResultPopup();
        }
        #endregion

        #region 창고, 가방
        /// <summary>
        /// The expansion popup closes and the storage list is built again for the new size.
        /// </summary>
        public void OnExpandStorage(Logic.NTable.NFlyweight.NStorage.Storage.Flyweight prev, Logic.NTable.NFlyweight.NStorage.Storage.Flyweight current)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.StoragePopup)
            {
                if (null != field.StoragePopup.Control)
                    field.StoragePopup.Control.StorageExpansion.gameObject.SetActive(false);
                NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Unload(field.StoragePopup);
                field.StoragePopup = null;
            }
            NFunction.Storage.ReCreate();
        }

        /// <summary>
        /// The storage is read when an NPC's storage is opened: the window opens, or is drawn again
        /// when it is open already.
        /// </summary>
        public void OnStorage()
        {
            if (null == NGameObject.NObject.Static.Instance.Field.Storage)
                NFunction.Storage.NewOpen();
            else
                NFunction.Storage.ReCreate();
        }

        /// <summary>
        /// A ticket's expansion popup that loaded before the storage was read is filled now.
        /// </summary>
        public void OnExpandStorageByTicket()
        {
            NGameObject.NObject.NField.NControl.StoragePopup popup = NGameObject.NObject.Static.Instance.Field.StoragePopup;
            if (null != popup && null != popup.Control && popup.UseStorageExpandByTicket)
                NFunction.NItemInfoPopup.NBasePopup.StorageExpandByTicketInfo.UseStorageExpandPopupSetting();
        }

        public void OnDropItem(int index)
        {
            NFunction.NItemPopup.ItemPopup.CloseAll();
        }

        public void OnExpandBag(Logic.NTable.NFlyweight.NBag.Bag.Flyweight prev, Logic.NTable.NFlyweight.NBag.Bag.Flyweight current, int totalSize)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.BagExpandPopup)
            {
                NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BagExpandPopup>.Unload(field.BagExpandPopup);
                field.BagExpandPopup = null;
            }

            if (null == field.Bag || null == field.Bag.Control)
                return;
            NFunction.NTransactionSet.Bag.ReCreate();
            field.Bag.Control.bag.ExpandButton.SetState(null != current.Next, true);
        }
        #endregion

        public void OnUseNamePlate(Logic.NTable.NFlyweight.NAgent.NameTag.Flyweight nameTag)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.PC)
                NFunction.NameTag.LoadNamePlate(field.PC);
        }

        #region 확성기, 날씨
        public void OnUseMegaphoneBanner(int itemIndex, List<string> messageList, string name, ulong appearTime, ulong walkOutTime, ulong playTime, Logic.NConfig.UserView.Info info)
        {
            NFunction.Megaphone.OpneBannerUI(itemIndex, messageList, name, appearTime, walkOutTime, playTime, info);
        }

        public void OnMegaphoneInFail(uint ErrorCode)
        {
            NFunction.Megaphone.OpenFailInUsePopup();
        }

        /// <summary>
        /// The user's own shout went out (SN_UseMegaphone), so the shout input closes; the banner
        /// follows with OnUseMegaphoneBanner.
        /// </summary>
        public void OnMegaphoneClose()
        {
            NFunction.Megaphone.CloseUI(NFunction.Megaphone.Type.normalHight);
            NFunction.Megaphone.CloseUI(NFunction.Megaphone.Type.threeLine);
            NFunction.Megaphone.CloseUI(NFunction.Megaphone.Type.megaphone);
            NFunction.Megaphone.CloseUI(NFunction.Megaphone.Type.megaphoneSubmitPopup);
            NFunction.Megaphone.CloseUI(NFunction.Megaphone.Type.megaphoneItem);
        }

        public void OnMegaphoneMessageZero()
        {
            NFunction.Megaphone.OpenMessageZeroPopup();
        }

        /// <summary>
        /// endTime is the time left to play (SN_UseWeatherEffect takes the server tick off).
        /// </summary>
        public void OnUseWeatherEffect(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, ulong endTime, string charName, string message)
        {
            NFunction.WeatherEffect.OpenWeatherEffectPlay(charName, message, endTime, itemFlyweight);
        }

        public void OnWeatherEffectFail(uint ErrorCode)
        {
            NFunction.WeatherEffect.CloseUI(NFunction.WeatherEffect.Type.InputMessage);
            NFunction.WeatherEffect.OpenUI(NFunction.WeatherEffect.Type.FailInUsePopup);
        }

        public void OnCloseWeatherEffect()
        {
            NFunction.WeatherEffect.CloseUI(NFunction.WeatherEffect.Type.InputMessage);
        }
        #endregion

        public void OnSuitClose()
        {
            if (null != NGameObject.NObject.Static.Instance.Field.Suit)
                NFunction.NTransactionSet.Bag.Close();
        }

        #region 잠재능력
        /// <summary>
        /// The appraised item leaves the bag's appraisal list; the reveal plays on the popup it was
        /// asked from.
        /// </summary>
        public void OnValuation(Logic.NFeature.Item item)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.PotentialValuation && null != field.PotentialValuation.Control && field.PotentialValuation.Valuation.SelectList.IsContains(item))
                field.PotentialValuation.Valuation.SelectItem(item);

            if (null != field.ItemPopupPotentialValuationPopup && null != field.ItemPopup)
                NFunction.NItemPopup.NInnerPopupSet.NDraw.PotentialValuationPopup.PotentialValuationEffect();
            else if (null != field.ItemInfoPopup && null != field.ItemInfoPopup.Control)
                NFunction.NTransactionSet.NPotential.Potential.Valuation(item);
        }

        public void OnValuationFail()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.PotentialValuationPopup)
            {
                NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialValuationPopup>.Unload(field.PotentialValuationPopup);
                field.PotentialValuationPopup = null;
            }
            NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(InnerPopupType.ItemPopupPotentialValuationPopup);
        }

        /// <summary>
        /// The re-roll plays on the item popup's re-roll dialog, or on the cube window.
        /// </summary>
        public void OnValuationRetry(Logic.NFeature.Item item, Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight newGradeFlyweight, bool choosable)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.ItemPopupPotentialReValuationPopup && null != field.ItemPopup)
            {
                NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(InnerPopupType.ItemPopupPotentialReValuationConfirmPopup);
                NFunction.NItemPopup.NInnerPopupSet.NDraw.PotentialReValuationPopup.PotentialReValuationEffect(item, newGradeFlyweight, choosable);
                return;
            }

            if (null != field.PotentialRevaluationPopup)
                NFunction.PotentialRetry.ConfirmPopup.Cancel();
            if (null != field.PotentialRevaluation && null != field.PotentialRevaluation.Control)
                NFunction.NTransactionSet.NPotential.Potential.Revaluation(item, newGradeFlyweight, choosable);
        }

        public void OnValuationRetryFail()
        {
            if (null != NGameObject.NObject.Static.Instance.Field.PotentialRevaluationPopup)
                NFunction.PotentialRetry.ConfirmPopup.Cancel();
            NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(InnerPopupType.ItemPopupPotentialReValuationConfirmPopup);
        }

        public void OnChoosePotential(Logic.NFeature.Item item)
        {
            RefreshChangedItem(item);
        }

        /// <summary>
        /// The choice was drawn before the reply; the item popup is drawn again from the item.
        /// </summary>
        public void OnChoosePotentialFail()
        {
            NFunction.NItemPopup.ItemPopup.Refresh(NGameObject.NObject.Static.Instance.Field.ItemPopup);
        }
        #endregion

        #region 분해
        /// <summary>
        /// The disassembly window plays its effect and then opens the result (NStatic.NUpdater.Disassemble).
        /// </summary>
        public void OnDisassemble(Dictionary<short, int> resultTree, long goldleafCount)
        {
            NGameObject.NObject.NField.NControl.DisassembleNew panel = NGameObject.NObject.Static.Instance.Field.DisassembleNew;
            if (null == panel || null == panel.Control)
            {
                NFunction.Disassemble.OpenResultPopup(resultTree, goldleafCount);
                return;
            }
            panel.ResultTree = resultTree;
            panel.GoldleafCount = goldleafCount;
            panel.state = NGameObject.NObject.NField.NControl.DisassembleNew.State.Start;
        }

        /// <summary>
        /// Base.OnAck has shown the server's error; the selection stays in the window for another
        /// try and its popups close.
        /// </summary>
        public void OnDisassembleFail()
        {
            NFunction.Disassemble.CloseWarningPopup();
            NFunction.Disassemble.CloseConfirmPopup();
        }
        #endregion

        #region 랜덤박스
        public void OnUseRandomBox(int boxType, Logic.NFeature.Item item, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, int stackCount, int specialPoint)
        {
            NFunction.RandomBox.OpenResultPopup(boxType, item, itemFlyweight, stackCount, specialPoint);
        }

        public void OnUseRandomBoxFail()
        {
            NFunction.RandomBox.OpenFailPopup();
        }
        #endregion

        #region 잠재능력 각인, 주문서
        public void OnPotentialStamp(Logic.NFeature.Item item)
        {
            NFunction.PotentialStamp.Success(item);
        }

        public void OnPotentialStampFail()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.PotentialStamp)
                return;
            NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialStamp>.Unload(field.PotentialStamp);
            field.PotentialStamp = null;
        }

        /// <summary>
        /// A failed scroll leaves the item as it was, so the scroll window just closes.
        /// </summary>
        public void OnPotentialScroll(Logic.NFeature.Item item, bool success)
        {
            if (success)
            {
                NFunction.PotentialScroll.Success(item);
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.PotentialScroll)
                return;
            NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialScroll>.Unload(field.PotentialScroll);
            field.PotentialScroll = null;
        }
        #endregion

        /// <summary>
        /// Draws a changed item again where it shows: its suit slot, the bag list and the item popup.
        /// </summary>
        private static void RefreshChangedItem(Logic.NFeature.Item item)
        {
            NFunction.Suit.UpdateSlot(item);
            NFunction.NTransactionSet.Bag.RefreshShownList();
            NFunction.NItemPopup.ItemPopup.Refresh(NGameObject.NObject.Static.Instance.Field.ItemPopup);
        }
    }
}
