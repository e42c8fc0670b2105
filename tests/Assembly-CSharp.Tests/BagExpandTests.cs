using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class BagExpandTests
    {
        // The bag's expand button opens the expansion popup of the bag table's next row, whose
        // confirm buys it for the account's cristals (300 become 200, 24 slots 32); the next row,
        // dearer than the cristals left, opens the not-enough popup and asks the server nothing.
        [Fact]
        public void TheBagIsExpandedForCristalsAndNotBeyondThem()
        {
            Isolated.Run(typeof(BagExpandTests), nameof(Expand));
        }

        private static void Expand()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenBag();
                Assert.Equal(24, Logic.Static.Entity.User.Bag.Size);

                Play.Tap("bag/ExpandButton");
                Play.Until(() => null != GameObject.Find("bagexpandpopup(Clone)/ConfirmButton"), "the expansion popup");
                Assert.Equal("32", field.BagExpandPopup.Control.NextSlotCount.Label.text);
                Play.Tap("bagexpandpopup(Clone)/ConfirmButton");
                Play.Until(() => 32 == Logic.Static.Entity.User.Bag.Size && null == field.BagExpandPopup, "the bag of 32 slots");
                Assert.True(Play.ServerSaid("Hero1 expands the bag to 32 slots for 100 cristals, cristals 200"));
                Play.Until(() => 200 == Logic.Static.Entity.Account.Cash, "the cristals paid");

                Play.Tap("bag/ExpandButton");
                Play.Until(() => null != GameObject.Find("bagexpandpopup(Clone)/ConfirmButton"), "the next expansion's popup");
                Play.Tap("bagexpandpopup(Clone)/ConfirmButton");
                Play.Until(() => null != field.CristalNotEnoughPopup, "the not-enough popup");
                Play.Wait(30);
                Assert.Equal(32, Logic.Static.Entity.User.Bag.Size);
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_ExpandBag")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
