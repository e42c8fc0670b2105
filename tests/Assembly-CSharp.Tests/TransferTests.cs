using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class TransferTests
    {
        private static void TapPoint(NGameObject.NObject.Field field, string group)
        {
            UnityEngine.Input.Tap(field.Transfer.PointTree.First(point => group == point.Key.Code.Value).Value.Button.gameObject);
            Play.Wait(2);
        }

        // Field01's travel guide shows its map: its point of the player's own group tells it is
        // already there and sends nothing; the far group's point and its confirm take the player
        // to Field03 for the row's money, and the move complete popup shows.
        [Fact]
        public void TheTravelGuideTransfersThePlayerToAnotherGroup()
        {
            Isolated.Run(typeof(TransferTests), nameof(Transfer));
        }

        private static void Transfer()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.Tap("Npc_Transfer");
                Play.Until(() => null != field.Transfer && null != field.Transfer.Control && 2 == field.Transfer.PointTree.Count, "the travel map");

                TapPoint(field, "Group01");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "You are already in this area."), "the own group message");
                Assert.False(field.Transfer.Control.InfoPopup.gameObject.activeSelf);

                TapPoint(field, "Group02");
                Assert.Equal("300", field.Transfer.Control.InfoPopup.Cost.Label.text);
                Play.Tap("InfoPopup/ConfirmButton");
                Play.Until(() => "Field03" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync, "Field03");
                Assert.True(Play.ServerSaid("CQ_Transfer: Hero1 transfers by 31302 to place 31302 of world 31301 for 300, money 700"));
                Assert.Single(Play.ServerLines, line => line.Contains("CQ_Transfer"));
                Play.Until(() => 700 == Logic.Static.Entity.User.Bag.Money && null != field.TransferMoveCompletePopup, "the money taken and the move complete popup");
                Assert.Null(field.Transfer);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
