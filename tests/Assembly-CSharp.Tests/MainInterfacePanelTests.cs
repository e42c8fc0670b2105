using Xunit;

namespace AssemblyCSharp.Tests
{
    // The main interface's quest alarm and the menu bar's buff info popup.
    public class MainInterfacePanelTests
    {
        // The quest alarm follows the quests the player can take: its toggle hides and shows its
        // list, its arrows step through them (wrapping round), its detail opens the quest menu on
        // the one shown and its navigation takes the player to its NPC; under auto play the
        // navigation is refused and nothing is asked.
        [Fact]
        public void TheQuestAlarmPagesOpensAndNavigates()
        {
            Isolated.Run(typeof(MainInterfacePanelTests), nameof(QuestAlarm));
        }

        private static void QuestAlarm()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var alarm = field.MainInterface.Control.QuestAlarm;
                Play.Until(() => Play.ServerSaid("Hero1 starts auto play") && 2 == field.Quest.SortedAlarmTree.Count, "the auto play and the two quests");
                Play.Tap("QuestAlarm/NavigationButton");
                Play.Wait(10);
                Assert.False(Play.ServerSaid("CQ_NavigateWorldGroup"));
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");

                Play.Tap("QuestAlarm/ToggleButton");
                Assert.False(alarm.ListSet.activeSelf);
                Play.Tap("QuestAlarm/ToggleButton");
                Assert.True(alarm.ListSet.activeSelf);
                var first = alarm.SelectQuest;
                Assert.NotNull(first);
                Play.Tap("QuestAlarm/NextButton");
                Assert.NotSame(first, alarm.SelectQuest);
                Play.Tap("QuestAlarm/NextButton");
                Assert.Same(first, alarm.SelectQuest);
                Play.Tap("QuestAlarm/PrevButton");
                Assert.NotSame(first, alarm.SelectQuest);
                int line = 1 + System.Linq.Enumerable.ToList(field.Quest.SortedAlarmTree.Values).IndexOf(alarm.SelectQuest);
                Assert.Equal("( " + line + " / 2 )", alarm.TitleText.Label.text);

                Play.Tap("QuestAlarm/DetailButton");
                Play.Until(() => null != field.QuestMenu && null != field.QuestMenu.Control, "the quest menu");
                Assert.Same(alarm.SelectQuest.RootTask, field.QuestMenu.FocusTask);
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == field.QuestMenu, "the quest menu closed");

                Play.Tap("QuestAlarm/NavigationButton");
                Play.Until(() => Play.ServerSaid("CQ_NavigateWorldGroup: Hero1 is taken by 0 warp(s) from world 1 to world 1, at 300 on terrain 1"), "the server's navigation");
                Play.Until(() => null != field.QuestDialog && null != field.QuestDialog.Control, "the guide's dialog");
            }
            finally
            {
                Play.Stop();
            }
        }

        // The menu bar's buff entry opens the buff info popup on the player's buffs (two guild
        // buffs used), the first one focused and described; a slot focuses its buff, the right
        // arrow finds no next page and leaves it, and the close button closes it. With no buff the
        // entry opens nothing.
        [Fact]
        public void TheBuffInfoPopupShowsThePlayersBuffs()
        {
            Isolated.Run(typeof(MainInterfacePanelTests), nameof(BuffInfo));
        }

        private static void BuffInfo()
        {
            Play.Start(true, "--contents GuildReform,GuildSearchReform");
            try
            {
                NGameObject.NObject.Field field = GuildReformTests.CreateGuild("Inventory Cash 1000");
                Play.Tap("BuffInfoPopupMenu/Button");
                Play.Wait(10);
                Assert.Null(field.BuffInfoPopup);

                var info = field.GuildMenu.Control.InfoGroup;
                Play.Tap("InfoGroup/Tab/ReformSkill");
                foreach (string icon in new[] { "Icon1/Button", "Icon2/Button" })
                {
                    Play.Tap(icon);
                    Play.Until(() => info.BuyBuff.gameObject.activeSelf, "the buy button");
                    Play.Tap("InfoGroup/BuyBuff");
                    Play.Until(() => null != field.GuildSimplePopup && null != field.GuildSimplePopup.Control, "the question");
                    Play.Tap("BuyBuffSkill/BtnConfirm");
                    Play.Until(() => info.UseBuffButton.gameObject.activeSelf, "the buff learnt");
                    Play.Tap("InfoGroup/UseBuffButton");
                }
                var buffs = field.PC.BuffManager.BuffList;
                Play.Until(() => 2 == buffs.Count, "the two buffs cast");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Wait(10);

                Play.Tap("BuffInfoPopupMenu/Button");
                Play.Until(() => null != field.BuffInfoPopup && null != field.BuffInfoPopup.Control && null != field.BuffInfoPopup.FocusBuff, "the buff info popup");
                var popup = field.BuffInfoPopup.Control;
                Assert.Same(buffs[0], field.BuffInfoPopup.FocusBuff);
                Assert.Equal("1 / 1", popup.SlotContainer.TextPage.Label.text);
                Play.Tap("Slot2/Button");
                Assert.Same(buffs[1], field.BuffInfoPopup.FocusBuff);
                Assert.True(popup.SlotContainer.SlotList[1].SelectMark.activeSelf);
                Assert.Equal("Lv 1", popup.Information.TextLevel.Label.text);
                Play.Tap("BtnRight");
                Assert.Equal(0, popup.SlotContainer.CurrentPage);
                Assert.Same(buffs[1], field.BuffInfoPopup.FocusBuff);
                Play.Tap("BtnClose");
                Assert.Null(field.BuffInfoPopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
