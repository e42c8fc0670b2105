/*
 * Handles the replies to item use and item upgrade requests and turns each one into screen
 * changes. Success callbacks close item popups, redraw the bag, start an effect or load a result
 * popup. Fail callbacks restore the screen the request left. All state is shared through the popup
 * wrappers on NGameObject.NObject.Static.Instance.Field. A non-null wrapper means that popup is
 * already open or loading, so every Load is guarded by a null check. A result is written onto the
 * wrapper next to the Load call, and the matching LoadComplete callback copies it from the wrapper
 * onto the control.
 */
using System.Collections.Generic;
using NGameProcess.NField.NFunction;
using NUILoader = NGameProcess.NField.NFunction.NResource.NUI;
namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Item results, second half of the interface. A failed ack already shows its server message
    /// through Base.OnAck, so the Fail callbacks without a code put the screen back the way the
    /// request left it.
    /// </summary>
    public partial class GameItem
    {
        #region 잠재력 주문서
        public void OnPotentialScrollFail()
        {
            // The scroll and the item stay as they were; the scroll window closes, as after a
            // failed scroll.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.PotentialScroll)
                return;
            // Unload runs before the slot is cleared because the slot holds the only reference to
            // the window. Once the slot is null, the null checks elsewhere treat the window as
            // closed.
            NUILoader.Loader<NGameObject.NObject.NField.NControl.PotentialScroll>.Unload(field.PotentialScroll);
            field.PotentialScroll = null;
        }
        #endregion

        #region 카르마 가위 / 환생의 불꽃
        /// <summary>
        /// Forwards the item and its bag index unchanged to BindItem.PlayKarmaScissors.
        /// </summary>
        public void OnUseKarmaScissors(Logic.NFeature.Item item, int itemIndex)
        {
            BindItem.PlayKarmaScissors(item, itemIndex);
        }

        public void OnUseKarmaScissorsFail()
        {
            // The send popup locked the bind-item popup while the request was pending.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A wrapper can be set while its Control is still null, so both are checked before
            // unlocking. If either is missing, nothing needs to be restored.
            if (null != field.BindItemPopup && null != field.BindItemPopup.Control)
                field.BindItemPopup.Control.Unlock();
        }

        public void OnUseRebirthFlame(Logic.NFeature.Item item, int itemIndex)
        {
            BindItem.PlayRebirthFlame(item, itemIndex);
        }

        public void OnUseRebirthFlameFail()
        {
            // The rebirth flame uses the same bind-item popup, so its failure is handled by the
            // same unlock.
            OnUseKarmaScissorsFail();
        }
        #endregion

        #region 명품 라벨
        public void OnMasterPiece(Logic.NFeature.Item item, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Without an open master piece window, or before its control exists, the result is
            // dropped.
            if (null == field.MasterPiece || null == field.MasterPiece.Control)
                return;

            // The curtain reads the result when it is fully down and hands it to MasterPiece.OnResult.
            field.MasterPiece.ResultItem = item;
            field.MasterPiece.ItemFlyweight = itemFlyweight;
            // The state is set last, so the curtain finds ResultItem and ItemFlyweight already in
            // place by the time it is Ready.
            field.MasterPiece.Control.state = NGameObject.NControl.MasterPiece.CurtainState.Ready;
        }

        public void OnMasterPieceFail()
        {
            // The label, base and cost items are unchanged; the bag is redrawn from the entity.
            NFunction.NTransactionSet.Bag.RefreshShownList();
        }
        #endregion

        #region 텔레포트
        /// <summary>
        /// Closes the teleport popup only when it is open, then closes every item popup, whichever
        /// one started the teleport.
        /// </summary>
        public void OnUseTeleport()
        {
            if (null != NGameObject.NObject.Static.Instance.Field.ItemTeleportPopup)
                ItemTeleport.ClosePopup();
            NFunction.NItemPopup.ItemPopup.CloseAll();
        }
        #endregion

        #region 전승 / 두꺼비 망치
        public void OnTransmission(Logic.NFeature.Item item)
        {
            // The star force window plays its effect and opens the result when it ends; the item
            // popup's upgrade popup shows the result at once.
            if (null != NGameObject.NObject.Static.Instance.Field.StarforceUpgrade)
                StarforceUpgrade.StartTransmissionEffect();
            else
                StarforceUpgrade.OpenTransmissionSuccess(item);
        }

        public void OnTransmissionFail()
        {
            OpenUpgradeFailPopup();
        }

        /// <summary>
        /// Follows the same branching as OnTransmission: the star force window plays the effect,
        /// and otherwise the success popup opens directly.
        /// </summary>
        public void OnToadHammer(Logic.NFeature.Item item)
        {
            if (null != NGameObject.NObject.Static.Instance.Field.StarforceUpgrade)
                StarforceUpgrade.StartToadHammerEffect();
            else
                StarforceUpgrade.OpenToadHammerSuccess(item);
        }

        public void OnToadHammerFail()
        {
            OpenUpgradeFailPopup();
        }

        // Same choice as Base.OnAck makes for a failed upgrade: the star force window first.
        private static void OpenUpgradeFailPopup()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // When neither upgrade window is open, no fail popup is shown; the server message from
            // Base.OnAck is all the user sees.
            if (null != field.StarforceUpgrade)
                StarforceUpgrade.OpenFailPopup();
            else if (null != field.ItemPopupUpgradePopup)
                NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OpenFailPopup();
        }
        #endregion

        #region 자동 사냥 포션
        public void OnAutoHuntPotion(int beforeStamina, int afterStamina)
        {
            // The auto hunt time on the main interface follows the account each frame; the potion's
            // item popup closes.
            NFunction.NItemPopup.ItemPopup.CloseAll();
        }

        /// <summary>
        /// The error code is passed unchanged to FailMessage.
        /// </summary>
        public void OnAutoHuntPotionFail(uint errorCode)
        {
            NotifyServerMessage.FailMessage(errorCode);
        }
        #endregion

        #region 가챠
        public void OnGacha(List<Logic.NFeature.Item> listItem)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The confirm popup closes and the free draw time is updated even when no result popup
            // is loaded, so these steps come before the guard.
            Gacha.CloseConfirmPopup();
            Gacha.UpdateFreeTime();
            // The result popup plays the one or ten draw of the open shop.
            if (null == field.Gacha || null != field.GachaResultPopup)
                return;

            // Load hands back the wrapper, which is stored at once so later guards see it. The
            // drawn items are kept on the wrapper for LoadCompleteGachaResult.
            field.GachaResultPopup = NUILoader.Loader<NGameObject.NObject.NField.NControl.NGacha.GachaResultPopup>.Load(LoadCompleteGachaResult);
            field.GachaResultPopup.listItem = listItem;
        }

        private static void LoadCompleteGachaResult(NGameObject.NObject.NField.NControl.NGacha.GachaResultPopup objectControl)
        {
            NGameObject.NControl.NGacha.GachaResultPopup control = objectControl.Control;
            // The items are copied from the wrapper to the control, which plays them.
            control.listItem = objectControl.listItem;
            control.ButtonConfirm.Handler = new NHandler.NControl.NGacha.NResult.Confirm();
            control.ButtonRetry.Handler = new NHandler.NControl.NGacha.NResult.Retry();
            // The crystal label shows the account cash as read at load time.
            control.Cristal.SetText(Logic.Static.Entity.Account.Cash);
            control.Enable(true);
        }

        public void OnGachaFail()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The confirm popup always closes. A fail popup is loaded only if none is open yet, so
            // repeated failures show one popup.
            Gacha.CloseConfirmPopup();
            if (null != field.GachaFailPopup)
                return;

            field.GachaFailPopup = NUILoader.Loader<NGameObject.NObject.NField.NControl.NGacha.GachaFailPopup>.Load(LoadCompleteGachaFail);
        }

        private static void LoadCompleteGachaFail(NGameObject.NObject.NField.NControl.NGacha.GachaFailPopup objectControl)
        {
            // The fail popup has only a confirm button. It is wired here and then enabled.
            objectControl.Control.ButtonConfirm.Handler = new NHandler.NControl.NGoodsShop.NGacha.NFail.Confirm();
            objectControl.Control.Enable(true);
        }
        #endregion

        #region 티켓 / 버프 포션
        public void OnUseTicket(Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType type, int ticketCount)
        {
            // The held tickets come with SN_UpdateTicket and the dungeon replies; the ticket's item
            // popup closes.
            NFunction.NItemPopup.ItemPopup.CloseAll();
        }

        public void OnUseBuffPotionFail(uint ErrorCode)
        {
            // The error code is passed unchanged to FailMessage.
            NotifyServerMessage.FailMessage(ErrorCode);
        }
        #endregion

        #region 닉네임 변경
        public void OnNicknameChange()
        {
            // The change window closes first. Only then is the complete popup loaded, at most
            // once.
            NicknameChange.Close();
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.NicknameChangeCompletePopup)
                return;

            field.NicknameChangeCompletePopup = NUILoader.Loader<NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeCompletePopup>.Load(LoadCompleteNicknameComplete);
        }

        private static void LoadCompleteNicknameComplete(NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeCompletePopup objectControl)
        {
            var control = objectControl.Control;
            // The new name is read from the player's CharName at the moment the popup finishes
            // loading.
            control.NewNickname.SetText(Logic.Static.Entity.User.Property.Player.CharName, false);
            control.ConfirmButton.Handler = new NHandler.NControl.NNicknameChange.NComplete.Confirm();
            control.Enable(true);
        }

        public void OnNicknameChangeFail(uint ErrorCode)
        {
            NicknameChange.CloseConfirmPopup();
            // Before the configured days since the last change have passed, the fail popup tells
            // when the name can be changed; any other refusal has its server message from
            // Base.OnAck only.
            if (System.DateTime.Now >= NicknameChangeableDate())
                return;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A fail popup that is already open is left as it is.
            if (null != field.NicknameChangeFailPopup)
                return;

            field.NicknameChangeFailPopup = NUILoader.Loader<NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeFailPopup>.Load(LoadCompleteNicknameFail);
        }

        private static System.DateTime NicknameChangeableDate()
        {
            // The last change time plus the configured days. With a NicknameChangeDay of 30 and a
            // last change at 10:00, the name can be changed again thirty days later at 10:00.
            return Logic.Static.Entity.User.Property.TimeRecord.NicknameChangeTime.AddDays(Logic.NConfig.Static.NService.InitTime.NicknameChangeDay);
        }

        private static void LoadCompleteNicknameFail(NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeFailPopup objectControl)
        {
            var control = objectControl.Control;
            // Shown as year-month-day with the 24-hour time to the minute, computed again from the
            // same record as the check in OnNicknameChangeFail.
            control.ChangeableDate.SetText(NicknameChangeableDate().ToString("yyyy-MM-dd HH:mm"), false);
            control.ConfirmButton.Handler = new NHandler.NControl.NNicknameChange.NFail.Confirm();
            control.Enable(true);
        }
        #endregion

        #region 상자 / 창고
        public void OnOpenBoxPackage()
        {
            // The box popup stayed open for the result (UseSuccessPopup); it closes now.
            BoxInfoPopup.Close();
        }

        public void OnOpenBoxChoice()
        {
            // A choice box closes its box popup just as a package box does.
            BoxInfoPopup.Close();
        }

        public void OnMoveFromBagToStorageMultiple()
        {
            // Both move directions redraw through the same RefreshStorage.
            RefreshStorage();
        }

        public void OnMoveFromStorageToBagMultiple()
        {
            RefreshStorage();
        }

        // The moved items leave the selection; both lists and the slot counts are redrawn.
        private static void RefreshStorage()
        {
            // With no storage window open, there is no selection or slot display to update.
            if (null == NGameObject.NObject.Static.Instance.Field.Storage)
                return;
            Storage.ClearSelectList();
            Storage.UpdateSlotInfo();
        }
        #endregion

        #region 기타 소비 아이템
        public void OnUseAddCharSlot()
        {
            // Using the slot ticket closes the item popup it was used from.
            NFunction.NItemPopup.ItemPopup.CloseAll();
        }

        public void OnUseRandomMoneySuccess(int itemNo, long addMoney)
        {
            NFunction.NItemPopup.ItemPopup.CloseAll();
            // The item popups close and the bag list is redrawn from the entity, so the used item
            // and the new money show.
            NFunction.NTransactionSet.Bag.RefreshShownList();
        }

        public void OnUseRandomMoneyFail(long min, long max, long bagMax)
        {
            // The money could overflow the bag's cap.
            NFunction.NUI.SystemMessage.Notify("Bag_LackMoneySpace");
        }

        public void OnPetPeriodExtension(Logic.NFeature.Item item)
        {
            // Closes the extension popup, then redraws the pet deck slots and the bag so the new
            // period shows in both.
            ItemPetPeriodExtension.ClosePopup();
            Pet.ResetPetDeckSlot();
            NFunction.NTransactionSet.Bag.RefreshShownList();
        }

        public void OnUseExpandStorageTicketMessage()
        {
            // The ticket was used from its item popup, which closes; OnExpandStorage follows with
            // the new size and closes the expansion popup.
            NFunction.NItemPopup.ItemPopup.CloseAll();
        }

        public void OnUseExpandBagTicketMessage()
        {
            // As for the storage: OnExpandBag follows and redraws the bag.
            NFunction.NItemPopup.ItemPopup.CloseAll();
        }
        #endregion

        #region 보석 합성 / 변환
        public void OnJewelCombineResult(Logic.NFeature.Item item, bool isSuccess)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The confirm popup closes in every case. The result popup loads only while the
            // combine window is open and no result popup exists yet.
            JewelCombine.CloseConfirmPopup();
            if (null == field.JewelCombine || null != field.JewelCombineResultPopup)
                return;

            field.JewelCombineResultPopup = NUILoader.Loader<NGameObject.NObject.NField.NControl.JewelCombineResultPopup>.Load(LoadCompleteJewelCombineResult);
            // The result and the success flag are kept on the wrapper.
            // LoadCompleteJewelCombineResult reads them from there.
            field.JewelCombineResultPopup.ResultItem = item;
            field.JewelCombineResultPopup.IsSuccess = isSuccess;
        }

        // The effect shows the three jewels that went in, then the result; the combine slots are
        // emptied and the bag counts taken again.
        private static void LoadCompleteJewelCombineResult(NGameObject.NObject.NField.NControl.JewelCombineResultPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            var combine = field.JewelCombine;
            var control = objectControl.Control;
            // The icons are taken from the combine slots before RevertJewelCombineUI empties them;
            // calling it first would leave the effect without its jewels.
            SetIcon(control.EffectBaseSprite, combine.BaseSlotItem);
            SetIcon(control.EffectMaterial1Sprite, combine.MaterialSlot1Item);
            SetIcon(control.EffectMaterial2Sprite, combine.MaterialSlot2Item);
            // Without a result item, the result sprite and labels are left untouched.
            if (null != objectControl.ResultItem)
                JewelCombine.Show(objectControl.ResultItem, control.JewelCombineResultItemSprite, control.JewelCombineResultItemLabel, control.JewelCombineResultOptionLabel);
            // The fail message is shown only when IsSuccess is false.
            control.ResultFailMessageLabel.SetActive(false == objectControl.IsSuccess);
            control.JewelCombineResultButton.Handler = new NHandler.NControl.NJewelCombine.JewelResultPopupButton();
            control.JewelCombineResultXButton.Handler = new NHandler.NControl.NJewelCombine.JewelResultPopupButton();
            // isPopupLoadComplete is set before Enable, so the control is marked loaded once it is
            // visible.
            control.isPopupLoadComplete = true;
            control.Enable(true);

            JewelCombine.RevertJewelCombineUI();
            // The stack counts are taken again because the jewels that went in have left the bag.
            JewelCombine.SetStackCountDic();
            NFunction.NTransactionSet.Bag.RefreshShownList();
        }

        public void OnJewelTransformResult(Logic.NFeature.Item item)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Follows the same guard as the combine result: the confirm popup always closes, and
            // the popup loads once, only while the transform window is open.
            JewelTransform.CloseConfirmPopup();
            if (null == field.JewelTransform || null != field.JewelTransformResultPopup)
                return;

            field.JewelTransformResultPopup = NUILoader.Loader<NGameObject.NObject.NField.NControl.JewelTransformResultPopup>.Load(LoadCompleteJewelTransformResult);
            field.JewelTransformResultPopup.ResultItem = item;
        }

        private static void LoadCompleteJewelTransformResult(NGameObject.NObject.NField.NControl.JewelTransformResultPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            var transform = field.JewelTransform;
            var control = objectControl.Control;
            // The three material icons are read before the slots are cleared.
            SetIcon(control.EffectMaterial1Sprite, transform.MaterialSlot1Item);
            SetIcon(control.EffectMaterial2Sprite, transform.MaterialSlot2Item);
            SetIcon(control.EffectMaterial3Sprite, transform.MaterialSlot3Item);
            if (null != objectControl.ResultItem)
                JewelCombine.Show(objectControl.ResultItem, control.JewelTransformResultItemSprite, control.JewelTransformResultItemLabel, control.JewelTransformResultOptionLabel);
            control.JewelTransformResultButton.Handler = new NHandler.NControl.NJewelTransform.JewelTransformResultPopupButton();
            control.JewelTransformResultXButton.Handler = new NHandler.NControl.NJewelTransform.JewelTransformResultPopupButton();
            control.isPopupLoadComplete = true;
            control.Enable(true);

            // The transform slots are cleared here explicitly, after their icons were read and
            // before the window is reverted.
            transform.MaterialSlot1Item = transform.MaterialSlot2Item = transform.MaterialSlot3Item = null;
            JewelTransform.RevertJewelTransform();
            JewelTransform.SetStackCountDic();
            NFunction.NTransactionSet.Bag.RefreshShownList();
        }

        private static void SetIcon(UIBase.NComponent.CUISprite sprite, Logic.NFeature.Item item)
        {
            // An empty slot leaves its sprite unchanged.
            if (null == item)
                return;
            // The icon name comes from the client flyweight paired with the item's base flyweight.
            var flyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            sprite.SetSprite(flyweight.IconName, false);
        }
        #endregion

        #region 보석 장착
        public void OnJewelAttach(byte page, byte offset)
        {
            Jewel.CloseJewelChangePopup();
            // Only the page given in the reply is redrawn. The bag is redrawn because the jewel
            // left it.
            Jewel.ResetJewelDeckPage(page);
            NFunction.NTransactionSet.Bag.RefreshShownList();
        }

        public void OnJewelAttachFail()
        {
            // The deck is unchanged; the slots go back to taking jewels off.
            Jewel.CloseJewelAttach();
            // Without a page argument, the focused page is redrawn.
            Jewel.ResetJewelDeckPage();
        }

        public void OnJewelDetach(byte page, byte offset)
        {
            Jewel.CloseJewelDetachPopup();
            // The detached jewel goes back to the bag, so the bag is redrawn after its page.
            Jewel.ResetJewelDeckPage(page);
            NFunction.NTransactionSet.Bag.RefreshShownList();
        }

        public void OnJewelDetachFail()
        {
            // Like the attach failure, the detach popup closes and the focused page is redrawn
            // from the unchanged deck.
            Jewel.CloseJewelDetachPopup();
            Jewel.ResetJewelDeckPage();
        }

        public void OnJewelUsepageUpdate(int page)
        {
            // -1: no page in use; the focused page is redrawn either way.
            Jewel.ResetJewelDeckPage();
        }

        public void OnUpdateJewelDeckPageCount()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The page expansion window closes only when it is open. The slot is cleared after
            // Unload so the window counts as closed.
            if (null != field.JewelPageExpand)
            {
                NUILoader.Loader<NGameObject.NObject.NField.NControl.JewelPageExpand>.Unload(field.JewelPageExpand);
                field.JewelPageExpand = null;
            }
            // The focused page is redrawn so the new page count shows.
            Jewel.ResetJewelDeckPage();
        }
        #endregion

        #region 직접 강화 / 단계 강화 / 이노센트
        public void OnDirectUpgradeItem(int count)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Without an open popup, its control or a target item, there is nothing to animate.
            if (null == field.DirectUpgradePopup || null == field.DirectUpgradePopup.Control || null == field.DirectUpgradePopup.targetItem)
                return;

            // The confirm view plays its effect, then shows the result from the old level to the new.
            NFunction.NDirectUpgrade.Common.StartAnimation_Confirm(field.DirectUpgradePopup.targetItem.Equip.Count, count);
        }

        public void OnDirectUpgradeItemFail()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The popup returns to item selection so another item can be picked.
            if (null != field.DirectUpgradePopup && null != field.DirectUpgradePopup.Control)
                NFunction.NDirectUpgrade.Common.SetPopup_SelectItem();
        }

        public void OnStepUpgradeItem(int count)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.StepUpgradePopup || null == field.StepUpgradePopup.Control || null == field.StepUpgradePopup.targetItem)
                return;

            // Follows the same pattern as the direct upgrade: a target at 3 with a reply count of
            // 4 animates from 3 to 4.
            StepUpgrade.StartConfirmAnimation(field.StepUpgradePopup.targetItem.Equip.Count, count);
        }

        public void OnStepUpgradeItemFail()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The popup returns to item selection only while the step upgrade popup and its
            // control exist.
            if (null != field.StepUpgradePopup && null != field.StepUpgradePopup.Control)
                StepUpgrade.SetSelectItemPopup();
        }

        public void OnInocentItem(int changeCount)
        {
            // The reply has rebuilt the target's options; the popup shows its result view.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.InocentItemPopup && null != field.InocentItemPopup.Control)
                field.InocentItemPopup.Control.PopupEnable(NGameObject.NControl.InocentItemPopup.Type.Result);
        }

        public void OnInocentItemFail()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Returns the innocent popup to item selection, under the same guard as the success
            // case.
            if (null != field.InocentItemPopup && null != field.InocentItemPopup.Control)
                NFunction.NInocentItem.Common.SetPopup_SelectItem();
        }
        #endregion

        #region 황금 사과
        public void OnBuyGoldApple(List<int> indexList)
        {
            // One apple shows the single result, more the ten result.
            NGameObject.NObject.NField.NControl.GoldApplePopup popup = NGameObject.NObject.Static.Instance.Field.GoldApplePopup;
            // The result is shown only in a loaded gold apple popup. Otherwise it is dropped.
            if (null == popup || null == popup.Control)
                return;

            // The chosen indices go unchanged to ShowResult, which picks the single or ten view.
            NGameProcess.NField.NFunction.GoldApplePopup.ShowResult(indexList);
        }
        #endregion
    }
}
