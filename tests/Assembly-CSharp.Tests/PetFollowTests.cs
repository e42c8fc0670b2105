using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PetFollowTests
    {
        // A called pet comes along through its master's warp into the second world, entering it
        // beside its master as its slot's pet again, and takes the rope there with it.
        [Fact]
        public void ACalledPetFollowsItsMasterThroughAWarpAndUpARope()
        {
            Isolated.Run(typeof(PetFollowTests), nameof(WarpAndRope));
        }

        private static void WarpAndRope()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                Play.Tap("RightButton", 2);
                Play.OpenConsole();
                Play.Command("Inventory Item 25400 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 25400 == item.Base.Flyweight.Index), "the pet given");
                Play.CloseConsole();
                Play.OpenBag();
                var pet = field.Bag.Control.bag.ItemList.DraggablePanel.ShownList.Select(row => row.GetComponent<NGameObject.NControl.NTransactionSet.BagSlot>())
                    .First(slot => slot.ItemIcon.Sprite.spriteName == "Item_PuppyPet");
                Input.Tap(pet.SlotButton.gameObject);
                Play.Until(() => null != GameObject.Find("Popup_Base/ButtonSet/BtnEquip/Button"), "the item popup");
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                Play.Until(() => null != GameObject.Find("Slot1/Button"), "the pet slot picker");
                Play.Tap("Slot1/Button");
                Play.Until(() => deck.ContainsKey(0), "the pet in the deck");
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Tap("PetSlot1/ActiveButton");
                Play.Until(() => null != deck[0].petAgent, "the pet called");
                var called = deck[0].petAgent;

                // The walk's pace is the clock's, so the button is held until the portal is reached, in
                // touches long enough to pass both snails within the unbeatable time after the first one's
                // strike, and short enough to stop in the portal (x 440 to 560).
                Play.Hold("RightButton", () => field.PC.ActionNew.Walker.Relative.x >= 460f, 200);
                Play.Wait(10);
                Play.Tap("UpButton");
                Play.Until(() => Play.ServerSaid("Hero1's pet") && Play.ServerSaid("comes along into world 2 at 100"), "the pet's warp");
                Play.Until(() => null != deck[0].petAgent && called != deck[0].petAgent, "the pet its slot's again");
                var petBody = (NGameObject.NObject.NField.Agent)deck[0].petAgent.Pair;
                Play.Wait(10);
                Assert.Equal(field.PC.transform.position.x, petBody.transform.position.x);

                // Short holds, so the walk stops at the rope's foot (its trigger spans x 376 to 424).
                Play.Hold("RightButton", () => field.PC.ActionNew.Walker.Relative.x >= 390f, 20);
                Play.Wait(10);
                // The climb goes by the clock's ticks, not by frames: short holds on the clock until the
                // master is up the rope, so no hold takes it to the rope's top and off it.
                Play.Hold("UpButton", () => field.PC.ActionNew.Walker.Terrain.IsVertical && field.PC.ActionNew.Walker.Absolute.y > 100f);
                Play.Until(() => Play.ServerLines.Any(line => line.Contains("Hero1's pet") && line.Contains("holds the rope with it")), "the pet on the rope");
                Play.Wait(10);
                Assert.True(petBody.ActionNew.Walker.Terrain.IsVertical);
                Assert.True(petBody.ActionNew.Walker.Absolute.y > 64f);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
