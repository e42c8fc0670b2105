/*
 * Drives the buff information popup for the player character. It opens and closes the popup
 * through the UI loader and splits the agent's buff list into pages, each as long as the slot
 * count. It fills each slot's icon, counter and remaining time, and fills a detail panel for the
 * focused buff. Open stores the loaded control in field.BuffInfoPopup, and LoadComplete wires the
 * handlers and then shows page 0. ChangePage rebuilds field.BuffInfoPopup.BuffList, which holds
 * only the current page's buffs, and Focus, Insert, Remove and UpdateRemainTime all match slots to
 * buffs by position in that list.
 */
namespace NGameProcess.NField.NFunction
{
    using System;

    using System.Collections.Generic;

    public static class BuffInfoPopup
    {
        /// <summary>
        /// Formats remaining ticks, treated as milliseconds, as whole minutes when at least one
        /// minute is left, and otherwise as whole seconds with negatives clamped to zero. Example:
        /// 125000 gives 125 s, which is 2 min, so "2분"; 59999 gives "59초"; -5000 gives -5 s,
        /// clamped to "0초". Division truncates, so 119999 still reads as 1 minute.
        /// </summary>
        private static string ConvertTimeFormatString(long remainTick)
        {
            long remainSec = remainTick / 1000L;
            long remainMinute = remainSec / 60L;

            if (1L <= remainMinute)
            {
                return remainMinute + "분";
            }
            else
            {
                if (remainSec < 0)
                {
                    remainSec = 0;
                }

                return remainSec + "초";
            }
        }

        /// <summary>
        /// Resets a slot and, for a non-null buff, enables its button and fills it. Passing null
        /// leaves the slot cleared, which is how ChangePage blanks the slots past the end of a
        /// page.
        /// </summary>
        private static void SetSlot(
            NGameObject.NControl.NBuffInfoPopup.BuffSlot slot,
            NGameObject.NObject.NField.NAgent.BuffManager.Buff buff)
        {
            slot.Clear();

            if (null == buff)
            {
                return;
            }

            slot.Button.SetState(true, true);
            // Skill buffs draw their icon in Icon and item buffs in ItemIcon; any other buff type
            // gets no icon.
            if (ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight.EType.Skill == buff.Flyweight.eType)
            {
                slot.Icon.SetSpriteCustomSize(buff.StackFlyweight.IconName, 2);
            }
            else if (ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight.EType.Item == buff.Flyweight.eType)
            {
                slot.ItemIcon.SetSpriteCustomSize(buff.StackFlyweight.IconName, 2f);
            }

            // The counter is made visible only for attack-counter buffs, and it shows the current
            // AttackCounter value.
            if (true == buff.LogicBuff.isAttackCounterBuff)
            {
                slot.Counter.gameObject.SetActive(true);
                slot.Counter.SetText((long)buff.LogicBuff.AttackCounter);
            }
        }

        /// <summary>
        /// Fills the detail panel for one buff with a slot preview, the localized name, the level
        /// and a description list. The list is emptied first and then filled either from the fake
        /// description text or from the option rows of the buff's level data.
        /// </summary>
        private static void SetInformation(NGameObject.NObject.NField.NAgent.BuffManager.Buff buff)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NBuffInfoPopup.Information information = field.BuffInfoPopup.Control.Information;

            SetSlot(information.Slot, buff);

            // The level text and every option row come from this logic-side StackFlyweight.
            Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight level
                = buff.LogicBuff.StackFlyweight;

            string name =
                ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(buff.Flyweight.Language);
            information.TextName.SetText(name);

            information.TextLevel.SetText("Lv " + level.UILevel);

            UIBase.NComponent.CUIListNew list = information.ListDescription;
            list.RemoveAll();

            // A non-empty FakeLanguageCode replaces the whole option listing: SetFakeDescription
            // renders the localized text, and the method returns before any option row is added.
            string fakeLanguageCode = buff.LogicBuff.Flyweight.FakeLanguageCode;
            if (false == string.IsNullOrEmpty(fakeLanguageCode))
            {
                string fakeDesc =
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(
                        buff.LogicBuff.Flyweight.FakeLanguageCode);
                BuffInfoPopup.SetFakeDescription(list, fakeDesc);
                list.Sort();
                return;
            }

