/*
 * Runs the daily dungeon window: Open loads it, LoadComplete wires the buttons, and the window
 * then builds a boss list from the "DailyDungeon" entries of the dungeon table. LoadComplete also
 * marks bosses by weekday and focuses the first boss that can be entered today. The field object's
 * DailyDungeon holds the shared state: ListItemTree maps each table flyweight to its list item,
 * and Flyweight records the focused boss. FocusDungeon and SelectDay walk ListItemTree, so
 * CreateBossList must run before either of them. The arrow methods scroll the list one item step
 * at a time, and UpdateInitTime shows a throttled countdown to the daily reset hour.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Swift.Infra;
using static Logic.NFeature.NProperty.Ticket;
using DayElement = Logic.NTable.NFlyweight.NThemaDungeon.DailyDungeon.DayElement;
using ModeElement = Logic.NTable.NFlyweight.NThemaDungeon.DailyDungeon.ModeElement;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using NGameProcess.NField.NHandler.NControl;
using NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NDailyDungeon;
using Right = NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NDailyDungeon.Right;
using Left = NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NDailyDungeon.Left;
using NObject = NGameObject.NObject;
using NControl = NGameObject.NControl;
using Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight;
using Mode = Logic.NTable.NFlyweight.NThemaDungeon.NDailyDungeon.Mode;
using Language = ClientLogic.Table.NFlyweight.NLanguage.Language;
namespace NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon
{
    static public class DailyDungeon
    {
        /// <summary>
        /// Does nothing if the window object already exists, so the window is loaded only once.
        /// LoadComplete asserts that the object passed to it is the one stored here in
        /// field.DailyDungeon.
        /// </summary>
        static public void Open()
        {
            NObject.Field field = NObject.Static.Instance.Field;
            if (null != field.DailyDungeon)
            {
                return;
            }
            field.DailyDungeon = NResource.NUI.Loader<NObject.NField.NControl.NThemaDungeon.NDailyDungeon.DailyDungeon>.Load(LoadComplete);
        }
        static public void Close()
        {
            NObject.Field field = NObject.Static.Instance.Field;
            if (null == field.DailyDungeon)
            {
                return;
            }
            // Clearing the field after unloading lets a later Open load the window again. Calling
            // Close on a window that was never opened does nothing.
            NResource.NUI.Loader<NObject.NField.NControl.NThemaDungeon.NDailyDungeon.DailyDungeon>.Unload(field.DailyDungeon);
            field.DailyDungeon = null;
        }

        static public void CreateBossList()
        {
            const bool isNullAllow = true;
            NObject.Field field = NObject.Static.Instance.Field;

            // Both the tree and the visible list are emptied first, so repeated calls rebuild the
            // list instead of appending duplicates.
            field.DailyDungeon.ListItemTree.Clear();

            NControl.NThemaDungeon.NDailyDungeon.DailyDungeon control = field.DailyDungeon.Control;
            control.BossList.RemoveAll();

            List<Flyweight> table;
            // The assert compares the lookup result with true, so the table must have a
            // "DailyDungeon" entry; otherwise table is null and the loop below cannot run.
            bool result = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.DungeonTree.TryGetValue("DailyDungeon", out table);
            Trace.Assert((isNullAllow == result));
            // Each table entry gets one list item, with a SelectBoss handler bound to that
            // flyweight, and ListItemTree maps the flyweight to that item.
            foreach (Flyweight flyweight in table)
            {
                var item = control.BossList.Add(new UIBase.NComponent.NList.ListItem());
                var boss = item as NControl.NThemaDungeon.NDailyDungeon.ListItem;
                boss.Button.Handler = new SelectBoss(flyweight);
                boss.Thumbnail.SetSprite(flyweight.DailyDungeon.Flyweight.BossIconName.Value, true);
                field.DailyDungeon.ListItemTree.Add(flyweight, boss);
            }
            control.BossList.Sort();
        }

        /// <summary>
        /// Maps a position to a flyweight by counting entries in table order, so index 2 focuses
        /// the third entry. An index at or past the table size matches nothing, and the current
        /// focus is left unchanged.
        /// </summary>
        static public void FocusDungeon(int listItemIndex)
        {
            const bool isNullAllow = true;
            NObject.Field field = NObject.Static.Instance.Field;
            NControl.NThemaDungeon.NDailyDungeon.DailyDungeon control = field.DailyDungeon.Control;

            List<Flyweight> table;
            bool result = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.DungeonTree.TryGetValue("DailyDungeon", out table);
            Trace.Assert((isNullAllow == result));

            int elementIndex = 0;
            foreach (Flyweight element in table)
            {
                if (listItemIndex != elementIndex)
                {
                    ++elementIndex;
                    continue;
                }
                FocusDungeon(element);
                break;
            }
        }

        static public void FocusDungeon(Flyweight focusFlyweight)
        {
            NObject.Field field = NObject.Static.Instance.Field;

            NControl.NThemaDungeon.NDailyDungeon.DailyDungeon control = field.DailyDungeon.Control;
            // The button is selected only for the item whose flyweight is the same object as
            // focusFlyweight; every other button is set to unselected.
            foreach (var itemPair in field.DailyDungeon.ListItemTree)
            {
                Flyweight elementFlyweight = itemPair.Key;
                NControl.NThemaDungeon.NDailyDungeon.ListItem item = itemPair.Value;
                bool isSelected = ((focusFlyweight == elementFlyweight) ? true : false);
                item.Button.SetState(isSelected, true);
            }

            // If no mode covers the player's level, the function returns here after the highlight.
            // The detail text then keeps its previous values, the stored Flyweight follows the
            // chosen boss and the start button is disabled.
            ModeElement modeElement = GetSuitableMode(focusFlyweight);
            if (null == modeElement)
            {
                field.DailyDungeon.Flyweight = focusFlyweight;
                control.StartButton.SetState(false, false);
                return;
            }
            // The level range, recommended combat and rewards come from the matched mode, not the
            // dungeon, so the same boss shows different details to players in different level
            // bands.
            Mode.Flyweight mode = modeElement.Code.Flyweight;
            Logic.NTable.NFlyweight.NThemaDungeon.DailyDungeon.Flyweight dungeon = focusFlyweight.DailyDungeon.Flyweight;


            //보스 정보
            string spriteBossCutout = dungeon.BossBigIconName.Value;
            string strBossName = Language .Static.Instance.GetMessage(dungeon.BossLanguage.Value);
            string strLevelFormat = "{0} ~ {1}";
            // For example, MinLevel 30 and MaxLevel 49 produce "30 ~ 49".
            string strLevel = string.Format(strLevelFormat, mode.MinLevel.Value, mode.MaxLevel.Value);
            string strCombatFormat = "{0} 이상";
            string strCombat = string.Format(strCombatFormat, Common.FormatMoneyType((ulong)mode.RecommendCombat.Value));

            control.BossThumbnail.SetSprite(spriteBossCutout);
            control.BossName.SetText(strBossName);
            control.RecommendLevel.SetText(strLevel);
            control.RecommendCombat.SetText(strCombat);

            //보상 정보
            BinaryFlyweight jewelItem = mode.Jewel.pair as BinaryFlyweight;
            string spriteName_Jewel = jewelItem.IconName;
            string strJewelName = Language.Static.Instance.GetMessage(mode.JewelNameLanguage.Value);
            string strJewelStat = Language.Static.Instance.GetMessage(mode.JewelOptionLanguage.Value);

            control.JewelIcon.SetSprite(spriteName_Jewel);
            control.JewelName.SetText(strJewelName);
            control.JewelStat.SetText(strJewelStat);

            string strBooty = Language.Static.Instance.GetMessage(mode.BootyLanguage.Value);
            control.Booty.SetText(strBooty);

            field.DailyDungeon.Flyweight = focusFlyweight;

            // The start button is enabled and made active only when IsPossibleEnter allows entry.
            // That check uses the server's current weekday, not the day picked with SelectDay.
            bool isPossible = IsPossibleEnter(focusFlyweight);
            control.StartButton.SetState(isPossible, isPossible);
        }

        /// <summary>
        /// Switches the week tab to the day's DayOfWeek number (Sunday is 0) and covers every boss
        /// whose DayTree has no key for that day. All covers are cleared first, so with DevOpen
        /// none stay visible.
        /// </summary>
        static public void SelectDay(DayOfWeek day)
        {
            NObject.Field field = NObject.Static.Instance.Field;

            NControl.NThemaDungeon.NDailyDungeon.DailyDungeon control = field.DailyDungeon.Control;
            control.WeekButtons.Change((int)day);

            foreach (var itemPair in field.DailyDungeon.ListItemTree)
            {
                Flyweight elementFlyweight = itemPair.Key;
                NControl.NThemaDungeon.NDailyDungeon.ListItem item = itemPair.Value;
                item.Cover.SetActive(false);
                if (Logic.Static.Entity.User.ThemaDungeon.DevOpen)
                {
                    continue;
                }
                DayElement userDay;
                if (false == elementFlyweight.DailyDungeon.Flyweight.DayTree.TryGetValue(day, out userDay))
                {
                    item.Cover.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Scrolls the boss list one step toward its left end. If it stopped between items, it
        /// moves only as far as the nearest item boundary.
        /// </summary>
        static public void MoveLeftList()
        {
            NControl.NThemaDungeon.NDailyDungeon.DailyDungeon control = NObject.Static.Instance.Field.DailyDungeon.Control;
            // An x of exactly 0 means the list is already at its left end, so nothing moves.
            if (0 == control.BossList.ScrollView.transform.localPosition.x)
            {
                return;
            }

            const int itemSpace = 14;
            NControl.NThemaDungeon.NDailyDungeon.ListItem itemSize = control.BossList.Item as NControl.NThemaDungeon.NDailyDungeon.ListItem;
            // One step is the template item's thumbnail width plus the 14-unit gap. For example, a
            // width of 100 gives a step of 114.
            int value = (itemSize.Thumbnail.Sprite.width + itemSpace);

            float reviseRight = value;
            float concatX = (control.BossList.ScrollView.transform.localPosition.x + value);
            // If x plus one step reaches 156 or more, the list moves by that whole sum instead of
            // by one step.
            if (156.0f <= concatX)
            {
                reviseRight = concatX;
            }
            else
            {
                // Otherwise a partial offset snaps to a step boundary. With step 114 and x = -300,
                // the remainder is -72 (C# keeps the dividend's sign), so the move is 114 - (114 -
                // 72) = 72 and x ends at -228. From -228 the remainder is 0 and the move is a full
                // 114.
                float modifiedX = (control.BossList.ScrollView.transform.localPosition.x % value);
                if (0 != modifiedX)
                {
                    reviseRight -= (value + modifiedX);
                }
            }
            control.BossList.ScrollView.DisableSpring();
            control.BossList.ScrollView.MoveRelative(new UnityEngine.Vector2(reviseRight, 0));
        }

        static public void MoveRightList()
        {
            NControl.NThemaDungeon.NDailyDungeon.DailyDungeon control = NObject.Static.Instance.Field.DailyDungeon.Control;

            const int itemSpace = 14;
            NControl.NThemaDungeon.NDailyDungeon.ListItem itemSize = control.BossList.Item as NControl.NThemaDungeon.NDailyDungeon.ListItem;
            int value = (itemSize.Thumbnail.Sprite.width + itemSpace);

            // The right limit is the list length offset by the panel width. With 10 items, step
            // 114 and a 500-wide panel, minRight is -1140 and maxRight is -640; once x is below
            // -640, nothing moves.
            float minRight = (control.BossList.ListItem.Count * -value);
            float maxRight = (minRight + control.BossList.ScrollView.panel.width);
            if (control.BossList.ScrollView.transform.localPosition.x < maxRight)
            {
                return;
            }

            // The move snaps x leftward to the next step boundary. At x = -300 the remainder is
            // -72, so the move is -(114 - 72) = -42 and x ends at -342; from a boundary such as
            // -228 it moves a full step to -342.
            float modifiedX = (control.BossList.ScrollView.transform.localPosition.x % value);
            float reviseRight = (value + modifiedX);
            control.BossList.ScrollView.DisableSpring();
            control.BossList.ScrollView.MoveRelative(new Vector2(-reviseRight, 0));
        }

        /// <summary>
        /// Returns early until InitTicketUpdateIntervalSecond has passed since
        /// InitTicketLastUpdateTime. That timestamp changes only when the text is actually
        /// rewritten.
        /// </summary>
        static public void UpdateInitTime(DateTime currentTime)
        {
            NObject.Field field = NObject.Static.Instance.Field;

            NControl.NThemaDungeon.NDailyDungeon.DailyDungeon control = field.DailyDungeon.Control;

            //천지 UI 갱신주기 마다 체크.
            TimeSpan deltaTime = (currentTime - field.DailyDungeon.InitTicketLastUpdateTime);
            if (deltaTime.TotalSeconds < field.DailyDungeon.InitTicketUpdateIntervalSecond)
            {
                return;
            }

            int hour = Logic.NConfig.Static.NService.InitTime.InitDailyDungeonHour;
            // The next reset is today at InitDailyDungeonHour, or tomorrow once that moment has
            // passed. With hour 5 and the time 22:30, the target is 05:00 the next day and the
            // text gets 6 and 30. The remaining time is always under 24 hours, so Hours holds the
            // full hour count.
            DateTime modifiedTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, hour, 0, 0);
            if (currentTime > modifiedTime)
            {
                modifiedTime = modifiedTime.AddDays(1);
            }

            TimeSpan remainTime = (modifiedTime - currentTime);
            string strInitTimeFormat = "{0}시간 {1}분";
            string strInitTime = string.Format(strInitTimeFormat, remainTime.Hours, remainTime.Minutes);
            control.TicketInitTime.SetText(strInitTime);
            field.DailyDungeon.InitTicketLastUpdateTime = currentTime;
        }

        /// <summary>
        /// Collects, in table order, each DailyDungeon entry that IsPossibleEnter accepts. With
        /// DevOpen set, that is the whole table.
        /// </summary>
        static private List<Flyweight> GetListPossibleEnter()
        {
            const bool IsNullAllow = true;
            List<Flyweight> listFlyweight = new List<Flyweight>();

            NObject.Field field = NObject.Static.Instance.Field;

            List<Flyweight> table;
            bool result = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.DungeonTree.TryGetValue("DailyDungeon", out table);
            Swift.Infra.Trace.Assert((IsNullAllow == result));
            foreach (Flyweight flyweight in table)
            {
                bool isPossible = IsPossibleEnter(flyweight);
                if (false == isPossible)
                {
                    continue;
                }
                listFlyweight.Add(flyweight);
            }
            return listFlyweight;
        }

        /// <summary>
        /// Entry depends only on DevOpen or on whether the dungeon's DayTree has a key for the
        /// current weekday of the server clock's local time. Player level and modes are not checked
        /// here.
        /// </summary>
        static private bool IsPossibleEnter(Flyweight flyweight)
        {
            //개발자 오픈이면 컨텐츠 들어갈 수 있음.
            if (Logic.Static.Entity.User.ThemaDungeon.DevOpen)
            {
                return true;
            }
            // 오픈 중인지 체크.
            DateTime localTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            DayOfWeek day = localTime.DayOfWeek;
            return flyweight.DailyDungeon.Flyweight.DayTree.ContainsKey(day);
        }

        /// <summary>
        /// Returns the first mode, in the dungeon's Mode order, whose MinLevel to MaxLevel range
        /// holds the player's level, both ends included. With ranges 1–30 and 30–60, a level-30
        /// player gets the first. A null result means no range fits, and FocusDungeon handles that
        /// case.
        /// </summary>
        static private ModeElement GetSuitableMode(Flyweight flyweight)
        {
            Trace.Assert(null != flyweight.DailyDungeon.Flyweight);

            int playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            foreach (ModeElement element in flyweight.DailyDungeon.Flyweight.Mode)
            {
                int min = element.Code.Flyweight.MinLevel.Value;
                int max = element.Code.Flyweight.MaxLevel.Value;
                if (( min > playerLevel) || (playerLevel > max))
                {
                    continue;
                }
                return element;
            }
            return null;
        }

        /// <summary>
        /// After the handlers are set, this fills the ticket count and builds the boss list. Only
        /// then does it call SelectDay and FocusDungeon, which both walk the ListItemTree that
        /// CreateBossList fills.
        /// </summary>
        static private void LoadComplete(NObject.NField.NControl.NThemaDungeon.NDailyDungeon.DailyDungeon objectControl)
        {
            NObject.Field field = NObject.Static.Instance.Field;

            Trace.Assert(objectControl == field.DailyDungeon);

            NControl.NThemaDungeon.NDailyDungeon.DailyDungeon control = field.DailyDungeon.Control;
            control.Enable(true);
            control.AutoHuntButton.Handler = new AutoHunt();
            control.CloseButton.Handler = new Close();
            control.HelpButton.Handler = new Help();
            control.LeftButton.Handler = new Left();
            control.RightButton.Handler = new Right();
            control.StartButton.Handler = new Start();
            control.WeekButtons.Link(new SelectDay());

            //티켓수.
            int ticketCount = 0;
            TicketData ticketData;
            // The ticket count shows 0 when the user's TicketTree has no entry under key 4.
            bool result = Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue(4, out ticketData);
            if (true == result)
            {
                ticketCount = ticketData.count;
            }
            control.TicketCount.SetText(ticketCount.ToString());

            //보스 리스트 생성.
            CreateBossList();

            //초기 보스 정보.
            var currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            var dayOfWeek = currentTime.DayOfWeek;
            SelectDay(dayOfWeek);
            List<Flyweight> listPossibleEnterFlyweight = GetListPossibleEnter();
            // When nothing can be entered today, no boss is focused, so the details and the start
            // button keep the state they had when loaded. UpdateInitTime then reuses the same
            // currentTime, but its interval check may still skip the text.
            if (0 < listPossibleEnterFlyweight.Count)
            {
                //입장가능한 컨텐츠 중 제일 왼쪽에 위치한 요소를 선택한다.
                Flyweight leftFlyweight = listPossibleEnterFlyweight[0];
                FocusDungeon(leftFlyweight);
            }

            //천지막 초기화 시간 설정.
            UpdateInitTime(currentTime);
        }
    }
}
