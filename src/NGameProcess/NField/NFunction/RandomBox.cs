/*
 * Runs the random box popups: each Open method stores its inputs on the shared field object and
 * starts an asynchronous load, and the matching LoadComplete callback reads those inputs back,
 * wires button handlers, fills icons and text, and enables the control. An Open call does nothing
 * while the field still holds its popup. SelectedRandomboxItemFlyweight is set when the check
 * popup opens. Both result callbacks later use it to look for another box of the same kind in the
 * bag and to pick the retry button's look, and the normal result callback uses it to decide
 * whether the special gauge is shown. GetExpireRemainDesc builds the period line shown on both
 * result popups.
 */
namespace NGameProcess.NField.NFunction
{
    using Logic.NFeature;
    using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
    using PeriodEnableType = Logic.NTable.NFlyweight.NItem.Item.PeriodEnableType;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NHandler.NControl.NRandomBoxPopup;
    using Check = NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.Check;
    using Fail = NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.Fail;
    using Result = NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.Result;
    using RetryFail = NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.RetryFail;
    using RoyalStyleResult = NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.RoyalStyleResult;
    using NGameProcess.NField.NFunction.NUI;
    using Swift.Infra;
    using System;
    using UnityEngine;

    public static class RandomBox
    {
        /// <summary>
        /// Flyweight of the box the player chose in the check popup; the result callbacks read it,
        /// so it has to be set before a result popup finishes loading.
        /// </summary>
        public static Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight SelectedRandomboxItemFlyweight { get; set; }

        /// <summary>
        /// Shows the confirmation popup for opening the given box item.
        /// </summary>
        public static void OpenCheckPopup(Logic.NFeature.Item item)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (field.RandomBoxCheckPopup != null) { return; }

            // Load takes the callback, and itemNo is assigned only after Load returns, yet the
            // callback reads itemNo; the callback must therefore fire after these assignments.
            field.RandomBoxCheckPopup = Loader<RandomBoxCheckPopup>.Load(LoadCompleteRandomBoxCheckPopup);
            field.RandomBoxCheckPopup.itemNo = item.Base.ItemNo;
            SelectedRandomboxItemFlyweight = item.Base.Flyweight;
        }

        /// <summary>
        /// Fills the check popup once it has loaded, using the item number stored by
        /// OpenCheckPopup.
        /// </summary>
        private static void LoadCompleteRandomBoxCheckPopup(RandomBoxCheckPopup objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.RandomBoxCheckPopup);

            // The item is fetched again from the bag by its number, because only the number was
            // kept on the popup.
            var item = Logic.Static.Entity.User.Bag.GetItem(field.RandomBoxCheckPopup.itemNo);
            var randombox = item.Base.Flyweight.RandomBox.Code;

            // Counts the box's main item plus its bonus items; a box with 2 bonus items gives 3,
            // which goes into the message's format slot.
            int bonusItemCount = 1 + randombox.BonusItem.Count;
            string description = string.Empty;
            // The royal style message is used as is, with no count formatted into it.
            if (randombox.eType == Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight.EType.RoyalStyle)
            {
                description = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_RoyalStyleCheckPopup_Desc");
            }
            else
            {
                description = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_RandomboxCheckPopup_Desc");
                description = string.Format(description, bonusItemCount);
            }

            field.RandomBoxCheckPopup.Control.MainDesc.SetText(description, false);