            // With AddPassiveOption set, each listed value is replaced by the user's current
            // battler total for that option type instead of the buff's own table value.
            bool isAddPassive = buff.LogicBuff.StackFlyweight.AddPassiveOption;

            // Option labels are looked up by the option enum's name, so an option type with no
            // OptionLabel entry is skipped without a row.
            Swift.Infra.NFlyweight.Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> optionNameContainer
                = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;

            //row 개수 만큼 반복한다.
            foreach (Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight.Process eachInformation in level.ProcesssElements)
            {
                // Integer, percent and permill options follow the same steps: skip a zero value,
                // find the label, optionally swap in the user total, format the value with the
                // label's number-format strategy and add a "Label : value" row.
                Logic.NTable.NSubFlyweight.Option opt = eachInformation.Option;
                foreach (var each in opt.IntegerList)
                {
                    // A zero in the buff's own table skips the row even when AddPassiveOption
                    // would have shown a non-zero user total.
                    if (0 == each.Value)
                        continue;

                    Logic.NTable.NSubFlyweight.Option.Type.EInteger eType =
                        (Logic.NTable.NSubFlyweight.Option.Type.EInteger)each.Index;

                    ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight nameF =
                        optionNameContainer.SearchCode(eType.ToString());
                    if (null == nameF)
                    {
                        continue;
                    }

                    int convertValue = each.Value;
                    if (true == isAddPassive)
                    {
                        convertValue = Logic.Static.Entity.User.Property.Battler.Option.GetInteger(eType);
                    }

                    // UINumberFormat.Value is cast to the strategy interface, and the strategy
                    // decides how the raw integer is rendered for this option type.
                    NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy strategy =
                        nameF.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

                    string convert = strategy.GetConvertValue(eType, convertValue);

                    string convertOptionText = nameF.Label.Value + " : " + convert;

                    UIBase.NObject.NList.UIListItem uiListItem =
                        list.Add(new UIBase.NComponent.NList.ListItem());

                    NGameObject.NControl.NBuffInfoPopup.NInformation.ListItem chat = uiListItem as NGameObject.NControl.NBuffInfoPopup.NInformation.ListItem;
                    chat.Label.SetText(convertOptionText);
                }

                foreach (var each in opt.PercentList)
                {
                    // Percent entries are tested and formatted through RawValue, so the strategy
                    // receives the stored integer just as it does for integer options.
                    if (0 == each.Value.RawValue)
                        continue;

                    Logic.NTable.NSubFlyweight.Option.Type.EPercent eType =
                        (Logic.NTable.NSubFlyweight.Option.Type.EPercent)each.Index;

                    ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight nameF =
                        optionNameContainer.SearchCode(eType.ToString());

                    if (null == nameF)
                    {
                        continue;
                    }

                    int convertValue = each.Value.RawValue;
                    if (true == isAddPassive)
                    {
                        convertValue = Logic.Static.Entity.User.Property.Battler.Option.GetPercent(eType).RawValue;
                    }

                    NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy strategy =
                        nameF.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

                    string convert = strategy.GetConvertValue(eType, convertValue);

                    string convertOptionText = nameF.Label.Value + " : " + convert;
                    UIBase.NObject.NList.UIListItem uiListItem =
                        list.Add(new UIBase.NComponent.NList.ListItem());

                    NGameObject.NControl.NBuffInfoPopup.NInformation.ListItem chat = uiListItem as NGameObject.NControl.NBuffInfoPopup.NInformation.ListItem;
                    chat.Label.SetText(convertOptionText);
                }

                foreach (var each in opt.PermillList)
                {
                    // Permill entries use RawValue the same way as percent entries.
                    if (0 == each.Value.RawValue)
                        continue;

                    Logic.NTable.NSubFlyweight.Option.Type.EPermill eType =
                        (Logic.NTable.NSubFlyweight.Option.Type.EPermill)each.Index;

                    ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight nameF =
                        optionNameContainer.SearchCode(eType.ToString());
                    if (null == nameF)
                    {
                        continue;
                    }

                    int convertValue = each.Value.RawValue;
                    if (true == isAddPassive)
                    {
                        convertValue = Logic.Static.Entity.User.Property.Battler.Option.GetPermill(eType).RawValue;
                    }

                    NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy strategy =
                        nameF.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

                    string convert = strategy.GetConvertValue(eType, convertValue);

                    string convertOptionText = nameF.Label.Value + " : " + convert;
                    UIBase.NObject.NList.UIListItem uiListItem =
                        list.Add(new UIBase.NComponent.NList.ListItem());

                    NGameObject.NControl.NBuffInfoPopup.NInformation.ListItem chat = uiListItem as NGameObject.NControl.NBuffInfoPopup.NInformation.ListItem;
                    chat.Label.SetText(convertOptionText);
                }

                // Boolean options have no zero check and no value: each one that has a label adds
                // a row with the label text alone.
                foreach (var each in opt.BooleanList)
                {
                    Logic.NTable.NSubFlyweight.Option.Type.EBoolean eType
                        = (Logic.NTable.NSubFlyweight.Option.Type.EBoolean)each.Index;

                    ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight nameF =
                        optionNameContainer.SearchCode(eType.ToString());
                    if (null == nameF)
                    {
                        continue;
                    }

                    string optionText = nameF.Label.Value;
                    UIBase.NObject.NList.UIListItem uiListItem =
                        list.Add(new UIBase.NComponent.NList.ListItem());

                    NGameObject.NControl.NBuffInfoPopup.NInformation.ListItem chat = uiListItem as NGameObject.NControl.NBuffInfoPopup.NInformation.ListItem;
                    chat.Label.SetText(optionText);
                }
            }

