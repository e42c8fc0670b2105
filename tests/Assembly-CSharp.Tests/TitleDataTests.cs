using System;
using System.IO;
using ClientLogic.Table.NFlyweight.NLanguage;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class TitleDataTests
    {
        private static string NewFolder(string name)
        {
            string root = Path.Combine(Path.GetTempPath(), "title-" + Guid.NewGuid().ToString("N"), name) + "/";
            Directory.CreateDirectory(root);
            return root;
        }

        // The title's language sheets are read from the table path of Config.xml, written to the
        // binary pair and looked up by code, as LoadLanguageFlyweights does.
        [Fact]
        public void TheTitleMessagesAreReadFromTheTablePathAndFoundByCode()
        {
            Language.Container container = new Language.Container();
            container.LoadSheet(ClientLogic.NXml.Config.OriginalTablePath);
            string root = NewFolder("AssetData");
            container.Serialize(root + "info.lan.");
            container.Deserialize(root + "info.lan.", Language.Country.KOR);

            string message = container.GetMessage("UITitle_LoadingDesc");

            Assert.False(string.IsNullOrEmpty(message));
            Assert.NotEqual("UITitle_LoadingDesc", message);
        }

        // The terrain tables are exported to the device folder and opened from it again, as
        // LoadPhysicsFlyweights does; the folder's name has capitals, as the game's AssetData has.
        [Fact]
        public void TerrainTablesExportedToAFolderWithCapitalsOpenFromIt()
        {
            string root = NewFolder("AssetData") + "info.";

            NPhysics.NTable.Static.FileList.Export(root);
            NPhysics.NTable.Static.FileList.Import(root);

            Assert.Equal(2, NPhysics.NTable.Static.FileList.StepOrder);
        }
    }
}
