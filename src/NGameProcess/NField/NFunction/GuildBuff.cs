/*
 * Drives the guild buff tab of the guild menu. InitGuildBuff wires the buttons and icons.
 * RefreshGuildBuff builds the page from the buff table and the guild's BuffTree, and the focused
 * icon then feeds SetDescriptionView and SetIconCoolTime. Every view access goes through InfoGroup
 * and every guild read through MyGuild, both fetched fresh on each call. BuffTree, keyed by a
 * flyweight's Index, is the shared state: a present key means that level is learnt, and its entry
 * holds the use count and last use time that SetBuffUseCount writes and SetIconCoolTime reads.
 */
using System;
using System.Collections.Generic;
using BuffFlyweight = Logic.NTable.NFlyweight.NGuild.Buff.Flyweight;
using BuffIcon = NGameObject.NControl.NGuildMenu.BuffIcon;
using InfoGroupHandler = NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup;

namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// The guild skill tab: one icon per guild buff line (the level the guild has learnt, else
    /// the line's first level), paged over the icon list; the focused one is described, bought,
    /// levelled up or used. FocusBuffIndex and the icons' index are 1-based.
    /// </summary>
    public static class GuildBuff
    {
        /// <summary>
        /// Walks Field, GuildMenu and Control in turn, so any missing link yields null instead of
        /// throwing; callers that check for null then skip their work.
        /// </summary>
        private static NGameObject.NControl.NGuildMenu.InfoGroup InfoGroup
        {
            get
            {
                NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
                if (null == objectField || null == objectField.GuildMenu || null == objectField.GuildMenu.Control)
                    return null;
                return objectField.GuildMenu.Control.InfoGroup;
            }
        }

        private static Logic.NFeature.Guild MyGuild
        {
            get { return Logic.Static.Entity.User.Property.Guilder.Guild; }
        }

        /// <summary>
        /// A null or empty code returns an empty string without a table lookup, so a blank language
        /// column clears its label.
        /// </summary>
        private static string Message(string code)
        {
            if (string.IsNullOrEmpty(code))
                return string.Empty;
            return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(code);
        }

        /// <summary>
        /// A level is learnt when its Index is a key of the guild's BuffTree; with no guild,
        /// nothing is learnt.
        /// </summary>
        private static bool IsLearnt(BuffFlyweight flyweight)
        {
            Logic.NFeature.Guild guild = MyGuild;
            return null != guild && guild.BuffTree.ContainsKey((int)flyweight.Index.Value);
        }

        /// <summary>
        /// Needs the info group to exist, as it is used here without a check. Each icon's button
        /// gets the icon itself as return key, so SelectBuffIcon knows which icon was pressed; the
        /// next-level description starts closed.
        /// </summary>
        public static void InitGuildBuff()
        {
            var infoGroup = InfoGroup;
            infoGroup.UseBuffButton.Handler = new InfoGroupHandler.UseBuff();
            // Buying and levelling up both cost crystals: the purchase popup asks first.
            infoGroup.BuyBuff.Handler = new InfoGroupHandler.LearnBuff();
            infoGroup.BuyBuff.SetReturnKey(true);
            infoGroup.LevelUpBuff.Handler = new InfoGroupHandler.LearnBuff();
            infoGroup.LevelUpBuff.SetReturnKey(true);
            infoGroup.CheckNextLevelButton.Handler = new InfoGroupHandler.ShowNextDesc();
            foreach (BuffIcon icon in infoGroup.IconList)
            {
                icon.Button.Handler = new InfoGroupHandler.SelectBuffIcon();
                icon.Button.SetReturnKey(icon);
            }
            infoGroup.SetNextDescType(NGameObject.NControl.NGuildMenu.InfoGroup.ENextDescType.Close);
        }

        /// <summary>
        /// The guild's buffs changed: the tab is drawn again while it is open (its first opening
        /// sets its page, ChangeTab).
        /// </summary>
        public static void RefreshGuildBuff()
        {
            var infoGroup = InfoGroup;
            if (null == infoGroup || false == infoGroup.GuildBuff.activeSelf || 0 == infoGroup.BuffPage)
                return;
            // Reuses the stored page and focus, so a redraw keeps the player's place.
            RefreshGuildBuff(infoGroup.BuffPage, infoGroup.FocusBuffIndex);
        }

        public static void RefreshGuildBuff(int page, int focusIndex)
        {
            var infoGroup = InfoGroup;
            Logic.NFeature.Guild guild = MyGuild;
            if (null == infoGroup || null == guild)
                return;

            // Only root flyweights start a line and the other levels are reached through
            // nextFlyweight, so each line takes one icon whatever its number of levels.
            var lines = new List<BuffFlyweight>();
            foreach (var it in Logic.NTable.NFlyweight.NGuild.Buff.Static.Instance.Container)
            {
                BuffFlyweight flyweight = it as BuffFlyweight;
                if (null != flyweight && flyweight.root)
                    lines.Add(flyweight);
            }

            int perPage = infoGroup.IconList.Count;
            for (int i = 0; i < perPage; ++i)
            {
                BuffIcon icon = infoGroup.IconList[i];
                int line = (page - 1) * perPage + i;
                icon.gameObject.SetActive(line < lines.Count);
                if (lines.Count <= line)
                    continue;

                BuffFlyweight shown = lines[line];
                // Walks the whole chain and keeps the last learnt level, so a guild holding level
                // 3 of a line shows level 3; with none learnt the root stays.
                for (BuffFlyweight level = lines[line]; null != level; level = level.nextFlyweight)
                {
                    if (IsLearnt(level))
                        shown = level;
                }
                SetSlot(icon, shown, i + 1, i + 1 == focusIndex);
            }
            // Left arrow from page 2 on; right arrow while lines remain beyond this page, e.g. 6
            // icons and 13 lines: page 2 ends at 12 < 13, so the arrow shows and page 3 holds one
            // icon.
            infoGroup.LeftArrow.gameObject.SetActive(1 < page);
            infoGroup.RightArrow.gameObject.SetActive(page * perPage < lines.Count);

            // focusIndex is 1-based and must lie within the icon list; an icon that was never
            // filled has no flyweight and leaves the description as it was.
            BuffIcon focused = infoGroup.IconList[focusIndex - 1];
            if (null != focused.flyweight)
                SetDescriptionView(focused, focused.flyweight);
            // Runs last, after the icons are set, since it reads the focused icon's flyweight.
            SetIconCoolTime();
        }

        /// <summary>
        /// The flyweight and 1-based index stored on the icon are what the description, cool time
        /// and icon handlers later read.
        /// </summary>
        public static void SetSlot(BuffIcon icon, BuffFlyweight flyweight, int index, bool focus)
        {
            icon.flyweight = flyweight;
            icon.index = index;
            icon.Icon.SetSprite(flyweight.IconName.Value, false);
            icon.Focus.SetActive(focus);
        }

        /// <summary>
        /// The focused buff's name, level and target; a buff not learnt yet is bought, a learnt
        /// one is used or levelled up while a next level exists.
        /// </summary>
        public static void SetDescriptionView(BuffIcon icon, BuffFlyweight flyweight)
        {
            var infoGroup = InfoGroup;
            infoGroup.IconSprite.spriteName = flyweight.IconName.Value;
            infoGroup.BuffName.SetText(Message(flyweight.Language.Value));
            infoGroup.BuffLevel.SetText(Message(flyweight.CurrentLevel.Value));
            infoGroup.BuffType.SetText(Message(flyweight.ActiveTarget.Value));

            // Learnt is checked for this exact level; called from RefreshGuildBuff this is the
            // highest learnt level, so BuyBuff shows only for a line with no level learnt.
            bool learnt = IsLearnt(flyweight);
            bool hasNext = null != flyweight.nextFlyweight;
            infoGroup.BuyBuff.gameObject.SetActive(false == learnt);
            infoGroup.LevelUpBuff.gameObject.SetActive(learnt && hasNext);
            infoGroup.CheckNextLevelButton.gameObject.SetActive(hasNext);
        }

        /// <summary>
        /// Writes into the guild's BuffTree entry without redrawing; SetIconCoolTime reads these
        /// values later. With no guild, or a buff the guild hasn't learnt, nothing changes.
        /// </summary>
        public static void SetBuffUseCount(int buffIndex, int useCount, DateTime useTime)
        {
            Logic.NFeature.Guild guild = MyGuild;
            Logic.NFeature.Guild.GuildBuff buff;
            if (null == guild || false == guild.BuffTree.TryGetValue(buffIndex, out buff))
                return;

            buff.useCount = useCount;
            buff.useTime = useTime;
        }

        /// <summary>
        /// The focused buff can be used again once its cool time (milliseconds) has passed since
        /// its last use; until then the time left shows and the dummy button stands in.
        /// </summary>
        public static void SetIconCoolTime()
        {
            var infoGroup = InfoGroup;
            Logic.NFeature.Guild guild = MyGuild;
            // FocusBuffIndex below 1 means no icon is focused.
            if (null == infoGroup || null == guild || infoGroup.FocusBuffIndex < 1)
                return;

            BuffFlyweight flyweight = infoGroup.IconList[infoGroup.FocusBuffIndex - 1].flyweight;
            Logic.NFeature.Guild.GuildBuff buff = null;
            if (null != flyweight)
                guild.BuffTree.TryGetValue((int)flyweight.Index.Value, out buff);

            // With no learnt entry, left stays zero: neither use button shows and the count reads
            // 0.
            TimeSpan left = TimeSpan.Zero;
            if (null != buff)
                left = buff.useTime.AddMilliseconds(flyweight.CoolTime.IndividualTimeLength.Value) - Swift.Infra.Clock.Static.ServerTime.LocalTime();
            bool cooling = TimeSpan.Zero < left;

            infoGroup.UseBuffButton.gameObject.SetActive(null != buff && false == cooling);
            infoGroup.UseBuffDummyButton.gameObject.SetActive(null != buff && cooling);
            // TotalMinutes keeps cool times over an hour from wrapping (75 minutes shows 75:00);
            // both parts are zero-padded to two digits.
            infoGroup.CoolTimeBuff.SetText(cooling ? string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds) : string.Empty);
            // Uses so far against the guild's daily limit, e.g. 2/5.
            infoGroup.UseBuffCount.SetText(string.Format("{0}/{1}", null == buff ? 0 : buff.useCount, guild.canUseBuffCountForDay));
        }

        /// <summary>
        /// The battle buff's integer option summed over its processes, as text.
        /// </summary>
        public static string GetIntegerAbility(Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight buff, Logic.NTable.NSubFlyweight.Option.Type.EInteger type)
        {
            // Processes without an option block are skipped; a matching option may appear in
            // several processes, and every match is added.
            int value = 0;
            foreach (var process in buff.ProcesssElements)
            {
                if (null == process.Option)
                    continue;
                foreach (var option in process.Option.IntegerList)
                {
                    if ((int)type == option.Index)
                        value += option.Value;
                }
            }
            return value.ToString();
        }

        /// <summary>
        /// The same for a per-mille option, shown in percent: 50 per mille gives "5%".
        /// </summary>
        public static string GetPermilAbility(Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight buff, Logic.NTable.NSubFlyweight.Option.Type.EPermill type)
        {
            int value = 0;
            foreach (var process in buff.ProcesssElements)
            {
                if (null == process.Option)
                    continue;
                foreach (var option in process.Option.PermillList)
                {
                    if ((int)type == option.Index)
                        value += option.Value.Value;
                }
            }
            // Per mille divided by 10 gives percent with at most one decimal, in invariant culture
            // so the separator is a dot: 125 gives "12.5%" and 0 gives "0%".
            return (value / 10f).ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + "%";
        }
    }
}
