/*
 * Checks the travel guide's transfer between groups on a running client. The guide opens a map
 * with one point per group. A tap on a point either shows the own-area message or opens an info
 * popup with the cost, and that popup's confirm moves the player and takes the money. TapPoint
 * picks a point by group code. Command changes the bag's money through the old option's command
 * input, and the server's log lines prove what was and was not sent.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class TransferTests
    {
        private static void TapPoint(NGameObject.NObject.Field field, string group)
        {
            // First throws when no point has that group code, so the map must be open with both
            // points loaded.
            UnityEngine.Input.Tap(field.Transfer.PointTree.First(point => group == point.Key.Code.Value).Value.Button.gameObject);
            Play.Wait(2);
        }

        /// <summary>
        /// Opens the command input from the option menu and types the command. It then waits for
        /// the bag's money to equal the given total, not for a change, so the caller passes the
        /// result. For example, 700 less 500 is passed as 200.
        /// </summary>
        private static void Command(NGameObject.NObject.Field field, string command, long money)
        {
            Play.Tap("OptionMenu/Button");
            Play.Wait(30);
            Play.Tap("BtnOldOption");
            Play.Wait(30);
            Play.Tap("commandInputButton");
            Play.Type(command);
            Play.Until(() => money == Logic.Static.Entity.User.Bag.Money, "the money " + money);
            // Escape closes the old option, and the wait for field.Option to be null keeps the
            // next tap from landing on it.
            Play.Key(UnityEngine.KeyCode.Escape);
            Play.Until(() => null == field.Option, "the old option closed");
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
                // The map is ready once it holds both group points, Group01 and Group02.
                Play.Until(() => null != field.Transfer && null != field.Transfer.Control && 2 == field.Transfer.PointTree.Count, "the travel map");

                TapPoint(field, "Group01");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "You are already in this area."), "the own group message");
                // The info popup stays hidden for the own group, so there is no confirm to tap.
                Assert.False(field.Transfer.Control.InfoPopup.gameObject.activeSelf);

                TapPoint(field, "Group02");
                // The cost reads 300 before the confirm. A money of 700 afterwards means the
                // player started with 1000.
                Assert.Equal("300", field.Transfer.Control.InfoPopup.Cost.Label.text);
                Play.Tap("InfoPopup/ConfirmButton");
                Play.Until(() => "Field03" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync, "Field03");
                Assert.True(Play.ServerSaid("CQ_Transfer: Hero1 transfers by 31302 to place 31302 of world 31301 for 300, money 700"));
                Assert.Single(Play.ServerLines, line => line.Contains("CQ_Transfer"));
                Play.Until(() => 700 == Logic.Static.Entity.User.Bag.Money && null != field.TransferMoveCompletePopup, "the money taken and the move complete popup");
                // The travel map closes with the move.
                Assert.Null(field.Transfer);
            }
            finally
            {
                Play.Stop();
            }
        }
    

        // Field03's travel guide takes the player back to Field02 of Group01 for the row's money;
        // with less money than that, the confirm shows "Not enough money." and sends nothing.
        [Fact]
        public void TheTravelGuideTakesThePlayerBackForItsMoneyOnly()
        {
            Isolated.Run(typeof(TransferTests), nameof(TransferBack));
        }

        private static void TransferBack()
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
                TapPoint(field, "Group02");
                Play.Tap("InfoPopup/ConfirmButton");
                Play.Until(() => "Field03" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync && null != field.TransferMoveCompletePopup && null != field.TransferMoveCompletePopup.Control, "Field03");
                // Closing the move complete popup clears the screen for the money command that
                // follows.
                Play.Tap("transfermovecompletepopup(Clone)/ConfirmButton");
                // 700 less 500 leaves 200, which is under the cost of 300.
                Command(field, "Inventory Money -500", 200);

                Play.Tap("Npc_Transfer");
                Play.Until(() => null != field.Transfer && null != field.Transfer.Control && 2 == field.Transfer.PointTree.Count, "Field03's travel map");
                TapPoint(field, "Group01");
                Play.Tap("InfoPopup/ConfirmButton");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "Not enough money."), "the not enough money message");
                Assert.False(field.Transfer.Control.InfoPopup.gameObject.activeSelf);
                // This matches the first transfer's line by its prefix. Assert.Single then shows
                // the refused confirm added no second CQ_Transfer line.
                Assert.True(Play.ServerSaid("CQ_Transfer: Hero1 transfers by 31302"));
                Assert.Single(Play.ServerLines, line => line.Contains("CQ_Transfer"));
                // The map is closed so that Command's taps reach the option menu.
                UnityEngine.Input.Tap(field.Transfer.Control.CloseButton.gameObject);
                Play.Wait(2);

                // 100 more makes 300, exactly the cost, so the move back leaves the money at 0.
                Command(field, "Inventory Money 100", 300);
                Play.Tap("Npc_Transfer");
                Play.Until(() => null != field.Transfer && null != field.Transfer.Control && 2 == field.Transfer.PointTree.Count, "Field03's travel map");
                TapPoint(field, "Group01");
                Play.Tap("InfoPopup/ConfirmButton");
                Play.Until(() => "Field02" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync, "Field02");
                Assert.True(Play.ServerSaid("CQ_Transfer: Hero1 transfers by 31301 to place 22102 of world 2 for 300, money 0"));
                Play.Until(() => 0 == Logic.Static.Entity.User.Bag.Money, "the money taken");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
