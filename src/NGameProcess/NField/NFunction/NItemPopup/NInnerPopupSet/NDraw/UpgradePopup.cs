/*
 * Runs the upgrade window for the item in the item popup, delegating the window logic to
 * StarforceUpgrade through the shared SelectedItem. After every tab build by StarforceUpgrade,
 * this class binds its own handlers onto the tab buttons. The transmission and toad hammer flows
 * each go through an item select window, a pick, a confirm popup, a send, and finally a result
 * popup. Each of these windows has its own Field slot, which is null while it is closed and guards
 * against a second open. Most methods read Field.ItemPopupUpgradePopup.Control without a check, so
 * they assume the upgrade window is loaded.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject;
    using NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup;
    using NResource.NUI;
    using Handler = NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup;

    /// <summary>
    /// Upgrade, transmission and toad hammer for the item popup's item. Its control is the star
    /// force window, so the window's logic is StarforceUpgrade's (which works on whichever of the
    /// two is open); this binds the popup's own handlers and runs its own select, confirm and
    /// result popups.
    /// </summary>
    public class UpgradePopup : IDrawInnerPopup
    {
        /// <summary>
        /// The item being upgraded, shared with StarforceUpgrade, whose logic reads it.
        /// </summary>
        public static Logic.NFeature.Item SelectedItem
        {
            get { return StarforceUpgrade.SelectedItem; }
            set { StarforceUpgrade.SelectedItem = value; }
        }

        /// <summary>
        /// Only an equip item with upgrade data opens the popup (as in StarforceUpgrade.OpenMenu).
        /// </summary>
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // Opening again while the window exists changes nothing.
            if (field.ItemPopupUpgradePopup != null)
            {
                return;
            }

            Logic.NFeature.Item item = info.ItemFeature;
            // The checks run before any state changes, so a rejected item leaves SelectedItem as
            // it was.
            if (item == null || item.Equip == null || item.Base.Flyweight.Equip.Upgrade.Null || item.Equip.DefaultFlyweight == null)
            {
                return;
            }

            // SelectedItem is set before the load because LoadComplete reads
            // SelectedItem.Equip.IsSealed.
            SelectedItem = item;
            field.ItemPopupUpgradePopup = Loader<NGameObject.NObject.NField.NControl.ItemPopupUpgradePopup>.Load(LoadComplete);
        }

        /// <summary>
        /// The inventory refresh reads SelectedItem, so it runs before the item is cleared.
        /// </summary>
        public void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // Before the load completes, Close returns and SelectedItem stays set.
            if (field.ItemPopupUpgradePopup == null || null == field.ItemPopupUpgradePopup.Control)
            {
                return;
            }

            StarforceUpgrade.UpdateInventory();
            Loader<NGameObject.NObject.NField.NControl.ItemPopupUpgradePopup>.Unload(field.ItemPopupUpgradePopup);
            // The slot is emptied so that Open can load again.
            field.ItemPopupUpgradePopup = null;
            SelectedItem = null;
        }

        void LoadComplete(NGameObject.NObject.NField.NControl.ItemPopupUpgradePopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The callback has to belong to the object Open stored.
            Swift.Infra.Trace.Assert(ReferenceEquals(objectControl, field.ItemPopupUpgradePopup));

            // Every popup starts hidden, and each button gets this popup's handler.
            NGameObject.NControl.ItemPopupUpgradePopup popup = objectControl.Control;
            popup.Enable(true);
            popup.UpgradeTab.gameObject.SetActive(false);
            popup.FailPopup.gameObject.SetActive(false);
            popup.UpgradeAskPopup.gameObject.SetActive(false);
            popup.UpgradeNoticePopup.gameObject.SetActive(false);
            popup.UpgradeResultPopup.gameObject.SetActive(false);
            popup.UpgradeMiniGamePopup.gameObject.SetActive(false);

            // The FailPopup's OK button also uses CloseMenu.
            popup.CloseButton.Handler = new Handler.CloseMenu();
            popup.ButtonUpgradeTab.Handler = new Handler.ButtonUpgradeTab();
            popup.ButtonToadhammerTab.Handler = new Handler.ButtonToadHammerTab();
            popup.ButtonTransmissionTab.Handler = new Handler.ButtonTransmissionTab();

            popup.UpgradeTab.UpgradeEnableButton.Handler = new Handler.OpenUpgradeAskPopup();
            popup.UpgradeTab.Starcatch.Button.Handler = new Handler.SelectStarCatch();
            popup.UpgradeTab.Luckyday.Button.Handler = new Handler.SelectLuckyDay();
            popup.UpgradeTab.Safety.Button.Handler = new Handler.SelectSafety();
            popup.UpgradeTab.Protect.Button.Handler = new Handler.SelectProtect();

            popup.UpgradeNoticePopup.OkButton.Handler = new Handler.CloseUpgradeNoticePopup();
            popup.UpgradeAskPopup.ConfirmButton.Handler = new Handler.ConfirmUpgradeAsk();
            popup.UpgradeAskPopup.CancelButton.Handler = new Handler.CancelUpgradeAsk();
            popup.UpgradeMiniGamePopup.StopEnableButton.Handler = new Handler.StopUpgradeMiniGame();
            popup.UpgradeResultPopup.OkButton.Handler = new Handler.CloseUpgradeResultPopup();
            popup.FailPopup.OkButton.Handler = new Handler.CloseMenu();

            // A sealed item can no longer be upgraded, so it opens on the transmission tab.
            SelectMenuTab(SelectedItem.Equip.IsSealed ? NGameObject.NControl.ItemPopupUpgradePopup.ETab.Transmission : NGameObject.NControl.ItemPopupUpgradePopup.ETab.Upgrade);
        }

        /// <summary>
        /// StarforceUpgrade builds the tab; its send and select buttons then get this popup's
        /// handlers.
        /// </summary>
        public static void SelectMenuTab(NGameObject.NControl.ItemPopupUpgradePopup.ETab tab)
        {
            // The cast keeps the numeric value, so each member of ItemPopupUpgradePopup.ETab must
            // equal the StarforceUpgrade.ETab member it stands for.
            StarforceUpgrade.SelectMenuTab((NGameObject.NControl.StarforceUpgrade.ETab)tab);
            BindTabHandlers();
        }

        static void BindTabHandlers()
        {
            // This dereferences the upgrade window's slot directly, so it may only be called while
            // the window is loaded.
            NGameObject.NControl.ItemPopupUpgradePopup popup = NGameObject.NObject.Static.Instance.Field.ItemPopupUpgradePopup.Control;
            popup.TransmissionTab.ButtonItemSelect.Handler = new Handler.NTransmission.ItemSelect();
            popup.TransmissionTab.ButtonTransmission.Handler = new Handler.NTransmission.Transmission();
            popup.ToadHammerTab.ButtonItemSelect.Handler = new Handler.NToadHammer.ItemSelect();
            popup.ToadHammerTab.ButtonTransmission.Handler = new Handler.NToadHammer.ToadHammer();
        }

        /// <summary>
        /// The handlers call these one-line methods, which forward unchanged to StarforceUpgrade.
        /// </summary>
        public static void OpenUpgradeNoticePopup(ulong lackMethoValue, int lackScrollValue) { StarforceUpgrade.OpenUpgradeNoticePopup(lackMethoValue, lackScrollValue); }
        public static void CloseUpgradeNoticePopup() { StarforceUpgrade.CloseUpgradeNoticePopup(); }
        public static void OpenUpgradeAskPopup(ulong methoValue, int scrollCount) { StarforceUpgrade.OpenUpgradeAskPopup(methoValue, scrollCount); }
        public static void CloseUpgradeAskPopup() { StarforceUpgrade.CloseUpgradeAskPopup(); }
        public static void OpenUpgradeMiniGamePopup() { StarforceUpgrade.OpenUpgradeMiniGamePopup(); }
        public static void OnStarCatchSelected() { StarforceUpgrade.OnStarCatchSelected(); }
        public static void OnLuckyDaySelected() { StarforceUpgrade.OnLuckyDaySelected(); }
        public static void OnSafetySelected() { StarforceUpgrade.OnSafetySelected(); }
        public static void OnProtectSelected() { StarforceUpgrade.OnProtectSelected(); }

        /// <summary>
        /// A sealed item goes on to the transmission tab, whose buttons are bound again.
        /// </summary>
        public static void CloseUpgradeResultPopup()
        {
            // The handlers are bound again after StarforceUpgrade has finished with the result
            // popup.
            StarforceUpgrade.CloseUpgradeResultPopup();
            BindTabHandlers();
        }

        public static void OpenFailPopup()
        {
            // This shows the fail popup that LoadComplete hid; its OK button closes the whole
            // menu.
            NGameObject.NObject.Static.Instance.Field.ItemPopupUpgradePopup.Control.FailPopup.gameObject.SetActive(true);
        }

        #region Transmission
        public static void OpenTransmissionItemSelect()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.UpgradeTransmissionItemSelect != null)
            {
                return;
            }
            // LoadCompleteTransmissionItemSelect fills the window once it has loaded.
            field.UpgradeTransmissionItemSelect = Loader<UpgradeTransmissionItemSelect>.Load(LoadCompleteTransmissionItemSelect);
        }

        static void LoadCompleteTransmissionItemSelect(UpgradeTransmissionItemSelect objectControl)
        {
            Swift.Infra.Trace.Assert(objectControl == NGameObject.NObject.Static.Instance.Field.UpgradeTransmissionItemSelect);
            NGameObject.NControl.NItemPopupUpgradePopup.NTransmission.UpgradeTransmissionItemSelect control = objectControl.Control;
            control.CloseButton.Handler = new Handler.NTransmission.NItemSelect.Close();
            control.Enable(true);

            // StarforceUpgrade calls this lambda once per candidate, passing the item and whether
            // it is worn.
            StarforceUpgrade.ListTransmissionItems((logicItem, isEquipped) =>
            {
                var listItem = control.List.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NItemPopupUpgradePopup.NTransmission.UpgradeTransmissionListItem;
                listItem.LogicItem = logicItem;
                listItem.ButtonItemInfo.Handler = new Handler.NTransmission.NItemSelect.ItemInfo();
                listItem.ButtonSelect.Handler = new Handler.NTransmission.NItemSelect.Select();
                SetListItem(logicItem, isEquipped, listItem.ItemName, listItem.Icon, listItem.IsEquiped);

                // A potential grade missing from the table leaves the star and grade icons unset.
                if (logicItem.Base.Flyweight.Equip.Potential.Null == false)
                {
                    var potentialGradeFlyweight = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer[logicItem.Equip.GetPotentialGrade()];
                    if (potentialGradeFlyweight == null)
                    {
                        // This return ends only this lambda call, and the row already added stays
                        // in the list.
                        return;
                    }
                    listItem.ItemPotential.SetSprite(potentialGradeFlyweight.BagIconName, false);
                }
                SetListItemGrade(logicItem, listItem.Upgrade, listItem.ItemUpgrade, listItem.ItemGrade);
            });

            // If StarforceUpgrade offers no candidates, the empty-list text is shown.
            if (control.List.Count == 0)
            {
                control.DescEmpty.Enable();
            }
        }

        /// <summary>
        /// The select window is unloaded before the pressed row is read; with no row nothing
        /// changes.
        /// </summary>
        public static void SelectTransmissionItem()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The window is unloaded and its slot emptied before the pick is read.
            Loader<UpgradeTransmissionItemSelect>.Unload(field.UpgradeTransmissionItemSelect);
            field.UpgradeTransmissionItemSelect = null;

            UIBase.NComponent.CUIButton selectedButton = UIBase.NComponent.Static.Instance.Temp;
            if (null == selectedButton)
            {
                return;
            }
            // The picked item is taken from the UpgradeTransmissionListItem on the button held in
            // Temp.
            StarforceUpgrade.SelectTransmissionItem(selectedButton.GetComponent<NGameObject.NControl.NItemPopupUpgradePopup.NTransmission.UpgradeTransmissionListItem>().LogicItem);
        }

        /// <summary>
        /// The send button's Basic state means no target is chosen yet.
        /// </summary>
        public static void OpenTransmissionConfirmPopup()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // While the send button shows its Basic state, only a notice is shown and no popup
            // opens.
            if (field.ItemPopupUpgradePopup.Control.TransmissionTab.ButtonTransmission.Basic.activeSelf)
            {
                NUI.SystemMessage.Notify("Transmission_Button_Not_Ready");
                return;
            }
            // The double-open guard comes after the readiness check, so an unready tab always gets
            // the notice.
            if (field.UpgradeTransmissionConfirmPopup != null)
            {
                return;
            }
            field.UpgradeTransmissionConfirmPopup = Loader<UpgradeTransmissionConfirmPopup>.Load(objectControl =>
            {
                objectControl.Control.ButtonConfirm.Handler = new Handler.NTransmission.NConfirm.Confirm();
                objectControl.Control.ButtonCancel.Handler = new Handler.NTransmission.NConfirm.Cancel();
                objectControl.Control.Enable(true);
            });
        }

        public static void SendTransmission()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The confirm popup is closed before sending, and the send uses the tab's
            // destroyedItem and transmissionItem numbers.
            Loader<UpgradeTransmissionConfirmPopup>.Unload(field.UpgradeTransmissionConfirmPopup);
            field.UpgradeTransmissionConfirmPopup = null;

            NGameObject.NControl.NStarforceUpgrade.TransmissionTab tab = field.ItemPopupUpgradePopup.Control.TransmissionTab;
            Logic.NPerform.NGame.NItem.QA_Transmission.Send(tab.destroyedItem.Base.ItemNo, tab.transmissionItem.Base.ItemNo);
        }

        /// <summary>
        /// Item is kept on the popup object; its confirm handler reads it back.
        /// </summary>
        public static void OpenTransmissionSuccess(Logic.NFeature.Item item)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            field.UpgradeTransmissionResultPopup = Loader<UpgradeTransmissionResultPopup>.Load(objectControl =>
            {
                // The lambda reads objectControl.Item, which is set below once Load has returned,
                // and both icons use that item's icon.
                var flyweight = objectControl.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                objectControl.Control.ButtonConfirm.Handler = new Handler.NTransmission.NResult.Confirm();
                objectControl.Control.IconFrom.SetSpriteCustomSize(flyweight.IconName, 2);
                objectControl.Control.IconTo.SetSpriteCustomSize(flyweight.IconName, 2);
                objectControl.Control.Enable(true);
            });
            // The result's confirm handler reads this Item back.
            field.UpgradeTransmissionResultPopup.Item = item;
        }
        #endregion

        #region ToadHammer
        public static void OpenToadHammerItemSelect()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.UpgradeToadHammerItemSelect != null)
            {
                return;
            }
            // LoadCompleteToadHammerItemSelect fills the window once it has loaded.
            field.UpgradeToadHammerItemSelect = Loader<UpgradeToadHammerItemSelect>.Load(LoadCompleteToadHammerItemSelect);
        }

        static void LoadCompleteToadHammerItemSelect(UpgradeToadHammerItemSelect objectControl)
        {
            Swift.Infra.Trace.Assert(objectControl == NGameObject.NObject.Static.Instance.Field.UpgradeToadHammerItemSelect);
            NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer.UpgradeToadHammerItemSelect control = objectControl.Control;
            control.CloseButton.Handler = new Handler.NToadHammer.NItemSelect.Close();
            control.Enable(true);

            StarforceUpgrade.ListToadHammerItems((logicItem, isEquipped) =>
            {
                // Rows whose potential grade has no table entry are left out.
                Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight potentialGradeFlyweight = null;
                // Unlike the transmission list, this lookup uses TryGetValue with a ushort key and
                // skips the row before it is added, so no partial row is left behind.
                Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer.TryGetValue((ushort)logicItem.Equip.GetPotentialGrade(), out potentialGradeFlyweight);
                if (potentialGradeFlyweight == null)
                {
                    return;
                }

                var listItem = control.List.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer.UpgradeToadHammerListItem;
                listItem.LogicItem = logicItem;
                listItem.ButtonItemInfo.Handler = new Handler.NToadHammer.NItemSelect.ItemInfo();
                listItem.ButtonSelect.Handler = new Handler.NToadHammer.NItemSelect.Select();
                // The level shown is the table level, prefixed with "Lv.".
                listItem.ItemLevel.SetText("Lv." + logicItem.Base.Flyweight.Equip.Level);
                SetListItem(logicItem, isEquipped, listItem.ItemName, listItem.Icon, listItem.IsEquiped);
                listItem.ItemPotential.SetSprite(potentialGradeFlyweight.BagIconName, false);
                SetListItemGrade(logicItem, listItem.Upgrade, listItem.ItemUpgrade, listItem.ItemGrade);
            });

            // With no rows, the empty-list text is shown.
            if (control.List.Count == 0)
            {
                control.DescEmpty.Enable();
            }
        }

        public static void SelectToadHammerItem()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The select window is closed before Temp is read, just as in the transmission flow.
            Loader<UpgradeToadHammerItemSelect>.Unload(field.UpgradeToadHammerItemSelect);
            field.UpgradeToadHammerItemSelect = null;

            UIBase.NComponent.CUIButton selectedButton = UIBase.NComponent.Static.Instance.Temp;
            if (null == selectedButton)
            {
                return;
            }
            // A pick replaces the tab's choice through StarforceUpgrade.
            StarforceUpgrade.SelectToadHammerItem(selectedButton.GetComponent<NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer.UpgradeToadHammerListItem>().LogicItem);
        }

        public static void OpenToadHammerConfirmPopup()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // A Basic-state button means the pair is not ready, so a notice is shown and nothing
            // opens.
            if (field.ItemPopupUpgradePopup.Control.ToadHammerTab.ButtonTransmission.Basic.activeSelf)
            {
                NUI.SystemMessage.Notify("ToadHammer_Button_Not_Ready");
                return;
            }
            if (field.UpgradeToadHammerConfirmPopup != null)
            {
                return;
            }
            field.UpgradeToadHammerConfirmPopup = Loader<UpgradeToadHammerConfirmPopup>.Load(objectControl =>
            {
                objectControl.Control.ButtonConfirm.Handler = new Handler.NToadHammer.NConfirm.Confirm();
                objectControl.Control.ButtonCancel.Handler = new Handler.NToadHammer.NConfirm.Cancel();
                objectControl.Control.Enable(true);
            });
        }

        public static void SendToadHammer()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The confirm popup is unloaded before the send, which uses the tab's SrcItem and
            // DstItem numbers.
            Loader<UpgradeToadHammerConfirmPopup>.Unload(field.UpgradeToadHammerConfirmPopup);
            field.UpgradeToadHammerConfirmPopup = null;

            NGameObject.NControl.NStarforceUpgrade.ToadHammerTab tab = field.ItemPopupUpgradePopup.Control.ToadHammerTab;
            Logic.NPerform.NGame.NItem.QA_ToadHammer.Send(tab.SrcItem.Base.ItemNo, tab.DstItem.Base.ItemNo);
        }

        /// <summary>
        /// The "from" icon is the one saved when the tab was built; the "to" icon is the returned
        /// item's.
        /// </summary>
        public static void OpenToadHammerSuccess(Logic.NFeature.Item item)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The source's removal closes its item popup and this window with it, so the icon is read now.
            string iconFromName = field.ItemPopupUpgradePopup.Control.ToadHammerTab.IconFromName;
            // Unlike the transmission result, the lambda uses the captured item and the saved icon
            // name.
            field.UpgradeToadHammerResultPopup = Loader<UpgradeToadHammerResultPopup>.Load(objectControl =>
            {
                var flyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                objectControl.Control.ButtonConfirm.Handler = new Handler.NToadHammer.NResult.Confirm();
                objectControl.Control.IconFrom.SetSpriteCustomSize(iconFromName, 2);
                objectControl.Control.IconTo.SetSpriteCustomSize(flyweight.IconName, 2);
                objectControl.Control.Enable(true);
            });
            // ConfirmToadHammerSuccess reads this Item back.
            field.UpgradeToadHammerResultPopup.Item = item;
        }

        public static void ConfirmToadHammerSuccess()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The item is read before the unload, because the slot is emptied straight after.
            Logic.NFeature.Item item = field.UpgradeToadHammerResultPopup.Item;
            Loader<UpgradeToadHammerResultPopup>.Unload(field.UpgradeToadHammerResultPopup);
            field.UpgradeToadHammerResultPopup = null;
            // If the upgrade window has already closed, only the result window goes away.
            if (null != field.ItemPopupUpgradePopup)
                StarforceUpgrade.ConfirmToadHammerSuccess(item);
        }
        #endregion

        /// <summary>
        /// Fills a candidate row's name, icon and worn mark as StarforceUpgrade does.
        /// </summary>
        static void SetListItem(Logic.NFeature.Item logicItem, bool isEquipped, UIBase.NComponent.CUIText itemName, UIBase.NComponent.CUISprite icon, UnityEngine.GameObject equipped)
        {
            var flyweight = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            // The gray color prefix is joined in front of the localized name.
            itemName.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language));
            icon.SetSpriteCustomSize(flyweight.IconName, 2);
            equipped.SetActive(isEquipped);
        }

        /// <summary>
        /// The star count is hidden at zero stars.
        /// </summary>
        static void SetListItemGrade(Logic.NFeature.Item logicItem, UnityEngine.GameObject upgrade, UIBase.NComponent.CUIText itemUpgrade, UIBase.NComponent.CUISprite itemGrade)
        {
            // The star count is shown only when it is non-zero; with Count 5, the row shows 5.
            upgrade.SetActive(logicItem.Equip.Count != 0);
            if (logicItem.Equip.Count != 0)
            {
                itemUpgrade.SetText(logicItem.Equip.Count);
            }
            var flyweight = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            // The grade icon comes from the item's table grade.
            itemGrade.SetSprite(flyweight.Equip.Grade.IconName.Value, false);
        }
    }
}