            // The list is sorted once, after every row is added; the fake-description path sorts
            // before its own early return.
            list.Sort();
        }

        /// <summary>
        /// Splits the description on '*' into separate list rows and skips empty pieces, using font
        /// size 22 by default. A piece starting with '$' carries its size in the next two
        /// characters, which are removed from the text: "$30Bonus*Next" gives a 30-point "Bonus"
        /// row and a 22-point "Next" row. The whole string is trimmed first, so whitespace at
        /// either end is dropped.
        /// </summary>
        private static void SetFakeDescription(UIBase.NComponent.CUIListNew list, string formatString)
        {
            formatString = formatString.Trim();
            string[] strArray = formatString.Split('*');
            foreach (object setObj in strArray)
            {
                string str = setObj.ToString();
                if (string.IsNullOrEmpty(str))
                {
                    continue;
                }

                ////기본 폰트 사이즈
                int fontSize = 22;

                ////폰트사이즈를 임의로 조정해본다.
                if ("$" == str.Substring(0, 1))
                {
                    // The two characters after '$' must parse as an int, and Remove(0, 3) then
                    // drops the '$' and both digits.
                    fontSize = int.Parse(str.Substring(1, 2));
                    str = str.Remove(0, 3);
                }

                UIBase.NComponent.NList.ListItem listItem = new UIBase.NComponent.NList.ListItem();
                UIBase.NObject.NList.UIListItem uiListItem = list.Add(listItem);

                NGameObject.NControl.NBuffInfoPopup.NInformation.ListItem chat = uiListItem as NGameObject.NControl.NBuffInfoPopup.NInformation.ListItem;
                chat.Label.Label.fontSize = fontSize;
                chat.Label.SetText(str);
            }
        }

        /// <summary>
        /// Shows one page of the player's buffs, where a buff's page is its index divided by the
        /// slot count: with 5 slots, buff 7 is on page 1 (7 / 5). It returns false and changes
        /// nothing on screen when the page has no buffs, which Remove and LoadComplete rely on. On
        /// success it refills every slot, replaces BuffInfoPopup.BuffList with the page's buffs,
        /// and sets the focus and the page text.
        /// </summary>
        public static bool ChangePage(
            int page)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NBuffInfoPopup.SlotContainer slotContainer
                = field.BuffInfoPopup.Control.SlotContainer;

            List<NGameObject.NObject.NField.NAgent.BuffManager.Buff> buffList
                = new List<NGameObject.NObject.NField.NAgent.BuffManager.Buff>();

