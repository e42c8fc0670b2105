using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class EliteRepliesTests
    {
        // The lobby's quick enter takes the player into the wait room's world with a public room,
        // its master, counting down its wait; the master's extension adds to the wait once, a
        // second one is refused and the countdown runs on.
        [Fact]
        public void QuickEnterOpensAPublicRoomWhoseWaitIsExtendedOnce()
        {
            Isolated.Run(typeof(EliteRepliesTests), nameof(QuickEnter));
        }

        private static void QuickEnter()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnEnter");
                Play.Until(() => "EliteWait01" == field.World.Flyweight?.Code && null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control
                    && field.EliteWaitRoom.Control.PublicRoom.MasterObject.activeSelf && !field.EliteWaitRoom.Control.PrivateRoomGameObject.activeSelf, "the public room");
                Assert.True(Play.ServerSaid("CQ_QuickEnter: Hero1 quick enters elite dungeon 27701: public room at place 27721, its master, 30 s to wait"));
                NGameObject.NControl.NEliteWaitRoom.PublicRoom room = field.EliteWaitRoom.Control.PublicRoom;
                int before = int.Parse(room.TextSecond.Label.text);
                Assert.InRange(before, 20, 30);

                Play.Tap("PublicRoom/BtnExtend");
                Play.Until(() => int.Parse(room.TextSecond.Label.text) > 30, "the extended wait");
                Assert.True(Play.ServerLines.Any(line => line.Contains("CQ_TimeExtend: Hero1 extends the public room of elite dungeon 27701 to")));
                int extended = int.Parse(room.TextSecond.Label.text);

                Play.Tap("PublicRoom/BtnExtend");
                Play.Until(() => Play.ServerSaid("CQ_TimeExtend: refused, Hero1 has used the room's extension"), "the refused extension");
                Play.Wait(30);
                Assert.True(int.Parse(room.TextSecond.Label.text) < extended);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
