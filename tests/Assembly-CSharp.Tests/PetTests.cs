using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PetTests
    {
        // A pet given into the bag is put into the pet deck from its item popup's slot picker,
        // called from the main interface's pet slot (the server stands it beside the player as a
        // pet agent) and fed from the suit's pet tab: its experience rises by its food's; with no
        // food left the feed popup shows the game's message and sends nothing. As its master walks,
        // the called pet follows it and stands where it stands.
        [Fact]
        public void ABagPetIsEquippedCalledAndFedAndNoFoodIsRefused()
        {
            Isolated.Run(typeof(PetTests), nameof(EquipCallFeed));
        }

        private static void EquipCallFeed()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                Play.OpenConsole();
                Play.Command("Inventory Item 25400 1");
                Play.Command("Inventory Item 25401 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 25401 == item.Base.Flyweight.Index), "the pet food given");
                Play.CloseConsole();

                Play.OpenBag();
                Play.TapBagItem("Item_PuppyPet");
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                Play.Until(() => null != GameObject.Find("Slot1/Button"), "the pet slot picker");
                Play.Tap("Slot1/Button");
                Play.Until(() => deck.ContainsKey(0), "the pet in the deck");
                Assert.True(Play.ServerSaid("Hero1 puts pet 25400 in pet slot 0"));

                Play.Tap("PetSlot1/ActiveButton");
                Play.Until(() => null != deck[0].petAgent, "the pet called");
                Assert.Equal(25402, deck[0].petAgent.Property.Dummy.Flyweight.Index);
                Assert.Equal(Logic.Static.Entity.User.Handle, deck[0].petAgent.Property.PetMaster.Handle);

                Play.Tap("suit(Clone)/suit/Tab/PetTab");
                Play.Tap("UpgradePetButton");
                Play.Until(() => null != GameObject.Find("petfeedpopup(Clone)/OkButton"), "the feed popup");
                Play.Tap("petfeedpopup(Clone)/OkButton");
                Play.Until(() => 30 == deck[0].item.Pet.PetExp, "the pet fed");
                Assert.True(Play.ServerSaid("Hero1 feeds pet 25400 with 25401 x1: level 1, exp 30"));
                Assert.Equal("30", field.PetFeedPopup.Control.PrevExp.Label.text);

                Play.Tap("petfeedpopup(Clone)/OkButton");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "There is no food for the pet in the bag.", "the no-food message");
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_FeedFromPetDeck")));

                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                var petBody = (NGameObject.NObject.NField.Agent)deck[0].petAgent.Pair;
                float start = petBody.transform.position.x;
                // The walk's pace is the clock's, so the button is held until the master is well off
                // (the stand drops the fraction of a pixel it stood at); the pet takes its master's
                // last stand from the server's answer.
                Play.Hold("RightButton", () => field.PC.transform.position.x > start + 20);
                Play.Until(() => Play.ServerLines.Any(line => line.Contains("Hero1's pet") && line.Contains("stands by it")), "the pet standing by its master");
                Play.Until(() => petBody.transform.position.x == field.PC.transform.position.x, "the pet where its master stands");
                Assert.True(petBody.transform.position.x > start + 10);
                Assert.Equal(field.PC.transform.position.x, petBody.transform.position.x);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
