/*
 * Plays the game end to end through Play, with each scenario run by Isolated.Run in a method named
 * with nameof. Each scenario starts play, enters the field, grants items through the console, then
 * taps UI paths. Play.Until waits on a condition that describes what it waits for, and ServerSaid
 * or ServerLines checks the server's log. Play.Stop runs in finally, so a failed step still ends
 * the session.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class NamePlateAndEliteTicketTests
    {
        // A name plate's use button shows its name tag (the server's index of the NameTag row);
        // the second plate, its tag already shown, is refused and stays in the bag.
        [Fact]
        public void NamePlateShowsItsNameTagOnce()
        {
            Isolated.Run(typeof(NamePlateAndEliteTicketTests), nameof(NamePlate));
        }

        private static void NamePlate()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                // The plate's flyweight is taken here to key the bag lookup at the end.
                var plate = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(39970);
                Play.OpenConsole();
                // Two plates are granted: one to use and one to be refused.
                Play.Command("Inventory Item 39970 2");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_GoldNamePlate");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // The wait needs a NameTag to exist before its code is read.
                Play.Until(() => null != Logic.Static.Entity.User.Property.Player.NameTag && "GoldNamePlate" == Logic.Static.Entity.User.Property.Player.NameTag.Code.Value, "the gold name tag");
                Assert.True(Play.ServerSaid("Hero1 uses name plate 39970: name tag GoldNamePlate, 1 left"));

                Play.TapBagItem("Icon_GoldNamePlate");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => Play.ServerSaid("QA_UseNamePlate: refused, Hero1 already shows name tag GoldNamePlate"), "the refusal");
                // The refused plate is not used, so the stack stays at 1.
                Assert.Equal(1, Logic.Static.Entity.User.Bag.SortTree[plate].StackCount);
            }
            finally
            {
                Play.Stop();
            }
        }

        // An elite ticket's use button adds its four tickets to the one of the day (5, then 9);
        // a third would pass the ten held at most, so the game's message shows and nothing is sent.
        [Fact]
        public void EliteTicketsAddUpToTheLimit()
        {
            Isolated.Run(typeof(NamePlateAndEliteTicketTests), nameof(EliteTicket));
        }

        private static void EliteTicket()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                // The field is captured so its system message control can be searched later.
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // Three tickets are granted: two to use and one to hit the limit.
                Play.Command("Inventory Item 39972 3");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                foreach (int tickets in new[] { 5, 9 })
                {
                    Play.TapBagItem("Icon_EliteTicket");
                    Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                    // The wait succeeds once the count of ticket kind 1 reaches this step's total.
                    Play.Until(() => Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue(1, out var held) && tickets == held.count, tickets + " tickets");
                    // After the first use two tickets remain, and after the second use one
                    // remains.
                    Assert.True(Play.ServerSaid("Hero1 uses ticket 39972: " + tickets + " elite ticket(s), " + (5 == tickets ? 2 : 1) + " left"));
                }

                Play.TapBagItem("Icon_EliteTicket");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // Searches the live message items for the limit text.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "You cannot hold that many tickets."), "the limit message");
                // Only the two accepted uses reached the server.
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("QA_UseTicket")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
