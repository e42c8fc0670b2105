/*
 * Plays a whole quest dungeon run from the quick contents menu: the entry screen, room creation,
 * the wait room's start, one kill and the exit. Each screen is awaited through the field's
 * matching property and its Control before anything on it is tapped. After the start, the panel's
 * Control is kept in a local and read again as the kill count and the exit popup change.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class QuestDungeonRunTests
    {
        // The wait room's start takes its master into the quest dungeon's world, whose panel shows
        // the run's time and the kills out of the world's monsters; a slain snail counts. The
        // panel's exit asks first: cancelled it stays, confirmed it returns where the room was made.
        [Fact]
        public void TheStartedRunCountsItsKillsAndIsLeftByThePanelsExit()
        {
            Isolated.Run(typeof(QuestDungeonRunTests), nameof(Run));
        }

        private static void Run()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RightButton", 2);
                Play.OpenQuickContents();
                Play.Tap("QuestDungeonSlot/Button");
                Play.Until(() => null != field.QuestDungeon && null != field.QuestDungeon.Control, "the quest dungeon's entry");
                Play.Tap("questdungeon(Clone)/CreateButton");
                Play.Until(() => null != field.QuestDungeonWaitRoom && null != field.QuestDungeonWaitRoom.Control, "the wait room");

                Play.Tap("PrivateRoom/BtnStart");
                // The world code must change and the panel must exist, since the start moves the
                // player into world 29000.
                Play.Until(() => "SnailQuestDungeon" == field.World.Flyweight?.Code && null != field.QuestDungeonPanel && null != field.QuestDungeonPanel.Control, "the quest dungeon's panel");
                Assert.True(Play.ServerSaid("QA_QuestDungeonStart: Hero1 starts quest dungeon 27730 mode 0 (world 29000) for 600 s"));
                // The wait room is gone once the run has started.
                Assert.Null(field.QuestDungeonWaitRoom);
                var panel = field.QuestDungeonPanel.Control;
                Assert.Equal("0 / 2", panel.KillCount.Label.text);
                // The run lasts 600 s. The pattern accepts 10:00 down to 09:50, allowing up to ten
                // seconds to pass before the read.
                Assert.Matches("^(10:00|09:5[0-9])$", panel.RemainTime.Label.text);

                // Two attacks 30 frames apart; the kill count then goes from 0 to 1 of the world's
                // 2 monsters.
                Play.Tap("AttackButton", 1);
                Play.Wait(30);
                Play.Tap("AttackButton", 1);
                Play.Until(() => "1 / 2" == panel.KillCount.Label.text, "the kill counted");
                Assert.True(Play.ServerSaid("Hero1 has slain 1 / 2 in quest dungeon 27730"));

                Play.Tap("questdungeonpanel(Clone)/ExitButton");
                // The exit button only opens the confirm popup; the player has not left yet.
                Assert.True(panel.ExitPopup.activeSelf);
                Play.Tap("questdungeonpanel(Clone)/CancelButton");
                Assert.False(panel.ExitPopup.activeSelf);
                // Cancelling hides the popup and keeps the panel, so the run goes on.
                Assert.NotNull(field.QuestDungeonPanel);

                Play.Tap("questdungeonpanel(Clone)/ExitButton");
                Play.Tap("questdungeonpanel(Clone)/ConfirmButton");
                // Confirming returns the player to Field01, where the room was made, and removes
                // the panel.
                Play.Until(() => "Field01" == field.World.Flyweight?.Code && null == field.QuestDungeonPanel, "the run left");
                Assert.True(Play.ServerSaid("QA_ReturnPosition: Hero1 returns to world 1"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
