/*
 * Tests three screens without a running game by building their Unity objects by hand: the elite
 * dungeon's end screen, the thema dungeon's strategy choice, and the month attendance board.
 * Child, Text and Sprite each make a child GameObject under a parent, carrying the component a
 * screen's field expects. The screens' own Open and BuildDays can then write to the labels and
 * toggle the objects.
 */
using NGameObject.NControl.NAttendentNormalPopup;
using UIBase.NComponent;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class DungeonAndAttendanceTests
    {
        private static GameObject Child(GameObject parent)
        {
            var go = new GameObject();
            // Parenting keeps each part under the screen's root object.
            go.transform.parent = parent.transform;
            return go;
        }

        private static CUIText Text(GameObject parent)
        {
            var go = Child(parent);
            var text = go.AddComponent<CUIText>();
            // The label is wired to its CUIText here because the screen writes text through Label.
            text.Label = go.AddComponent<UILabel>();
            return text;
        }

        private static CUISprite Sprite(GameObject parent)
        {
            var go = Child(parent);
            var sprite = go.AddComponent<CUISprite>();
            // The UISprite is wired in the same way, for the screen to show or hide the icon
            // through CUISprite.
            sprite.Sprite = go.AddComponent<UISprite>();
            return sprite;
        }

        [Fact]
        public void EliteDungeonEndScreenShowsClearOrFailWithTheTimesRoleAndOnlyItemsThatExist()
        {
            var root = new GameObject("EliteDungeonClear");
            var screen = root.AddComponent<NGameObject.NControl.EliteDungeonClear>();
            screen.Clear = Child(root);
            screen.Fail = Child(root);
            screen.KeepTimeText = Text(root);
            screen.ClearTimeText = Text(root);
            screen.RoleMarks = new[] { Child(root), Child(root) };
            screen.ItemIcons = new[] { Sprite(root) };

            // The times are given in seconds: 3600 shows as 60:00 (3600 / 60 = 60 minutes) and 125
            // as 02:05 (2 minutes 5 seconds). This call lights the second role mark and shows
            // Clear.
            screen.Open(3600, 125, 1, 0, 0, 0, 0, 0);
            Assert.True(screen.Clear.activeSelf);
            Assert.False(screen.Fail.activeSelf);
            Assert.Equal("60:00", screen.KeepTimeText.Label.text);
            Assert.Equal("02:05", screen.ClearTimeText.Label.text);
            Assert.False(screen.RoleMarks[0].activeSelf);
            Assert.True(screen.RoleMarks[1].activeSelf);
            // No item table row has index 0, so its icon stays hidden.
            Assert.False(screen.ItemIcons[0].gameObject.activeSelf);

            // The second call has a clear time of 0 and a last argument of 2, and it shows Fail
            // instead of Clear.
            screen.Open(3600, 0, 0, 0, 0, 0, 0, 2);
            Assert.False(screen.Clear.activeSelf);
            Assert.True(screen.Fail.activeSelf);
        }

        [Fact]
        public void ThemaDungeonEventsGoToTheStrategyOfTheDungeonsType()
        {
            var flyweight = new Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight();
            flyweight.DungeonType.SetDefault("QuestDungeon");
            // GetStrategy chooses by the DungeonType's name, so QuestDungeon yields the
            // QuestDungeon strategy.
            Assert.IsType<NGameProcess.NField.NFunction.NStrategy.NThemaDungeon.QuestDungeon>(NGameProcess.NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(flyweight));

            flyweight.DungeonType.SetDefault("NoSuchDungeon");
            // An unknown type name yields null rather than a default strategy or an exception.
            Assert.Null(NGameProcess.NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(flyweight));
        }

        private static AttendentDay Day()
        {
            var root = new GameObject("Day");
            var day = root.AddComponent<AttendentDay>();
            day.Title = Text(root);
            day.ItemName = Text(root);
            day.ItemCount = Text(root);
            day.EffectPivot = Child(root).transform;
            day.ItemIcon = Sprite(root);
            day.MethoIcon = Sprite(root);
            day.CashIcon = Sprite(root);
            day.GoldLeafIcon = Sprite(root);
            day.HotDayHighlight = Child(root);
            day.TodayHighlight = Child(root);
            day.PassMark = Child(root);
            day.AttendentMark = Child(root);
            day.GrayCover = Child(root);
            return day;
        }

        [Fact]
        public void MonthAttendanceBoardShowsTheMonthsRewardsWithTheDaysAttendedMarked()
        {
            // Day 1 gives money, day 2 gold leaf; the server counts one day attended.
            var month = new Logic.NTable.NDynamic.AttendanceMonth();
            month.DayTree.Add(1, new Logic.NTable.NDynamic.AttendanceMonth.Day(1, 3, 0, 1500, false, false));
            month.DayTree.Add(2, new Logic.NTable.NDynamic.AttendanceMonth.Day(2, 5, 0, 7, true, false));
            // The month goes into the shared dynamic table, and the account's index points at it,
            // which is how BuildDays finds the month to show.
            Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Tree[month.Index] = month;
            Logic.Static.Entity.Account.Attendent.AttendanceMonthTableIndex = (int)month.Index;
            // With subType 1, only the first day is marked attended and highlighted as today, as
            // the checks below show.
            Logic.Static.Entity.Account.TimeRecord.AttendanceMonth = new Logic.NFeature.NProperty.TimeRecordAccount.Stock { subType = 1 };

            AttendentDay[] days = { Day(), Day(), Day() };
            // BuildDays fills the given slots in order from the month's days and hides any slot
            // beyond them.
            NGameProcess.NField.NFunction.AttendentMonth.BuildDays(days);

            Assert.Equal("1", days[0].Title.Label.text);
            // The 1500 of day 1 is written with a thousands separator.
            Assert.Equal("1,500", days[0].ItemCount.Label.text);
            Assert.True(days[0].MethoIcon.gameObject.activeSelf);
            Assert.True(days[0].AttendentMark.activeSelf);
            Assert.True(days[0].TodayHighlight.activeSelf);

            Assert.True(days[1].GoldLeafIcon.gameObject.activeSelf);
            Assert.False(days[1].MethoIcon.gameObject.activeSelf);
            // Day 2's gold leaf reward shows its own icon and hides the money icon.
            Assert.True(days[1].HotDayHighlight.activeSelf);
            Assert.False(days[1].AttendentMark.activeSelf);
            Assert.False(days[1].TodayHighlight.activeSelf);

            // The table has two days, so the third slot is hidden.
            Assert.True(days[1].gameObject.activeSelf);
            Assert.False(days[2].gameObject.activeSelf);
        }
    }
}
