using Logic.NTable.NFlyweight.NShop;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class NTableTests
    {
        // Sheet text as the game's files hold it: type line, column types, column names, rows.
        private static string Sheet(string names, params string[] rows)
        {
            return "GachaShop\n" + names + "\n" + names + "\n" + string.Join("\n", rows) + "\n";
        }

        [Fact]
        public void GachaShopRowsLoadThroughTheFileListAndReadThroughTheFlyweight()
        {
            // Touching the table registers its loader, as Logic.Construct does at start.
            var shop = GachaShop.Static.Instance;

            bool loaded = Swift.Infra.NSheet.Static.FileList.FileLoad("GachaShop", "gachashop.csv",
                Sheet("Code,Index,Free", "NT_Free,9101,True", "NT_Paid,9102,"));

            Assert.True(loaded);
            GachaShop.Flyweight free = shop.Container.SearchCode("NT_Free");
            GachaShop.Flyweight paid = shop.Container.SearchIndex(9102);
            Assert.True(free.Free.Value);
            // An empty Free cell takes the default: paid.
            Assert.False(paid.Free.Value);
            Assert.Equal("NT_Paid", paid.Code.Value);
        }

        [Fact]
        public void RowsTaggedWithAnUndefinedSymbolAreLeftOut()
        {
            var shop = GachaShop.Static.Instance;
            Swift.Infra.NSheet.Static.FileList.LoadDefine("define.csv", "Define\nstring\nCode\nNT_Live\n");

            Swift.Infra.NSheet.Static.FileList.FileLoad("GachaShop", "gachashop.csv",
                Sheet("Code,Index,Free,DefineTag", "NT_Tagged,9201,True,NT_Live", "NT_Hidden,9202,True,NT_Other", "NT_Plain,9203,False,"));

            Assert.NotNull(shop.Container.SearchCode("NT_Tagged"));
            Assert.NotNull(shop.Container.SearchCode("NT_Plain"));
            Assert.Null(shop.Container.SearchCode("NT_Hidden"));
        }
    }
}