            int index = 0;
            foreach (NGameObject.NObject.NField.NAgent.BuffManager.Buff queryBuff in field.PC.BuffManager.BuffList)
            {
                int queryPage = index / slotContainer.SlotList.Count;
                if (queryPage != page)
                {
                    ++index;
                    continue;
                }

                buffList.Add(queryBuff);
                ++index;
            }

            if (0 == buffList.Count)
            {
                return false;
            }

            // 포커스를 맞추는 페이지인 경우에만 수행할 것.
            // 특정 페이지에 포커스가 있을 때 다른 페이지로 변경하면 포커스가 해제되며 첫 버프로 이동함.
            // 버그 수정이 아닌 기획 요청으로 수정함.
            bool hasFocusBuff = false;
            int focusIndex = 0;

            // 새로운 paging으로 버프 목록(buffList)을 갱신함.
            index = 0;
            // Slot i shows buffList[i], and slots beyond the page's buff count are cleared with a
            // null buff. While the slots are filled, the previously focused buff is found by
            // reference so that its new slot can keep the focus.
            foreach (NGameObject.NControl.NBuffInfoPopup.BuffSlot buffSlot in slotContainer.SlotList)
            {
                if (buffList.Count <= index)
                {
                    BuffInfoPopup.SetSlot(buffSlot, null);
                    ++index;
                    continue;
                }

                NGameObject.NObject.NField.NAgent.BuffManager.Buff buff = buffList[index];
                if (null != field.BuffInfoPopup.FocusBuff)
                {
                    if (field.BuffInfoPopup.FocusBuff == buff)
                    {
                        hasFocusBuff = true;
                        focusIndex = index;
                    }
                }

                BuffInfoPopup.SetSlot(buffSlot, buff);
                ++index;
            }

            // BuffList must be stored before Focus is called, because Focus looks up the index in
            // that list.
            slotContainer.CurrentPage = page;
            field.BuffInfoPopup.BuffList = buffList;

            // If the focused buff is not on this page, focus falls back to slot 0, which always
            // has a buff here because the page is non-empty.
            if (!hasFocusBuff)
            {
                BuffInfoPopup.Focus(0);
            }
            else
            {
                BuffInfoPopup.Focus(focusIndex);
            }

