using Xunit;

namespace AssemblyCSharp.Tests
{
    public class QuestDungeonTests
    {
        // The quick contents' quest dungeon opens its entry screen on the highest mode the player's
        // level enters (a new character's level 1: the first mode, not the one from level 20),
        // with its boss and recommended level and combat; its close button closes it.
        [Fact]
        public void TheQuestDungeonOpensOnTheModeOfThePlayersLevel()
        {
            Isolated.Run(typeof(QuestDungeonTests), nameof(Open));
        }

        private static void Open()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("QuestDungeonSlot/Button");
                Play.Until(() => null != field.QuestDungeon && null != field.QuestDungeon.Control, "the quest dungeon's entry");
                Assert.True(Play.ServerSaid("QA_QuestDungeonOpen: Hero1 opens the quest dungeon at level 1"));
                var screen = field.QuestDungeon.Control;
                Assert.Equal(0, field.QuestDungeon.ModeIndex);
                Assert.Equal("Snail Hill", screen.DungeonName.Label.text);
                Assert.Equal("Lv.1", screen.EnterLv.Label.text);
                Assert.Equal("King Snail", screen.BossName.Label.text);
                Assert.Equal("Lv.1 ~ 10", screen.RecommendLv.Label.text);

                Play.Tap("questdungeon(Clone)/CloseButton");
                Assert.Null(field.QuestDungeon);
            }
            finally
            {
                Play.Stop();
            }
        }
    
        // The entry screen's create opens the private wait room of the chosen mode for its master;
        // its exit, confirmed, leaves the room where the player stands.
        [Fact]
        public void TheCreatedWaitRoomIsLeftByItsExit()
        {
            Isolated.Run(typeof(QuestDungeonTests), nameof(WaitRoom));
        }

        private static void WaitRoom()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("QuestDungeonSlot/Button");
                Play.Until(() => null != field.QuestDungeon && null != field.QuestDungeon.Control, "the quest dungeon's entry");
                Play.Tap("questdungeon(Clone)/CreateButton");
                Play.Until(() => null != field.QuestDungeonWaitRoom && null != field.QuestDungeonWaitRoom.Control
                    && field.QuestDungeonWaitRoom.Control.PrivateRoom.MasterObject.activeSelf, "the wait room");
                Assert.Null(field.QuestDungeon);
                Assert.True(Play.ServerSaid("QA_QuestDungeonCreate: Hero1 creates a wait room of quest dungeon 27730 mode 0"));
                Assert.Equal("Snail Hill", field.QuestDungeonWaitRoom.Control.TextExpeditionName.Label.text);

                Play.Tap("PrivateRoom/BtnMasterExit");
                Play.Tap("Exit/ConfirmButton");
                Play.Until(() => null == field.QuestDungeonWaitRoom && Play.ServerSaid("QA_ReturnPosition: Hero1 leaves the wait room of quest dungeon 27730"), "the room left");
                Assert.Equal("Field01", field.World.Flyweight.Code);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
