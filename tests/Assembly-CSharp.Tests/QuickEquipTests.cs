using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class QuickEquipTests
    {
        private static bool Wears(ushort index)
        {
            return Logic.Static.Entity.User.Property.Suit.SlotTree.Values.Any(slot => slot.Item.Base.Flyweight.Index == index);
        }

        private static bool Offers(ushort index)
        {
            var manager = NGameObject.NObject.Static.Instance.Field.QuickEquipManager;
            var control = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuickEquip;
            return null != manager.VisibleInfo && manager.VisibleInfo.IsShow && index == manager.VisibleInfo.Item.Base.Flyweight.Index
                && control.gameObject.activeInHierarchy;
        }

        // The bag's opening compares its equipment with what is worn, by the options the server's
        // items carry: the main interface offers the wooden sword (+10 attack), whose close button
        // drops the offer without wearing it; the iron sword, above the player's level, is never
        // offered, so the cap comes next, and its equip button puts it on.
        [Fact]
        public void ABetterBagItemIsOfferedAndWornAndTooHighLevelIsNotOffered()
        {
            Isolated.Run(typeof(QuickEquipTests), nameof(OfferAndWear));
        }

        private static void OfferAndWear()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenBag();
                Play.Until(() => Offers(23101), "the wooden sword offered");
                Assert.Equal("+10", field.MainInterface.Control.QuickEquip.SingleAbility.Texts[0].Label.text);

                Play.Tap("QuickEquip/CloseButton");
                Play.Until(() => Offers(23103), "the cap offered after the sword's close");
                Play.Tap("QuickEquip/EquipButton");
                Play.Until(() => Wears(23103), "the cap worn");
                Assert.True(Play.ServerSaid("Hero1 wears 23103 in Cap slot 0"));
                Assert.False(Wears(23101));
                Assert.False(Wears(23102));
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_MoveFrom")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