            BuffInfoPopup.UpdatePageInfo(page);
            return true;
        }
        /// <summary>
        /// Enables both arrows, then disables left on page 0 and right on the last page, and writes
        /// a 1-based "page / total" text. With 12 buffs and 5 slots, lastPage is (12 - 1) / 5 = 2,
        /// so page 0 shows "1 / 3". With no buffs, -1 / 5 truncates to 0 and the text reads "1 /
        /// 1".
        /// </summary>
        private static void UpdatePageInfo(int page)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NBuffInfoPopup.SlotContainer slotContainer =
                field.BuffInfoPopup.Control.SlotContainer;

            slotContainer.BtnLeft.Enable();
            slotContainer.BtnRight.Enable();

            if (0 == page)
            {
                slotContainer.BtnLeft.Disable();
            }

            // The total is taken from the agent's full buff list, not from the page list, so it
            // counts every buff even though BuffList holds only one page.
            int lastPage = (field.PC.BuffManager.BuffList.Count - 1) / slotContainer.SlotList.Count;
            if (page == lastPage)
            {
                slotContainer.BtnRight.Disable();
            }

            string pageText = string.Empty + (page + 1) + " / " + (lastPage + 1);
            slotContainer.TextPage.SetText(pageText);
        }

        /// <summary>
        /// Runs when the loader finishes: it wires the close, cancel, slot and arrow handlers and
        /// shows page 0. The cancel button is set to state (false, false) until Focus sets it from
        /// the focused buff's UseCancel. If page 0 is empty, the popup is closed again.
        /// </summary>
        private static void LoadComplete(
            NGameObject.NObject.NField.NControl.BuffInfoPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // The control passed in must be the same object that Open stored in
            // field.BuffInfoPopup.
            Swift.Infra.Trace.Assert(objectControl == field.BuffInfoPopup);

            NGameObject.NObject.NField.NControl.BuffInfoPopup buffPopup = field.BuffInfoPopup;
            NGameObject.NControl.BuffInfoPopup control = buffPopup.Control;

            control.Enable();

            control.BtnClose.Handler
                = new NGameProcess.NField.NHandler.NControl.NBuffInfoPopup.Close();

            control.BtnCancel.Handler
                = new NGameProcess.NField.NHandler.NControl.NBuffInfoPopup.Cancel();

            control.BtnCancel.SetState(false, false);

            NGameObject.NControl.NBuffInfoPopup.SlotContainer slotContainer = control.SlotContainer;
            slotContainer.Initialize();

            slotContainer.SetHandler(new NGameProcess.NField.NHandler.NControl.NBuffInfoPopup.SelectSlot());
            slotContainer.BtnLeft.Handler = new NGameProcess.NField.NHandler.NControl.NBuffInfoPopup.Left();
            slotContainer.BtnRight.Handler = new NGameProcess.NField.NHandler.NControl.NBuffInfoPopup.Right();

            bool result = BuffInfoPopup.ChangePage(0);

            if (false == result)
            {
                BuffInfoPopup.Close();
            }
        }

        /// <summary>
        /// Shows a notice and opens nothing when the player has no buffs, and does nothing when the
        /// popup already exists. Otherwise the loader result is stored at once, so a second Open
        /// before loading ends is ignored, and LoadComplete's assert finds the same object.
        /// </summary>
        public static void Open()
        {
            NGameObject.NObject.Field field
                = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NObject.NField.Agent agent = field.PC;

            if (0 == agent.BuffManager.BuffList.Count)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(
                    "걸려있는 버프가 없습니다.",
                    ClientLogic.Table.NFlyweight.NMessage.MessageType.Static.Instance.Container.SearchCode("Alert"));
                return;
            }

            if (null != field.BuffInfoPopup)
            {
                return;
            }

            field.BuffInfoPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BuffInfoPopup>.Load(
                BuffInfoPopup.LoadComplete);
        }

        /// <summary>
        /// Unloads the popup and clears the field so that Open can create it again; a second Close
        /// does nothing.
        /// </summary>
        public static void Close()
        {
            NGameObject.NObject.Field field
                = NGameObject.NObject.Static.Instance.Field;

            if (null == field.BuffInfoPopup)
            {
                return;
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BuffInfoPopup>.Unload(
                field.BuffInfoPopup);

            field.BuffInfoPopup = null;
        }

        /// <summary>
        /// Focuses the index-th buff of the current page's BuffList, which is a slot position and
        /// not an index in the full buff list. A negative or too-large index, or a popup that is
        /// not loaded, leaves the focus unchanged. On success it highlights the slot, records
        /// FocusBuff for ChangePage to keep, sets the cancel button from the buff's UseCancel flag
        /// and refills the detail panel.
        /// </summary>
        public static void Focus(int index)
        {
            NGameObject.NObject.Field field
                = NGameObject.NObject.Static.Instance.Field;

            if (null == field.BuffInfoPopup ||
                null == field.BuffInfoPopup.Control)
            {
                return;
            }

            if (null == field.BuffInfoPopup.BuffList)
            {
                return;
            }

            NGameObject.NObject.NField.NAgent.BuffManager.Buff buff = null;
            int find = 0;
            // The list is walked by counting rather than by indexing, so an index past the end
            // simply finds no buff.
            foreach (NGameObject.NObject.NField.NAgent.BuffManager.Buff eachBuff in field.BuffInfoPopup.BuffList)
            {
                if (find != index)
                {
                    ++find;
                    continue;
                }

                buff = eachBuff;
                break;
            }

            if (null == buff)
            {
                return;
            }

            field.BuffInfoPopup.Control.SlotContainer.SetFocus(index);
            field.BuffInfoPopup.FocusBuff = buff;
            field.BuffInfoPopup.Control.BtnCancel.SetState(buff.LogicBuff.Flyweight.UseCancel, true);

            BuffInfoPopup.SetInformation(buff);
        }

        /// <summary>
        /// Adds a newly gained buff to the current page when a slot is free, filling the slot after
        /// the last used one, and returns true. If the page is already full, the buff is not shown,
        /// only the page text and arrows are refreshed, and false is returned. Focus and the detail
        /// panel are left as they are.
        /// </summary>
        public static bool Insert(NGameObject.NObject.NField.NAgent.BuffManager.Buff buff)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.BuffInfoPopup ||
                null == field.BuffInfoPopup.Control)
            {
                return false;
            }

            if (null == field.BuffInfoPopup.BuffList)
            {
                return false;
            }

            if (field.BuffInfoPopup.BuffList.Count >=
                field.BuffInfoPopup.Control.SlotContainer.SlotList.Count)
            {
                int page = field.BuffInfoPopup.Control.SlotContainer.CurrentPage;
                BuffInfoPopup.UpdatePageInfo(page);
                return false;
            }

            field.BuffInfoPopup.BuffList.Add(buff);

            // The new buff sits at the last list position, and that position equals its slot index
            // because slots and BuffList share positions.
            int index = field.BuffInfoPopup.BuffList.Count - 1;

            NGameObject.NControl.NBuffInfoPopup.BuffSlot slot =
                field.BuffInfoPopup.Control.SlotContainer.SlotList[index];

            BuffInfoPopup.SetSlot(slot, buff);
            return true;
        }

        /// <summary>
        /// Removes a buff and redraws from the current page downwards, stopping at the first page
        /// that still has buffs: removing the only buff on page 2 makes ChangePage(2) fail, so page
        /// 1 is shown. ChangePage rebuilds BuffList from the agent's buff manager. If no page has
        /// buffs, the manager is asserted to be empty and the popup closes.
        /// </summary>
        public static bool Remove(NGameObject.NObject.NField.NAgent.BuffManager.Buff buff)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.BuffInfoPopup ||
                null == field.BuffInfoPopup.Control)
            {
                return false;
            }

            if (null == field.BuffInfoPopup.BuffList)
            {
                return false;
            }

            field.BuffInfoPopup.BuffList.Remove(buff);

            int page = field.BuffInfoPopup.Control.SlotContainer.CurrentPage;
            for (int queryPage = page; queryPage >= 0; --queryPage)
            {
                bool result = BuffInfoPopup.ChangePage(queryPage);
                if (result)
                {
                    return true;
                }
            }

            Swift.Infra.Trace.Assert(0 == field.PC.BuffManager.BuffList.Count);
            BuffInfoPopup.Close();
            return false;
        }

        /// <summary>
        /// Refreshes the remaining-time text of each slot that holds a buff: empty for unlimited
        /// buffs, otherwise EndTick minus the current server tick, formatted by
        /// ConvertTimeFormatString. Slots past the page's buff count are left as they are. It reads
        /// field.BuffInfoPopup directly, so it expects the popup to be open.
        /// </summary>
        public static void UpdateRemainTime()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            System.Collections.Generic.List<NGameObject.NObject.NField.NAgent.BuffManager.Buff> buffList
                = field.BuffInfoPopup.BuffList;

            if (null == buffList ||
                0 == buffList.Count)
            {
                return;
            }

            NGameObject.NControl.NBuffInfoPopup.SlotContainer slotContainer
                = field.BuffInfoPopup.Control.SlotContainer;

            int index = 0;

            foreach (NGameObject.NControl.NBuffInfoPopup.BuffSlot buffSlot in slotContainer.SlotList)
            {
                if (buffList.Count <= index)
                {
                    ++index;
                    continue;
                }

                NGameObject.NObject.NField.NAgent.BuffManager.Buff buff = buffList[index];
                if (true == buff.LogicBuff.Unlimited)
                {
                    buffSlot.RemainTime.SetText(string.Empty);
                }
                else
                {
                    // The tick difference goes to ConvertTimeFormatString, which reads it as
                    // milliseconds.
                    long remainTime = (long)(buff.LogicBuff.EndTick - Logic.Static.Entity.ServerTick);
                    string convertRemainTime = BuffInfoPopup.ConvertTimeFormatString(remainTime);
                    buffSlot.RemainTime.SetText(convertRemainTime);
                }
                ++index;
            }
        }
    }
}
