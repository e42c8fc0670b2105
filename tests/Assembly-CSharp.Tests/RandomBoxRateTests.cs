using System.Linq;
using Xunit;
using ClientBox = ClientLogic.Table.NFlyweight.NRandomBox.RandomBox;
using LogicBox = Logic.NTable.NFlyweight.NRandomBox.RandomBox;

namespace AssemblyCSharp.Tests
{
    public class RandomBoxRateTests
    {
        // The client's RandomBox sheet pairs each Logic random box row (no "not same count" at the
        // load), and the potion box's row leads to its rate info: its two items by rate.
        [Fact]
        public void ThePotionBoxPairsItsRateInfo()
        {
            Isolated.Run(typeof(RandomBoxRateTests), nameof(PotionBoxRates));
        }

        private static void PotionBoxRates()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Assert.Equal(LogicBox.Static.Instance.Container.ListCount, ClientBox.Static.Instance.Container.ListCount);
                var logic = LogicBox.Static.Instance.ExpirationContainer.Search(27501) as LogicBox.Flyweight;
                var box = ClientBox.Static.Instance.ExpirationContainer.Search(27501) as ClientBox.Flyweight;
                Assert.Same(logic, box.Logic);
                Assert.NotNull(logic.pair);
                var rates = box.RateInfoCode.Flyweight.NormalSubInfoTree.Values;
                Assert.Equal(new[] { "Item_OrangePotion", "Item_ShopElixir" }, rates.Select(rate => rate.Grade.Value));
                Assert.Equal(10000, rates.Sum(rate => rate.Rate.Value));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
