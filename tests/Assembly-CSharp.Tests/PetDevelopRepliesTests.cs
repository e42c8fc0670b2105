using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PetDevelopRepliesTests
    {
        private static void Equip(string row, string slot)
        {
            Play.Tap(row);
            Play.Wait(30);
            Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
            Play.Until(() => null != GameObject.Find(slot), "the pet slot picker");
            Play.Tap(slot);
        }

        // The suit's pet tab's auto potion rates: with an empty deck slot shown a rate sends
        // nothing; with the kitten's slot shown (a pet that takes auto potions), the HP and MP rates
        // become the AutoPotion row tapped, which the server keeps and sends back at the next field
        // join (a channel move).
        [Fact]
        public void AutoPotionRatesAreSetForAPetThatTakesThemAndKeptByTheServer()
        {
            Isolated.Run(typeof(PetDevelopRepliesTests), nameof(PotionRates));
        }

        private static void PotionRates()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                var player = Logic.Static.Entity.User.Property.Player;
                Play.OpenConsole();
                Play.Command("Inventory Item 29902 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 29902 == item.Base.Flyweight.Index), "the kitten given");
                Play.CloseConsole();
                Play.OpenBag();
                Equip("item index:5", "Slot1/Button");
                Play.Until(() => deck.ContainsKey(0), "the kitten in the deck");

                Play.Tap("suit(Clone)/suit/Tab/PetTab");
                Play.Tap("suit(Clone)/suit/PetGroup/SlotTab/Slot2");
                var pets = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;
                Play.Until(() => 1 == (int)pets.SelectedTab, "the second pet slot shown");
                Play.Tap("HPPotionStatus/Rate2/Button");
                Play.Wait(20);
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("auto potion"));
                Assert.Equal(1, player.HpAutoPotionFlyweight.Index.Value);

                Play.Tap("suit(Clone)/suit/PetGroup/SlotTab/Slot1");
                Play.Tap("HPPotionStatus/Rate2/Button");
                Play.Until(() => 34200 == player.HpAutoPotionFlyweight.Index.Value, "the HP rate set");
                Assert.True(Play.ServerSaid("Hero1 uses its HP auto potion at 30% (row 34200)"));
                Play.Tap("MPPotionStatus/Rate2/Button");
                Play.Until(() => 34200 == player.MpAutoPotionFlyweight.Index.Value, "the MP rate set");
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("HP auto potion")));

                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.MoveChannel();
                Assert.Equal(34200, Logic.Static.Entity.User.Property.Player.HpAutoPotionFlyweight.Index.Value);
                Assert.Equal(34200, Logic.Static.Entity.User.Property.Player.MpAutoPotionFlyweight.Index.Value);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
