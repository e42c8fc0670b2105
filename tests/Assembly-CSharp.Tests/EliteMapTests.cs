/*
 * Follows the elite dungeon from lobby to run, checking what the client holds and what the server
 * logs at each step. MapInfo creates a private room, starts it, and compares the player's revive
 * count before and after the move into the dungeon's world. QuickEnter brings in a second player
 * whose raw CQ_QuickEnter packets, built with Writer, test both a refused and an accepted entry,
 * and checks that only the accepted one is told to the one waiting. Notified searches every shown
 * system message item for the given text.
 */
using System.Linq;
using Swift.Infra.Network.Packet;
using Xunit;
using Code = Logic.NProtocol.NCode;

namespace AssemblyCSharp.Tests
{
    public class EliteMapTests
    {
        // The run's start tells the dungeon's map state on entry: the dungeon's world's free
        // revives replace the wait room's none, and the dungeon's revive count starts again.
        [Fact]
        public void TheStartTellsTheDungeonsMapInfo()
        {
            Isolated.Run(typeof(EliteMapTests), nameof(MapInfo));
        }

        private static void MapInfo()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnCreate");
                Play.Until(() => "EliteWait01" == field.World.Flyweight?.Code && null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control, "the wait room");
                Logic.NFeature.User user = Logic.Static.Entity.User;
                // In the wait room the player has no revives; this zero is what the start must
                // replace.
                Assert.Equal(0, user.Property.Player.ReviveCount);

                Play.Tap("PrivateRoom/BtnStart");
                // Waiting on both the world code and a count of one ties the new revive to the
                // move into the dungeon's world.
                Play.Until(() => "EliteSnail01" == field.World.Flyweight?.Code && 1 == user.Property.Player.ReviveCount, "the dungeon's free revive");
                // The server's line gives the dungeon 27701, its world 27722, the tickets left and
                // the map info of one free revive and no warps, which the client values below must
                // match.
                Assert.True(Play.ServerSaid("CQ_Start: Hero1 starts elite dungeon 27701 (world 27722), 0 ticket(s) left, told to 0 friend(s); map info: 1 free revive(s), 0 warp(s)"));
                Assert.Equal(27701, user.Property.Elite.GetEliteFlyweight().Index.Value);
                Assert.Equal(1, user.Property.Elite.GetCashReviveCount());
                // With no warps in the map info, the world's warp tree stays empty.
                Assert.Empty(user.Property.World.WarpTree);
            }
            finally
            {
                Play.Stop();
            }
        }

        // A second player's quick enter into the public room tells the one waiting there who
        // entered and the wait left; a quick enter that is refused tells no one.
        [Fact]
        public void AQuickEnterIsToldToThoseWaitingInThePublicRoom()
        {
            Isolated.Run(typeof(EliteMapTests), nameof(QuickEnter));
        }

        private static bool Notified(string text)
        {
            return NGameObject.NObject.Static.Instance.Field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == text);
        }

        private static void QuickEnter()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                // PartyTests.Second.Enter returns a second connection for Hero2, whose packets the
                // test writes and reads by hand.
                var second = PartyTests.Second.Enter("Hero2");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnEnter");
                // BtnEnter puts Hero1 into the public room as its master, so Hero1 is the one
                // waiting who is told of the later entry.
                Play.Until(() => null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control && field.EliteWaitRoom.Control.PublicRoom.MasterObject.activeSelf, "the public room");

                // The packet body is a dungeon index and then a bool; dungeon 27702 needs level
                // 30, so Hero2 at level 1 is refused.
                Writer refused = new Writer(Code.Game.Elite.CQ_QuickEnter);
                refused.Write(27702);
                refused.Write(false);
                second.Send(refused);
                Play.Until(() => Play.ServerSaid("CQ_QuickEnter: refused, Hero2 at level 1 is below elite dungeon 27702's level 30"), "the refused quick enter");

                Writer enter = new Writer(Code.Game.Elite.CQ_QuickEnter);
                enter.Write(27701);
                enter.Write(false);
                second.Send(enter);
                // Hero2's SA_QuickEnter reply is read before the notice is awaited on Hero1's
                // screen.
                second.Expect(Code.Game.Elite.SA_QuickEnter);
                Play.Until(() => Notified("Hero2 entered the room."), "the entry told");
                Assert.True(Play.ServerSaid("CQ_QuickEnter: Hero2 quick enters elite dungeon 27701: public room at place 27721, a member"));
                // Assert.Single over every server line shows the refused attempt told no one: only
                // the accepted entry wrote a told-to-waiting line.
                Assert.Single(Play.ServerLines, line => line.Contains("told to 1 waiting"));
                // The wait left is shown in whole seconds and must lie between 1 and 30.
                Assert.InRange(int.Parse(field.EliteWaitRoom.Control.PublicRoom.TextSecond.Label.text), 1, 30);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
