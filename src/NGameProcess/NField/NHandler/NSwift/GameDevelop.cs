/*
 * Implements the developer event interface for the field. Most replies become one console line per
 * entry, built with string.Format or concatenation. The dev command and cheat lists instead fill
 * the option control's menus and easy command panel. OptionControl returns null when the field or
 * its option is absent, and the two methods that need it then do nothing.
 */
using System;
using System.Collections.Generic;
using Console = Logic.Static.Console;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Developer command replies in the field. The server's answers and reports go to the developer
    /// console; the help lists fill the old option's dev command menus and easy dev command list.
    /// </summary>
    internal class GameDevelop : Logic.NEvent.IGameDevelop
    {
        public GameDevelop()
        {
        }

        /// <summary>
        /// This is shared by OnDevCommand and OnCheat, and a null result means there is no menu to
        /// fill.
        /// </summary>
        private static NGameObject.NControl.Option OptionControl()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.Option)
                return null;
            return field.Option.Control;
        }

        public void OnCommand(List<string> stringList)
        {
            // Each string goes to the console on its own line, in list order.
            foreach (string text in stringList)
                Console.Show(text);
        }

        /// <summary>
        /// The commands one step below the path asked for: they go to the menu of that step, and the
        /// menus after it start empty again.
        /// </summary>
        public void OnDevCommand(int index, List<string> stringList)
        {
            NGameObject.NControl.Option control = OptionControl();
            // An index outside the menu array is dropped; with three menus, only 0 to 2 are
            // accepted.
            if (null == control || index < 0 || index >= control.DevCommandMenu.Length)
                return;

            // Clearing starts at index itself. For example, index 1 of 3 clears menus 1 and 2,
            // keeps 0, and then fills menu 1.
            for (int i = index; i < control.DevCommandMenu.Length; ++i)
                control.DevCommandMenu[i].Clear();
            control.DevCommandMenu[index].CommandList.AddRange(stringList);
            // The entries are joined with commas, for example "DevCommand 1 : a, b".
            Console.Show("DevCommand " + index + " : " + string.Join(", ", stringList.ToArray()));
        }

        public void OnDevShop(int from)
        {
            Console.Show("DevShop : " + from);
        }

        /// <summary>
        /// The cheat commands: the easy dev command panel opens on their list, a row sending its
        /// command with the number typed on the pad.
        /// </summary>
        public void OnCheat(List<string> stringList)
        {
            NGameObject.NControl.Option control = OptionControl();
            if (null == control)
                return;

            NGameObject.NControl.NOption.DevCommandSet set = control.EasyDevCommandSet;
            set.gameObject.SetActive(true);
            // The panel is initialized and emptied before refilling, so each call replaces the
            // previous cheat rows rather than adding to them.
            set.Initialize();
            set.CommandList.RemoveAll();
            foreach (string command in stringList)
            {
                // Label and Button are reached through the cast of the added row to
                // DevCommandSetListItem.
                var item = set.CommandList.Add(new UIBase.NComponent.NList.ListItem()) as NGameObject.NControl.NOption.DevCommandSetListItem;
                item.Label.SetText(command, false);
                // Each row's handler keeps its own command string.
                item.Button.Handler = new NControl.NOption.EasyDevCommandTouchListItem(command);
            }
        }

        public void OnDevConfig(string type, string value)
        {
            Console.Show("DevConfig " + type + " : " + value);
        }

        public void OnUpgradeResult(List<Logic.NEvent.UpgradeResult> resultList)
        {
            // One line is printed per result, with the item index, the level and the upgrade,
            // downgrade, nothing and seald counts.
            foreach (Logic.NEvent.UpgradeResult result in resultList)
                Console.Show(string.Format("Upgrade {0} level {1} : upgrade {2}, downgrade {3}, nothing {4}, seald {5}", result.itemIndex, result.level, result.upgrade, result.downgrade, result.nothing, result.seald));
        }

        public void OnReportRandomBox(List<Logic.NEvent.ReportRandomBox> resultList)
        {
            // Each result prints the box used and its total count, then the item drawn with its
            // stack and draw counts.
            foreach (Logic.NEvent.ReportRandomBox result in resultList)
                Console.Show(string.Format("RandomBox {0} x{1} : {2} x{3} drawn {4}", result.useItemCode, result.totalCount, result.resultItemCode, result.stackCount, result.drawCount));
        }

        public void OnReportGacha(List<List<Logic.NEvent.ReportGacha>> resultBundle)
        {
            // The inner lists are printed one after another, flattened into consecutive lines;
            // bonus results get " (bonus)" appended.
            foreach (List<Logic.NEvent.ReportGacha> resultList in resultBundle)
                foreach (Logic.NEvent.ReportGacha result in resultList)
                    Console.Show(string.Format("Gacha {0} x{1} : {2} x{3} drawn {4}{5}", result.useItemCode, result.totalCount, result.resultItemCode, result.stackCount, result.drawCount, result.bonus ? " (bonus)" : string.Empty));
        }

        public void OnReportJewelCombine(Logic.NEvent.ReportJewelCombine result)
        {
            // A single combine report gives one line: the command item, the count, the success and
            // fail counts and the result item.
            Console.Show(string.Format("JewelCombine {0} x{1} : success {2}, fail {3}, {4}", result.CommandItem, result.Count, result.SuccessCount, result.FailCount, result.ResultItemCode));
        }

        public void OnReportJewelTransform(string commandItem, int count, List<Logic.NEvent.ReportJewelTransform> resultList)
        {
            // commandItem and count repeat on every result line.
            foreach (Logic.NEvent.ReportJewelTransform result in resultList)
                Console.Show(string.Format("JewelTransform {0} x{1} : {2} x{3}", commandItem, count, result.ResultItemCode, result.StackCount));
        }

        public void OnReportEventRoulette(List<Logic.NEvent.ReportEventRoulette> resultList)
        {
            // Each line shows the roulette index and count, then the item code and stack count.
            foreach (Logic.NEvent.ReportEventRoulette result in resultList)
                Console.Show(string.Format("EventRoulette {0} x{1} : {2} x{3}", result.RouletteIndex, result.Count, result.ItemCode, result.StackCount));
        }

        public void OnServerTime(DateTime serverTime)
        {
            // The time is printed to the minute as year-month-day hour:minute, and seconds are
            // dropped.
            Console.Show("ServerTime : " + serverTime.ToString("yyyy-MM-dd HH:mm"));
        }

        public void OnSetCheatGuildAttendance(bool isCheat)
        {
            Console.Show("GuildCheatAttendance : " + isCheat);
        }

        public void OnReportGoldApple(List<Logic.NEvent.ReportGoldApple> resultList)
        {
            // This uses the same layout as the random box report.
            foreach (Logic.NEvent.ReportGoldApple result in resultList)
                Console.Show(string.Format("GoldApple {0} x{1} : {2} x{3} drawn {4}", result.useItemCode, result.totalCount, result.resultItemCode, result.stackCount, result.drawCount));
        }

        public void OnDevelopEcho(string type, int key, object value)
        {
            Console.Show("DevelopEcho " + type + " " + key + " : " + value);
        }
    }
}
