/*
 * Feeds a deck pet from the suit's pet tab until it reaches its last level, counting feed requests
 * in the server log after every tap. The console grants one pet (25400) and eleven of the food
 * (25401). That is one more than the ten feeds the levels take, so the eleventh tap meets the
 * refusal while food still remains. Each tap waits until the request count equals the loop
 * counter. This keeps taps from overlapping and ties every feed to exactly one request.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PetLevelTests
    {
        // A deck pet fed from the suit's pet tab rises through the PetLevel sheet's levels as its
        // food's experience fills them; at the last level the feed popup shows the game's message
        // and sends nothing.
        [Fact]
        public void AFedPetLevelsUpAndAtItsLastLevelEatsNoMore()
        {
            Isolated.Run(typeof(PetLevelTests), nameof(LevelUp));
        }

        private static void LevelUp()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                Play.OpenConsole();
                Play.Command("Inventory Item 25400 1");
                Play.Command("Inventory Item 25401 11");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 25401 == item.Base.Flyweight.Index), "the pet food given");
                Play.CloseConsole();

                Play.Tap("InvenMenu/Button");
                Play.Wait(30);
                Play.Tap("item index:5");
                Play.Wait(30);
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                Play.Wait(30);
                Play.Tap("Slot1/Button");
                Play.Until(() => deck.ContainsKey(0), "the pet in the deck");

                Play.Tap("suit(Clone)/suit/Tab/PetTab");
                Play.Tap("UpgradePetButton");
                Play.Until(() => null != GameObject.Find("petfeedpopup(Clone)/OkButton"), "the feed popup");
                for (int fed = 1; fed <= 4; fed++)
                {
                    Play.Tap("petfeedpopup(Clone)/OkButton");
                    Play.Until(() => Play.ServerLines.Count(line => line.Contains("CQ_FeedFromPetDeck")) == fed, "a feed");
                }
                // After four feeds the pet is at level 2 with 20 experience carried over, per the
                // server line checked next.
                Play.Until(() => 2 == deck[0].item.Pet.PetLevel.Index.Value, "the pet at level 2");
                Assert.True(Play.ServerSaid("Hero1 feeds pet 25400 with 25401 x1: level 2, exp 20"));
                for (int fed = 5; fed <= 10; fed++)
                {
                    Play.Tap("petfeedpopup(Clone)/OkButton");
                    Play.Until(() => Play.ServerLines.Count(line => line.Contains("CQ_FeedFromPetDeck")) == fed, "a feed");
                }
                // Six more feeds, ten in all, bring it to level 3, where the server reports its
                // experience as 0.
                Play.Until(() => 3 == deck[0].item.Pet.PetLevel.Index.Value, "the pet at its last level");
                Assert.True(Play.ServerSaid("Hero1 feeds pet 25400 with 25401 x1: level 3, exp 0"));

                Play.Tap("petfeedpopup(Clone)/OkButton");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "The pet is at its last level and eats no more.", "the last-level message");
                // The short wait gives a request that should not have been sent time to show up in
                // the log before the count is checked.
                Play.Wait(10);
                // Still ten: the refused eleventh tap added no feed request.
                Assert.Equal(10, Play.ServerLines.Count(line => line.Contains("CQ_FeedFromPetDeck")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
