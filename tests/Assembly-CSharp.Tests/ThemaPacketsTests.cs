/*
 * Checks the quest dungeon quick join across two connections. The played client opens a public
 * wait room through the UI. A second connection from PartyTests.Second then sends the quick enter
 * packet itself to join that room. Play.ServerSaid matches the server's log line for each step,
 * and the played client's room count and world code show the result on screen.
 */
using Swift.Infra.Network.Packet;
using Xunit;
using Code = Logic.NProtocol.NCode.Game.ThemaDungeon;

namespace AssemblyCSharp.Tests
{
    public class ThemaPacketsTests
    {
        // The quest dungeon entry screen's quick join opens a public wait room of the mode, the
        // first to wait its master; a second player's quick enter joins that room, the master's room
        // counts two, and the master's start takes both into the dungeon's world.
        [Fact]
        public void TheQuickJoinOpensAPublicRoomThatASecondPlayerJoins()
        {
            Isolated.Run(typeof(ThemaPacketsTests), nameof(QuickJoin));
        }

        private static void QuickJoin()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("QuestDungeonSlot/Button");
                Play.Until(() => null != field.QuestDungeon && null != field.QuestDungeon.Control, "the quest dungeon's entry");
                Play.Tap("questdungeon(Clone)/QuickJoinButton");
                Play.Until(() => null != field.QuestDungeonWaitRoom && null != field.QuestDungeonWaitRoom.Control
                    && field.QuestDungeonWaitRoom.Control.PublicRoom.MasterObject.activeSelf, "the public room");
                Assert.True(Play.ServerSaid("QA_QuestDungeonQuickEnter: Hero1 quick enters quest dungeon 27730 mode 0: public room, its master, 1 in it"));

                PartyTests.Second second = PartyTests.Second.Enter("Hero2");
                // The packet is written as the dungeon index, the mode and a boolean, in that
                // order. The index and mode are the same values the server line reports for Hero1,
                // so Hero2 is matched to that room.
                Writer writer = new Writer(Code.QA_QuestDungeonQuickEnter);
                writer.Write(27730);
                writer.Write(0);
                writer.Write(true);
                second.Send(writer);
                // The test waits for the second connection's reply of the same code before polling
                // the master's room count.
                second.Expect(Code.QA_QuestDungeonQuickEnter);
                // The count is read from the room's label text, so it is compared as the string
                // "2".
                Play.Until(() => "2" == field.QuestDungeonWaitRoom.Control.TextUserCounting.Label.text, "Hero2 in the room");
                Assert.True(Play.ServerSaid("QA_QuestDungeonQuickEnter: Hero2 quick enters quest dungeon 27730 mode 0: public room, joining Hero1's, 2 in it"));

                Play.Tap("PublicRoom/BtnStart");
                // The warp packet arriving at the second connection shows that the master's start
                // moved both players, not the master alone.
                second.Expect(Logic.NProtocol.NCode.Game.World.SN_WarpPosition);
                Play.Until(() => "SnailQuestDungeon" == field.World.Flyweight?.Code, "the dungeon's world");
                Assert.True(Play.ServerSaid("QA_QuestDungeonStart: Hero1 starts quest dungeon 27730 mode 0 (world 29000) for 600 s, 2 in its room along"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
