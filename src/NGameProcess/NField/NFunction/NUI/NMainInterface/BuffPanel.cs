/*
 * Keeps the buff panel of the main interface in step with the player's buff list. Opening binds
 * the slot, paging and release handlers and draws page 0. Each redraw fills the slots for one
 * page, carries the focus over by buff, and picks one of four background layouts from how full the
 * page is and whether a slot has focus. UpdateSlotAll redraws remaining times at most once per
 * slot period on each call and rebuilds the page when the list has shifted. The current page and
 * the focused slot live on the panel control, so every entry point reads them back from there.
 */
namespace NGameProcess.NField.NFunction.NUI.NMainInterface
{
    using System.Collections.Generic;
    using NGameObject.NObject;
    using NGameProcess.NField.NHandler.NControl.NMainInterface.NBuffPanel;
    using PanelControl = global::NGameObject.NControl.NMainInterface.BuffPanel;
    using FieldBuff = NGameObject.NObject.NField.NAgent.BuffManager.Buff;

    /// <summary>
    /// The player's buffs in a paged set of slots beside the main interface. A touched slot takes
    /// the focus: its buff is described under the slots and may be released there when its table
    /// row allows cancelling.
    /// </summary>
    static public class BuffPanel
    {
        // Remaining times are redrawn once a second.
        private const long SlotUpdatePeriodTick = 1000;