            // Handlers are attached before Enable so the buttons already respond when the popup
            // appears.
            field.RandomBoxCheckPopup.Control.ConfirmButton.Handler = new Check.ConfirmButton();
            field.RandomBoxCheckPopup.Control.CancelButton.Handler = new Check.CancelButton();
            field.RandomBoxCheckPopup.Control.Enable(true);
        }

        /// <summary>
        /// Retry failure is reported through a system message keyed by this string, not through a
        /// popup.
        /// </summary>
        public static void OpenRetryFailPopup()
        {
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("RandomBox_Retry_Fail_No_More_Box");
        }

        /// <summary>
        /// Message defaults to empty; the fail callback writes Desc only for a non-empty message,
        /// so an empty one leaves Desc as the control already had it.
        /// </summary>
        public static void OpenFailPopup(string message = "")
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (field.RandomBoxFailPopup != null) { return; }

            field.RandomBoxFailPopup = Loader<RandomBoxFailPopup>.Load(LoadCompleteRandomBoxFailPopup);
            field.RandomBoxFailPopup.Message = message;
        }

        /// <summary>
        /// Attaches the confirm handler to the retry-fail popup and shows it.
        /// </summary>
        private static void LoadCompleteRandomBoxRetryFailPopup(RandomBoxRetryFailPopup objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.RandomBoxRetryFailPopup);

            field.RandomBoxRetryFailPopup.Control.ConfirmButton.Handler = new RetryFail.ConfirmButton();
            field.RandomBoxRetryFailPopup.Control.Enable(true);
        }

        /// <summary>
        /// Finishes the fail popup: attaches its confirm handler, writes the stored message in gray
        /// when one was given, then enables it.
        /// </summary>
        private static void LoadCompleteRandomBoxFailPopup(RandomBoxFailPopup objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.RandomBoxFailPopup);

            field.RandomBoxFailPopup.Control.ConfirmButton.Handler = new Fail.ConfirmButton();

            var textColorGray = NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray;
            if (!String.IsNullOrEmpty(field.RandomBoxFailPopup.Message)) {
                field.RandomBoxFailPopup.Control.Desc.SetText(textColorGray + field.RandomBoxFailPopup.Message, false);
            }
            field.RandomBoxFailPopup.Control.Enable(true);
        }

        /// <summary>
        /// The guard checks RandomBoxResultPopup for both box types. The int boxType is cast to the
        /// table's EType: royal style boxes get their own popup, which keeps item, flyweight and
        /// stack count. Every other type gets the normal result popup, which also keeps the box
        /// type and special point.
        /// </summary>
        public static void OpenResultPopup(int boxType, Logic.NFeature.Item item, BinaryFlyweight itemFlyweight, int stackCount, int specialPoint)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (field.RandomBoxResultPopup != null) { return; }

            var eBoxType = (Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight.EType)boxType;
            if (eBoxType == Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight.EType.RoyalStyle)
            {
                field.RoyalStyleResultPopup = Loader<RoyalStyleResultPopup>.Load(LoadCompleteRoyalStyleResultPopup);
                field.RoyalStyleResultPopup.Item = item;
                field.RoyalStyleResultPopup.itemFlyweight = itemFlyweight;
                field.RoyalStyleResultPopup.stackCount = stackCount;    
            }
            else
            {
                field.RandomBoxResultPopup = Loader<RandomBoxResultPopup>.Load(LoadCompleteRandomBoxResultPopup);
                field.RandomBoxResultPopup.BoxType = (Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight.EType)boxType;
                field.RandomBoxResultPopup.item = item;
                field.RandomBoxResultPopup.itemFlyweight = itemFlyweight;
                field.RandomBoxResultPopup.stackCount = stackCount;
                field.RandomBoxResultPopup.specialPoint = specialPoint;
            }
        }
        /// <summary>
        /// Builds the expiry text for an item and returns whether any text was made. It returns
        /// false with an empty string for a null item or an Infinite period type. When TermDate is
        /// set, the remaining term is written as days, hours and minutes. Otherwise the fixed end
        /// time is written part by part. Each part is a number followed by its localized unit, and
        /// a closing phrase is appended at the end.
        /// </summary>
        private static bool GetExpireRemainDesc(Logic.NFeature.Item item, out string textPeriod)
        {
            textPeriod = string.Empty;

            if (item == null)
                return false;

            var itemFlyweight = item.Base.Flyweight;
            var period = item.Period;
            if (itemFlyweight.ePeriodEnableType == PeriodEnableType.Infinite)
                return false;

            // A non-zero TermDate means the period runs as a term and not to a fixed end time; the
            // Suit and FirstUse types first add a phrase saying the period has not started.
            if (period.TermDate != 0)
            {
                if (itemFlyweight.ePeriodEnableType == PeriodEnableType.Suit)
                {
                    var suitStr = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_NotEnable_Suit");
                    textPeriod += suitStr;
                }
                else if (itemFlyweight.ePeriodEnableType == PeriodEnableType.FirstUse)
                {
                    var firstUseStr = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_NotEnable_FirstUse");
                    textPeriod += firstUseStr;
                }

                // Zero parts are skipped: TermDateDay 3, TermDateHour 0 and TermDateMinute 15 give
                // 3 with the day text, then 15 with the minute text, then the closing phrase.
                if (period.TermDateDay > 0)
                {
                    var day = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Day");
                    textPeriod += period.TermDateDay + day;
                }

                if (period.TermDateHour > 0)
                {
                    var hour = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Hour_NotUse");
                    textPeriod += period.TermDateHour + hour;
                }

                if (period.TermDateMinute > 0)
                {
                    var min = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Min");
                    textPeriod += period.TermDateMinute + min;
                }

                // The Suit or FirstUse phrase alone already makes the text non-empty, so that case
                // still gets the closing phrase and returns true.
                if (string.IsNullOrEmpty(textPeriod))
                {
                    textPeriod = string.Empty;
                    return false;
                }

                var endText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_NotUse");
                textPeriod += endText;
            }
            else
            {
                var endTime = period.EndTime;
                // Year is written only when above zero, while month, day, hour and minute use >=
                // 0, so a zero value in those parts is still written.
                if (endTime.Year > 0)
                {
                    var year = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Year");
                    textPeriod += endTime.Year + year;
                }

                if (endTime.Month >= 0)
                {
                    var month = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Month");
                    textPeriod += endTime.Month + month;
                }

                if (endTime.Day >= 0)
                {
                    var day = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Day");
                    textPeriod += endTime.Day + day;
                }

                if (endTime.Hour >= 0)
                {
                    var hour = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Hour");
                    textPeriod += endTime.Hour + hour;
                }

                if (endTime.Minute >= 0)
                {
                    var min = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText_Min");
                    textPeriod += endTime.Minute + min;
                }

                // The text stays empty only when none of the checks above added anything.
                if (string.IsNullOrEmpty(textPeriod))
                {
                    textPeriod = string.Empty;
                    return false;
                }

                var endText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemInfoPopup_Period_EndText");
                textPeriod += endText;
            }

            return true;
        }
        /// <summary>
        /// Finishes the royal style result popup from the values OpenResultPopup stored: handlers,
        /// label icon, item icon and name, parts line, stack count, retry button look and period,
        /// then puts the control in its Start state.
        /// </summary>
        private static void LoadCompleteRoyalStyleResultPopup(RoyalStyleResultPopup objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.RoyalStyleResultPopup);

            field.RoyalStyleResultPopup.Control.ConfirmButton.Handler = new RoyalStyleResult.ConfirmButton();
            field.RoyalStyleResultPopup.Control.RetryButton.Handler = new RoyalStyleResult.RetryButton();

            var item = field.RoyalStyleResultPopup.Item;
            // The stored flyweight's pair is cast to the client-side flyweight, which supplies the
            // icon, name language key and parts language.
            var itemFlyweight = field.RoyalStyleResultPopup.itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            // With a null item the label icon is neither set nor disabled; a label sprite is shown
            // only for equipment that has a label flyweight, and any other item disables it.
            if (item == null)
            {
            }
            else if (item.Base.Flyweight.Equip.Null == false
                && item.Equip.LabelFlyweight != null)
            {
                string icon = item.Equip.LabelFlyweight.IconName.Value;
                field.RoyalStyleResultPopup.Control.LabelIcon.SetSprite(icon, false);
            }
            else
            {
                field.RoyalStyleResultPopup.Control.LabelIcon.Disable();
            }

            field.RoyalStyleResultPopup.Control.Icon.SetSprite(itemFlyweight.IconName, false);
            var itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);
            field.RoyalStyleResultPopup.Control.ItemName.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + itemName, false);
            // Whether the item is equipment is read from the stored binary flyweight, while the
            // parts name comes from the client-side pair.
            if (field.RoyalStyleResultPopup.itemFlyweight.Equip.Null == false)
            {
                field.RoyalStyleResultPopup.Control.PartsName.Enable();
                var partsText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Equip.Parts.Language.Value);
                var partsTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_RoyalStyle_ResultPopup_Parts");
                field.RoyalStyleResultPopup.Control.PartsName.SetText(partsTitle + partsText, false);
            }
            else
            {
                field.RoyalStyleResultPopup.Control.PartsName.Disable();
            }

            field.RoyalStyleResultPopup.Control.Enable(true);

            // The search uses the box selected in the check popup, and its result is kept on the
            // popup.
            var nextUseRandomBoxItem = NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.Common.FindRandomBoxInBag(SelectedRandomboxItemFlyweight);
            field.RoyalStyleResultPopup.NextUseRandomBoxItem = nextUseRandomBoxItem;

            var stackCount = field.RoyalStyleResultPopup.stackCount;
            // The count is shown only for stacks above 1; for a single item the count object is
            // switched off.
            if (stackCount > 1)
            {
                field.RoyalStyleResultPopup.Control.Count.SetText(stackCount, false);
            }
            else
            {
                field.RoyalStyleResultPopup.Control.Count.gameObject.SetActive(false);
            }

            // The retry button shows its Basic look when no further box was found and its Active
            // look when one was.
            if (field.RoyalStyleResultPopup.NextUseRandomBoxItem == null)
            {
                field.RoyalStyleResultPopup.Control.RetryButton.Basic.SetActive(true);
                field.RoyalStyleResultPopup.Control.RetryButton.Active.SetActive(false);
            }
            else
            {
                field.RoyalStyleResultPopup.Control.RetryButton.Basic.SetActive(false);
                field.RoyalStyleResultPopup.Control.RetryButton.Active.SetActive(true);
            }

            string period = string.Empty;
            // The return value is not used; when no text can be made, period stays empty and the
            // Period label is set to empty.
            GetExpireRemainDesc(item, out period);

            field.RoyalStyleResultPopup.Control.Period.SetText(period, false);

            // The state is set last, after every part of the popup has been filled and enabled.
            field.RoyalStyleResultPopup.Control.eState = NGameObject.NControl.RoyalStyleResultPopup.State.Start;
        }

        /// <summary>
        /// Finishes the normal result popup the same way as the royal style one, adding a grade
        /// icon, an enlarged item icon, a red stack count and, for special boxes, the special point
        /// gauge and its text.
        /// </summary>
        private static void LoadCompleteRandomBoxResultPopup(RandomBoxResultPopup objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.RandomBoxResultPopup);

            field.RandomBoxResultPopup.Control.ConfirmButton.Handler = new Result.ConfirmButton();
            field.RandomBoxResultPopup.Control.RetryButton.Handler = new Result.RetryButton();

            var item = field.RandomBoxResultPopup.item;
            var itemFlyweight = field.RandomBoxResultPopup.itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            string textColorGray = NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray;
            string textColorBlue = NGameObject.NObject.NField.NControl.NCommon.TextColor.Blue;

            // The grade icon is disabled when no grade is found for the item.
            var itemGradeFlyWeight = NGameProcess.NField.NFunction.NAuction.Common.GetItemGrade(itemFlyweight);
            if (itemGradeFlyWeight != null)
            {
                field.RandomBoxResultPopup.Control.GradeIcon.SetSprite(itemGradeFlyWeight.IconName.Value, false);
            }
            else
            {
                field.RandomBoxResultPopup.Control.GradeIcon.Disable();
            }

            string itemIconName = itemFlyweight.IconName;
            // The item icon is drawn at the custom size factor 2.
            field.RandomBoxResultPopup.Control.Icon.SetSpriteCustomSize(itemIconName, 2f);
            var itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);
            field.RandomBoxResultPopup.Control.ItemName.SetText(textColorBlue + itemName, false);
            if (field.RandomBoxResultPopup.itemFlyweight.Equip.Null == false)
            {
                field.RandomBoxResultPopup.Control.PartsName.Enable();
                var partsText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Equip.Parts.Language.Value);
                var partsTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_RoyalStyle_ResultPopup_Parts");
                field.RandomBoxResultPopup.Control.PartsName.SetText(partsTitle + partsText, false);
            }
            else
            {
                field.RandomBoxResultPopup.Control.PartsName.Disable();
            }

            var nextUseRandomBoxItem = NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.Common.FindRandomBoxInBag(SelectedRandomboxItemFlyweight);
            field.RandomBoxResultPopup.NextUseRandomBoxItem = nextUseRandomBoxItem;

            var stackCount = field.RandomBoxResultPopup.stackCount;
            if (stackCount > 1)
            {
                field.RandomBoxResultPopup.Control.Count.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Red + stackCount, false);
            }
            else
            {
                field.RandomBoxResultPopup.Control.Count.gameObject.SetActive(false);
            }

            if (field.RandomBoxResultPopup.NextUseRandomBoxItem == null)
            {
                field.RandomBoxResultPopup.Control.RetryButton.Basic.SetActive(true);
                field.RandomBoxResultPopup.Control.RetryButton.Active.SetActive(false);
            }
            else
            {
                field.RandomBoxResultPopup.Control.RetryButton.Basic.SetActive(false);
                field.RandomBoxResultPopup.Control.RetryButton.Active.SetActive(true);
            }

            string period = string.Empty;
            GetExpireRemainDesc(item, out period);

            field.RandomBoxResultPopup.Control.Period.SetText(period, false);
            // The popup is enabled before the gauge section, so the early return below still
            // leaves it visible.
            field.RandomBoxResultPopup.Control.Enable(true);

            // The gauge section runs only when the selected box's table entry marks it as special.
            if (SelectedRandomboxItemFlyweight.RandomBox.Code.Special.Value == false) { return; }

            var specialPoint = field.RandomBoxResultPopup.specialPoint;
            // Points are capped at 100 before conversion: 140 becomes 100 and fills the slider to
            // 1.0, while 35 gives 0.35; nothing raises values below zero.
            if (specialPoint > 100) { specialPoint = 100; }

            var fGaugePoint = specialPoint / 100f;
            field.RandomBoxResultPopup.Control.SPGaugeSlider.SetValue(fGaugePoint);

            string text = string.Empty;
            // Only the Pandora, Epi and Alicia types have a gauge message with the point count
            // formatted in; any other type sets the description to an empty string.
            if (field.RandomBoxResultPopup.BoxType == Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight.EType.Pandora)
            {
                text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_Randombox_Pandora_SpecialPoint");
                text = string.Format(text, specialPoint);
            }
            else if (field.RandomBoxResultPopup.BoxType == Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight.EType.Epi)
            {
                text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_Randombox_Epi_SpecialPoint");
                text = string.Format(text, specialPoint);
            }
            else if (field.RandomBoxResultPopup.BoxType == Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight.EType.Alicia)
            {
                text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_Randombox_Alicia_SpecialPoint");
                text = string.Format(text, specialPoint);
            }

            field.RandomBoxResultPopup.Control.SPGaugeDesc.SetText(text, false);
        }
    }
}
