using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PetRepliesTests
    {
        // A called pet's slot tapped again sends it back (the slot has no pet out, the pet leaves
        // the world); held while the pet is out, the slot refuses its pet list with the game's
        // message, and once the pet is back the hold opens the list.
        [Fact]
        public void ACalledPetIsSentBackFromItsSlot()
        {
            Isolated.Run(typeof(PetRepliesTests), nameof(SendBack));
        }

        private static void SendBack()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                Play.OpenConsole();
                Play.Command("Inventory Item 25400 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 25400 == item.Base.Flyweight.Index), "the pet given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("item index:5");
                Play.Wait(30);
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                Play.Until(() => null != GameObject.Find("Slot1/Button"), "the pet slot picker");
                Play.Tap("Slot1/Button");
                Play.Until(() => deck.ContainsKey(0), "the pet in the deck");
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Tap("PetSlot1/ActiveButton");
                Play.Until(() => null != deck[0].petAgent, "the pet called");
                var petBody = (NGameObject.NObject.NField.Agent)deck[0].petAgent.Pair;

                // The message shows its few seconds while the slot is still held.
                Input.Tap(GameObject.Find("PetSlot1/ActiveButton"), 1000);
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Send the pet back before you change its slot.", "the pet out message");
                Play.Wait(1000);
                Assert.Null(field.ShortcutsRegistPopup);
                Assert.NotNull(deck[0].petAgent);

                Play.Tap("PetSlot1/ActiveButton");
                Play.Until(() => null == deck[0].petAgent, "the pet sent back");
                Assert.True(Play.ServerSaid("Hero1 sends pet 25400 of pet slot 0 back"));
                Play.Until(() => petBody.Leave, "the pet gone from the world");
                Play.Tap("PetSlot1/ActiveButton", 1000);
                Play.Until(() => null != field.ShortcutsRegistPopup, "the pet list");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
