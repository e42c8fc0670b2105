namespace NGameProcess.NField.NFunction.NExpedition
{
    using System;
    using System.Collections.Generic;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using ExpeditionFlyweight = Logic.NTable.NDynamic.Expedition;
    using ExpeditionItem = NGameObject.NControl.NExpedition.ExpeditionItem;

    /// <summary>
    /// Expedition info popup: the state of each dungeon in the list, the selected dungeon and mode,
    /// today's open times of the selected dungeon, and the expedition hot times that the server
    /// sends in its hot time list.
    /// </summary>
    public static class Expedition
    {
        private enum EState { NotOpen, Ready, Start, Clear }

        /// <summary>
        /// Second of the last per-frame refresh, so LateUpdate redraws the popup once a second.
        /// </summary>
        private static long refreshSecond = -1;

        public static void OnOpenInfoClose()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.Expedition)
                return;

            var infoPopup = field.Expedition.Control.InfoPopup;
            infoPopup.DungeonList.RemoveAll();
            infoPopup.OpenTimeList.RemoveAll();
            infoPopup.BossDescList.RemoveAll();

            Loader<NGameObject.NObject.NField.NControl.Expedition>.Unload(field.Expedition);
            field.Expedition = null;
        }

        public static void OnEnterPopupClose()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.ExpeditionEnterPopup)
                return;

            Loader<NGameObject.NObject.NField.NControl.ExpeditionEnterPopup>.Unload(field.ExpeditionEnterPopup);
            field.ExpeditionEnterPopup = null;
        }

        /// <summary>
        /// Rebuilds the container's hot time list from the server hot times of the expedition
        /// type (value is the ticket count, the two dates the window) and redraws an open popup.
        /// </summary>
        public static void HotTimeListUpdate()
        {
            var hotTimeTree = Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.HotTimeTree;
            hotTimeTree.Clear();
            foreach (Logic.HotTime.Stock stock in Logic.Static.HotTime.NoTree.Values)
            {
                if (Logic.HotTimeType.Type.Expedition != stock.type)
                    continue;

                var data = new ExpeditionFlyweight.ExpeditionHotTimeData();
                data.ticketCount = stock.value;
                data.OpenTime = stock.datetimeValue01;
                data.EndTime = stock.datetimeValue02;
                data.OpenTime_sec = (int)data.OpenTime.TimeOfDay.TotalSeconds;
                data.EndTime_sec = (int)data.EndTime.TimeOfDay.TotalSeconds;
                hotTimeTree.Add(data);
            }

            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.Expedition)
                return;

            var infoPopup = field.Expedition.Control.InfoPopup;
            infoPopup.HotTimeCheck = false;
            HotTimeAdd();
            OnRefreshDungeonInfo(true);
            selectBossTimeList(infoPopup.SelectIndex, true);
        }

        /// <summary>
        /// Marks the hot times that have not ended yet (addTime); HotTimeCheck is set when there is
        /// one, and only then the open time rows show their event mark.
        /// </summary>
        public static void HotTimeAdd()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.Expedition)
                return;

            var infoPopup = field.Expedition.Control.InfoPopup;
            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            foreach (var data in Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.HotTimeTree)
            {
                data.addTime = now < data.EndTime;
                if (data.addTime)
                    infoPopup.HotTimeCheck = true;
            }
        }

        /// <summary>
        /// Draws the state marks of every dungeon and the panel of the selected dungeon and mode.
        /// Without force (every frame from LateUpdate) it draws at most once per second.
        /// </summary>
        public static void OnRefreshDungeonInfo(bool force)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.Expedition)
                return;

            var infoPopup = field.Expedition.Control.InfoPopup;
            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            long second = now.Ticks / TimeSpan.TicksPerSecond;
            if (false == force && second == refreshSecond)
                return;
            refreshSecond = second;

            for (int i = 0; i < infoPopup.DungeonList.Count; ++i)
            {
                var dungeonInfo = infoPopup.GetListItem(i);
                if (null == dungeonInfo)
                    continue;

                ExpeditionFlyweight.OpenTime openTime;
                switch (GetState(dungeonInfo.ExpeditionFlyweight, now, out openTime))
                {
                    case EState.NotOpen: dungeonInfo.OnActiveNotOpenObject(); break;
                    case EState.Ready: dungeonInfo.OnActiveReadyObject(); break;
                    case EState.Start: dungeonInfo.OnActiveStartObject(); break;
                    default: dungeonInfo.OnActiveClearObject(); break;
                }
                dungeonInfo.SelectMark.SetActive(i == infoPopup.SelectIndex);
            }

            var select = infoPopup.GetListItem(infoPopup.SelectIndex);
            if (null == select)
                return;

            var flyweight = select.ExpeditionFlyweight;
            ExpeditionFlyweight.OpenTime slot;
            EState state = GetState(flyweight, now, out slot);
            bool running = null != slot && slot.startTime <= Pack(now);

            int count = (null != flyweight.RefreshData) ? flyweight.RefreshData.ticketCount : 0;
            int ticketCount = GetTicketCount();
            bool byTicket = running && 0 >= count && 0 < ticketCount;

            infoPopup.NotOpenDayFrame.SetActive(EState.NotOpen == state);
            infoPopup.TextTime.SetText((null != slot) ? FormatTime(slot) : string.Empty);
            infoPopup.TextEnterCount.SetText(count);
            infoPopup.TicketCount.SetText("x " + ticketCount);
            infoPopup.BtnCreate.gameObject.SetActive(false == byTicket);
            infoPopup.BtnQuickEnter.gameObject.SetActive(false == byTicket);
            infoPopup.BtnTicketCreate.gameObject.SetActive(byTicket);
            infoPopup.BtnTicketQuickEnter.gameObject.SetActive(byTicket);
            infoPopup.BtnCreate.SetState(running && 0 < count, true);
            infoPopup.BtnQuickEnter.SetState(running && 0 < count, true);

            if (false == force)
                return;

            var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            infoPopup.BossIcon.SetSprite(flyweight.BossBigIcon);

            // The arrows are switched off by their handlers at the ends; here they come back on
            // once there is a mode to move to.
            if (0 < infoPopup.SelectModeIndex)
                infoPopup.BtnModeLeft.SetState(true, true);
            if (infoPopup.SelectModeIndex + 1 < flyweight.ModeTree.Count)
                infoPopup.BtnModeRight.SetState(true, true);

            ExpeditionFlyweight.ModeData mode;
            if (false == flyweight.ModeTree.TryGetValue(infoPopup.SelectModeIndex, out mode))
                return;

            infoPopup.ModeIcon.SetSprite(mode.ModeIconName);
            infoPopup.TextBossName.SetText(language.GetMessage(mode.ModeBossName));
            infoPopup.TextLevel.SetText("Lv." + mode.MinLevel + " ~ " + mode.MaxLevel);
            infoPopup.TimeLimitIcon.SetActive(0 != mode.TimeLimit);
            infoPopup.TextTimeLimit.SetText(mode.TimeLimit);

            var drops = new List<string>();
            foreach (var drop in mode.DropList)
                drops.Add(language.GetMessage(drop.languageCode));
            infoPopup.TextItemDrop.SetText(string.Join("\n", drops.ToArray()));

            infoPopup.BossDescList.RemoveAll();
            var desc = infoPopup.BossDescList.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NExpedition.BossDescItem;
            desc.TextDesc.SetText(language.GetMessage(mode.BossDescription));
        }

        /// <summary>
        /// Lists today's open times of the dungeon at this list index: a time that has ended is
        /// shown inactive, the running one focused, and one that meets a marked hot time with the
        /// event mark. keepPosition keeps the scroll position of the list.
        /// </summary>
        public static void selectBossTimeList(int index, bool keepPosition)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.Expedition)
                return;

            var infoPopup = field.Expedition.Control.InfoPopup;
            infoPopup.OpenTimeList.RemoveAll();

            var dungeonInfo = infoPopup.GetListItem(index);
            if (null == dungeonInfo)
                return;

            var flyweight = dungeonInfo.ExpeditionFlyweight;
            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            ExpeditionFlyweight.OpenDay day;
            if (false == flyweight.OpenDayTree.TryGetValue((int)now.DayOfWeek, out day))
                return;

            int current = Pack(now);
            int count = (null != flyweight.RefreshData) ? flyweight.RefreshData.ticketCount : 0;
            bool ticketCheck = null != flyweight.RefreshData && flyweight.RefreshData.ticketCheck;
            foreach (var openTime in day.openTimeList)
            {
                var type = (current < openTime.endTime) ? ExpeditionItem.EType.Activate : ExpeditionItem.EType.Deactivate;
                bool focus = openTime.startTime <= current && current < openTime.endTime;
                var item = infoPopup.OpenTimeList.Add(new UIBase.NComponent.NList.ListItem(), true) as ExpeditionItem;
                item.setItem(type, FormatTime(openTime), count, ticketCheck, focus, infoPopup.HotTimeCheck && IsHotTime(now, openTime));
            }

            if (false == keepPosition)
                infoPopup.OpenTimeList.ResetPosition();
        }

        /// <summary>
        /// Not open: closed, before its first open time, or no time left today. Start: within an
        /// open time (slot is that time); Ready: slot is the next time today. Clear replaces Ready
        /// and Start once the dungeon has a success.
        /// </summary>
        private static EState GetState(ExpeditionFlyweight flyweight, DateTime now, out ExpeditionFlyweight.OpenTime slot)
        {
            slot = null;
            ExpeditionFlyweight.OpenDay day;
            if (false == flyweight.IsOpen || now < flyweight.FirstOpenTime || false == flyweight.OpenDayTree.TryGetValue((int)now.DayOfWeek, out day))
                return EState.NotOpen;

            int current = Pack(now);
            EState state = EState.NotOpen;
            foreach (var openTime in day.openTimeList)
            {
                if (openTime.startTime <= current && current < openTime.endTime)
                {
                    slot = openTime;
                    state = EState.Start;
                    break;
                }
                if (current < openTime.startTime && null == slot)
                {
                    slot = openTime;
                    state = EState.Ready;
                }
            }

            Logic.NFeature.NProperty.Expedition.ExpeditionDungeon dungeon;
            if (EState.NotOpen != state && Logic.Static.Entity.User.Expedition.ExpeditionDungeonTree.TryGetValue(flyweight.Index, out dungeon) && 0 < dungeon.success)
                return EState.Clear;
            return state;
        }

        private static bool IsHotTime(DateTime now, ExpeditionFlyweight.OpenTime openTime)
        {
            DateTime start = now.Date.AddHours(openTime.hour).AddMinutes(openTime.min);
            DateTime end = start.AddMinutes(openTime.durationMin);
            foreach (var data in Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.HotTimeTree)
            {
                if (data.addTime && data.OpenTime < end && start < data.EndTime)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Expedition tickets over all bag stacks.
        /// </summary>
        private static int GetTicketCount()
        {
            int ticketCount = 0;
            foreach (Logic.NFeature.Item item in Logic.Static.Entity.User.Bag.ItemTree.Values)
            {
                var ticket = item.Base.Flyweight.Ticket;
                if (true != ticket.Null && Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.Expedition == ticket.TicketType)
                    ticketCount += item.Normal.StackCount;
            }
            return ticketCount;
        }

        /// <summary>
        /// Packs the time of day as HHMMSS, as the open time table does.
        /// </summary>
        private static int Pack(DateTime time)
        {
            return time.Hour * 10000 + time.Minute * 100 + time.Second;
        }

        /// <summary>
        /// For example 20:00 for 90 minutes gives "20:00 ~ 21:30".
        /// </summary>
        private static string FormatTime(ExpeditionFlyweight.OpenTime openTime)
        {
            int end = openTime.hour * 60 + openTime.min + openTime.durationMin;
            return string.Format("{0:D2}:{1:D2} ~ {2:D2}:{3:D2}", openTime.hour, openTime.min, (end / 60) % 24, end % 60);
        }
    }
}