        /// <summary>
        /// Returns null while there is no field, main interface or control on it, so every public
        /// entry point here does nothing before the interface is built.
        /// </summary>
        static private PanelControl GetControl()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.MainInterface || null == field.MainInterface.Control)
            {
                return null;
            }
            return field.MainInterface.Control.BuffPanel;
        }

        /// <summary>
        /// With no player character or buff manager, a new empty list comes back, so paging sees
        /// one empty page. Otherwise this is the manager's own list, read in place.
        /// </summary>
        static private List<FieldBuff> GetBuffList()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.PC || null == field.PC.BuffManager)
            {
                return new List<FieldBuff>();
            }
            return field.PC.BuffManager.BuffList;
        }

        static public bool CheckEnable()
        {
            // True only when the player holds at least one buff.
            return 0 < GetBuffList().Count;
        }

        static public bool IsActivePanel()
        {
            PanelControl buffPanel = GetControl();
            return null != buffPanel && buffPanel.Panel.activeSelf;
        }

        /// <summary>
        /// Opens on the first page; the bonus-time panel closes, the two never show together.
        /// </summary>
        static public void Open()
        {
            PanelControl buffPanel = GetControl();
            if (null == buffPanel)
            {
                return;
            }

            // Handlers are bound again on every open, and each slot's touch handler carries its
            // own slot.
            foreach (PanelControl.Slot slot in buffPanel.SlotList)
            {
                slot.Button.Handler = new Touch(slot);
            }
            foreach (PanelControl.BackgroundSet background in buffPanel.BackgroundList)
            {
                background.LeftButton.Handler = new Left();
                background.RightButton.Handler = new Right();
                background.ReleaseButton.Handler = new Release();
                // Indexes each background set by its layout type, so a later set of the same type
                // replaces an earlier one. UpdateBackground looks layouts up here and draws no
                // page status for a type that was never indexed.
                buffPanel.BackgroundTree[background.Type] = background;
            }

            buffPanel.Panel.SetActive(true);
            buffPanel.ToggleButton.SetState(true, true);

            if (HotTimePanel.IsActivePanel())
            {
                HotTimePanel.Close();
            }

            // The focus is cleared before the redraw, so a freshly opened panel starts in a layout
            // without a description.
            buffPanel.FocusSlot = null;
            UpdatePanel(0);
        }

        static public void Close()
        {
            PanelControl buffPanel = GetControl();
            if (null == buffPanel)
            {
                return;
            }

            buffPanel.Panel.SetActive(false);
            buffPanel.ToggleButton.SetState(false, true);
            buffPanel.FocusSlot = null;
        }

        /// <summary>
        /// Shows a page of buffs; paging wraps around at both ends. The focus stays on its buff
        /// when the buff is on the page, else it is dropped.
        /// </summary>
        static public void UpdatePanel(int page)
        {
            PanelControl buffPanel = GetControl();
            if (null == buffPanel)
            {
                return;
            }

            List<FieldBuff> buffList = GetBuffList();
            int slotCount = buffPanel.SlotList.Count;
            // Ceiling division: with 5 slots, 7 buffs give (7 + 4) / 5 = 2 pages and 5 buffs give
            // 1. No buffs give 0, which is raised to 1 below so an empty panel shows 1 / 1.
            int maxPage = (buffList.Count + slotCount - 1) / slotCount;
            if (0 == maxPage)
            {
                maxPage = 1;
            }
            // Out-of-range pages wrap: -1 becomes the last page, and maxPage or beyond becomes
            // page 0.
            if (page < 0)
            {
                page = maxPage - 1;
            }
            else if (maxPage <= page)
            {
                page = 0;
            }
            buffPanel.CurrentPage = page;

            // The focus is remembered by buff rather than by slot and then cleared. It comes back
            // only if the same buff object lands on this page, so a buff that moved to another
            // page or left the list loses the focus.
            FieldBuff focusBuff = (null == buffPanel.FocusSlot) ? null : buffPanel.FocusSlot.Buff;
            buffPanel.FocusSlot = null;

            int from = page * slotCount;
            for (int i = 0; i < slotCount; ++i)
            {
                PanelControl.Slot slot = buffPanel.SlotList[i];
                // Every slot is reset first, so slots past the end of the list stay empty.
                slot.Initialize();
                if (buffList.Count <= from + i)
                {
                    continue;
                }

                FieldBuff buff = buffList[from + i];
                SetSlot(slot, buff);
                if (buff == focusBuff)
                {
                    buffPanel.FocusSlot = slot;
                }
            }

            buffPanel.Count.SetText(buffList.Count.ToString());
            // Passes the count from the page start to the end of the whole list, not just this
            // page's share. On an earlier page it can exceed the slot count, which still selects a
            // two-line layout.
            UpdateBackground(buffPanel, buffList.Count - from, maxPage);
            if (null != buffPanel.FocusSlot)
            {
                buffPanel.FocusSlot.FocusMark.Enable();
            }
        }

        static private void SetSlot(PanelControl.Slot slot, FieldBuff buff)
        {
            slot.Buff = buff;
            // Item buffs draw on the item icon at custom size; all other buffs use the plain icon.
            if (ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight.EType.Item == buff.Flyweight.eType)
            {
                slot.ItemIcon.SetSpriteCustomSize(buff.StackFlyweight.IconName, 1f);
            }
            else
            {
                slot.Icon.SetSprite(buff.StackFlyweight.IconName, false);
            }

            if (buff.LogicBuff.isAttackCounterBuff)
            {
                slot.Counter.Enable();
                slot.Counter.SetText((long)buff.LogicBuff.AttackCounter);
            }

            slot.UpdatePeriodTick = SlotUpdatePeriodTick;
            // Zeroed here and then set to the current server tick by UpdateSlot, which starts the
            // period that UpdateSlotAll checks.
            slot.LastUpdateTick = 0;
            UpdateSlot(slot);
        }

        /// <summary>
        /// The slider shows the share of the buff's time left, the label the time itself; an
        /// unlimited buff stays full and shows no time.
        /// </summary>
        static private void UpdateSlot(PanelControl.Slot slot)
        {
            Logic.NFeature.NResult.Buff logicBuff = slot.Buff.LogicBuff;
            // The tick is treated as milliseconds: remaining time is divided by 1000 for seconds,
            // and the slot period is 1000.
            long now = (long)Logic.Static.Entity.ServerTick;
            slot.LastUpdateTick = now;

            if (logicBuff.Unlimited)
            {
                slot.Slider.SetValue(1f);
                slot.Label.text = string.Empty;
                return;
            }

            // Example: start 0, end 60000 and now 45000 give length 60000 and remain 15000, so the
            // slider reads 0.25 and the label shows 15s. Remain is clamped at 0 once the end has
            // passed, and a zero or negative length shows an empty slider.
            long length = (long)logicBuff.EndTick - (long)logicBuff.StartTick;
            long remain = global::System.Math.Max(0L, (long)logicBuff.EndTick - now);
            slot.Slider.SetValue(0 < length ? (float)remain / length : 0f);

            long remainSec = remain / 1000L;
            // From 60 seconds up, whole minutes are shown, floored: 150 s shows 2m and 59 s shows
            // 59s.
            slot.Label.text = (60L <= remainSec) ? (remainSec / 60L) + "m" : remainSec + "s";
        }

        static private void UpdateBackground(PanelControl buffPanel, int pageBuffCount, int maxPage)
        {
            // Two lines are used when more buffs remain from the page start than half the slots.
            // With 10 slots, 6 buffs give 6 > 5 and two lines, while 5 buffs give one line.
            bool twoLine = buffPanel.SlotList.Count / 2 < pageBuffCount;
            bool description = null != buffPanel.FocusSlot;
            PanelControl.EBackground type = twoLine
                ? (description ? PanelControl.EBackground.TwoLineDescription : PanelControl.EBackground.TwoLine)
                : (description ? PanelControl.EBackground.OneLineDescription : PanelControl.EBackground.OneLine);
            buffPanel.CurrentBackground = type;

            foreach (PanelControl.BackgroundSet background in buffPanel.BackgroundList)
            {
                // Only the chosen layout's container stays active.
                background.Container.SetActive(background.Type == type);
            }

            PanelControl.BackgroundSet current;
            if (false == buffPanel.BackgroundTree.TryGetValue(type, out current))
            {
                return;
            }

            current.PageStatus.SetText((buffPanel.CurrentPage + 1) + " / " + maxPage);
            // The paging buttons work only when there is a second page to step to.
            if (1 < maxPage)
            {
                current.LeftButton.Enable();
                current.RightButton.Enable();
            }
            else
            {
                current.LeftButton.Disable();
                current.RightButton.Disable();
            }

            if (false == description)
            {
                return;
            }

            // FocusSlot is non-null here, as checked through description. The release button
            // follows the UseCancel flag of the buff's table row.
            FieldBuff buff = buffPanel.FocusSlot.Buff;
            current.ReleaseButton.SetActive(buff.LogicBuff.Flyweight.UseCancel);

            // Rows are cleared before refilling: first the buff's own text, then a second row when
            // FakeLanguageCode is set.
            current.DescriptionList.RemoveAll();
            AddDescription(current.DescriptionList, ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(buff.Flyweight.Language));
            string fakeLanguageCode = buff.LogicBuff.Flyweight.FakeLanguageCode;
            if (false == string.IsNullOrEmpty(fakeLanguageCode))
            {
                AddDescription(current.DescriptionList, ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(fakeLanguageCode));
            }
        }

        static private void AddDescription(UIBase.NComponent.CUIListNew list, string text)
        {
            // Each call appends one row to the end of the list and sets its label.
            UIBase.NObject.NList.UIListItem uiListItem = list.Add(new UIBase.NComponent.NList.ListItem());
            global::NGameObject.NControl.NMainInterface.NBuffPanel.ListItem row = uiListItem as global::NGameObject.NControl.NMainInterface.NBuffPanel.ListItem;
            row.Initialize();
            row.Label.SetText(text);
        }

        /// <summary>
        /// Moves the focus to a slot that holds a buff; the panel redraws with the description.
        /// </summary>
        static public void FocusSlot(PanelControl.Slot slot)
        {
            PanelControl buffPanel = GetControl();
            // Touching an empty slot changes nothing. Otherwise the same page is redrawn, which
            // keeps the new focus because its buff is on that page and switches to a description
            // layout.
            if (null == buffPanel || null == slot.Buff)
            {
                return;
            }

            buffPanel.FocusSlot = slot;
            UpdatePanel(buffPanel.CurrentPage);
        }

        static public Logic.NFeature.NResult.Buff GetFocusBuff()
        {
            PanelControl buffPanel = GetControl();
            // Null when the panel is missing or nothing is focused. Otherwise the logic-side buff
            // comes back, the type ReleaseBuff takes.
            if (null == buffPanel || null == buffPanel.FocusSlot || null == buffPanel.FocusSlot.Buff)
            {
                return null;
            }
            return buffPanel.FocusSlot.Buff.LogicBuff;
        }

        /// <summary>
        /// Asks the server to take the buff off, when its table row allows that.
        /// </summary>
        static public void ReleaseBuff(Logic.NFeature.NResult.Buff buff)
        {
            if (null == buff || null == buff.Flyweight || false == buff.Flyweight.UseCancel)
            {
                return;
            }
            // Only the request is sent, keyed by the buff's handle. Nothing on the panel changes
            // here; the slot keeps its buff until the list itself changes and UpdateSlotAll
            // rebuilds the page.
            Logic.NPerform.NGame.NItem.CQ_BuffCancel.Send(buff.Handle);
        }

        /// <summary>
        /// Redraws the times of the open page; a buff list that no longer matches the slots
        /// rebuilds the page.
        /// </summary>
        static public void UpdateSlotAll()
        {
            PanelControl buffPanel = GetControl();
            if (null == buffPanel)
            {
                return;
            }

            List<FieldBuff> buffList = GetBuffList();
            int from = buffPanel.CurrentPage * buffPanel.SlotList.Count;
            long now = (long)Logic.Static.Entity.ServerTick;
            for (int i = 0; i < buffPanel.SlotList.Count; ++i)
            {
                PanelControl.Slot slot = buffPanel.SlotList[i];
                // A slot past the end of the list expects null, so empty slots match. Any added,
                // removed or reordered buff, or a page now past the end, shows up as a mismatch.
                FieldBuff expected = (from + i < buffList.Count) ? buffList[from + i] : null;
                if (slot.Buff != expected)
                {
                    // A single mismatch rebuilds the whole page, which also wraps the page and
                    // resolves the focus again, and ends this pass.
                    UpdatePanel(buffPanel.CurrentPage);
                    return;
                }

                // Otherwise only filled slots whose period has passed are redrawn. With
                // LastUpdateTick 4000 and a period of 1000, a pass at 4999 skips the slot and a
                // pass at 5000 redraws it.
                if (null != slot.Buff && slot.UpdatePeriodTick <= now - slot.LastUpdateTick)
                {
                    UpdateSlot(slot);
                }
            }
        }
    }
}
