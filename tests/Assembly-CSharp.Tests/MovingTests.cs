using System.Collections.Generic;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MovingTests
    {
        // In the field the held right button walks the player along the terrain, and the server
        // is told where it went and stood; up away from a portal asks for no warp, up in the
        // portal at the end of Field01 warps the player into Field02, and up in its portal back.
        [Fact]
        public void ThePlayerWalksToThePortalAndWarpsWithUp()
        {
            Isolated.Run(typeof(MovingTests), nameof(WalkAndWarp));
        }

        private static void WalkAndWarp()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("UpButton");
                Play.Wait(10);
                Assert.False(Play.ServerSaid("CQ_Warp"));

                // The walk's pace is the clock's, so the button is held until the portal is reached.
                Play.Hold("RightButton", () => field.PC.ActionNew.Walker.Relative.x >= 460f, 200);
                Play.Until(() => Play.ServerSaid("CN_Stand: Hero1 stands at"), "the player standing again");
                Assert.InRange(field.PC.ActionNew.Walker.Relative.x, 460f, 560f);
                Assert.True(Play.ServerSaid("CN_Move: Hero1 moves at 0"));

                Play.Tap("UpButton");
                Play.Until(() => Play.ServerSaid("CN_Sync: Hero1 in world 2"), "the warp into the second world");
                Assert.True(Play.ServerSaid("CQ_Warp: Hero1 warps by 22101 to place 22102 of world 2"));
                Play.Until(() => "Field02" == NGameObject.NObject.Static.Instance.Field.World.Flyweight.Code, "the second world open");

                // Up in Field02's portal goes back into Field01, whose monsters and NPCs the client
                // meets anew once those it left were taken away, each under its handle once.
                List<string> faults = new List<string>();
                UnityEngine.Application.logMessageReceived += (text, stack, type) => { if (UnityEngine.LogType.Exception == type) lock (faults) faults.Add(text); };
                Play.Tap("UpButton");
                Play.Until(() => Play.ServerSaid("CQ_Warp: Hero1 warps by 22102 to place 22101 of world 1"), "the warp back");
                Play.Until(() => 2 == Play.ServerLines.FindAll(line => line.Contains("NPCs shown: Npc_Guide")).Count, "Field01's NPCs shown again");
                Play.Until(() => "Field01" == NGameObject.NObject.Static.Instance.Field.World.Flyweight.Code, "the first world open again");
                Play.Wait(30);
                Assert.Empty(faults);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
