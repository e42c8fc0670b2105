using System.IO;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NShop;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class NTableTests
    {
        // Sheet text as the game's files hold it: type line, column types, column names, rows.
        private static string Sheet(string names, params string[] rows)
        {
            return "Sheet\n" + names + "\n" + names + "\n" + string.Join("\n", rows) + "\n";
        }

        // Writes the loader's rows in the binary form and reads them back, as the table export and
        // the game's import do.
        private static void WriteAndReadBack(Swift.Infra.NSheet.ILoader loader)
        {
            string path = Path.GetTempFileName();
            using (var writer = new DeviceWriter(path))
            {
                loader.Serializer.Serialize(writer);
            }
            using (var reader = new DeviceReader(path))
            {
                loader.Serializer.Deserialize(reader);
            }
            File.Delete(path);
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
    
        private const string TaskColumns = "Code,Index,SubIndex,Sort,Active.Type,Condition.MinLevel,Passive[0].Sort,Passive[0].Code,Passive[0].Count,Condition.PreQuest";

        [Fact]
        public void QuestTasksLoadExportAndImportThroughTheGameLoaderAndChainBySubIndex()
        {
            var table = Task.Static.Instance;
            Assert.True(Swift.Infra.NSheet.Static.FileList.FileLoad("QuestTask", "questtask.csv", Sheet(TaskColumns,
                "NT_Q,9301,0,Epic,Talk,10,,,,NT_D",
                "NT_Q,9301,2,Epic,Talk,0,Item,,1,",
                "NT_Q,9301,1,Epic,Self,0,Monster,,5,")));

            // The loader links and validates the sheet, then writes and reads the binary form, as
            // the table export and the game's import do.
            var loader = Swift.Infra.NSheet.Static.FileList.LoaderTree["QuestTask"];
            loader.Link();
            loader.Validate();
            WriteAndReadBack(loader);
            loader.Serializer.Link();
            loader.Serializer.Validate();

            Task.BinaryFlyweight quest = table.BinaryParentContainer.SearchIndex(9301);
            Assert.Same(quest, table.BinaryParentContainer.SearchCode("NT_Q"));
            Assert.Equal(Task.BinaryFlyweight.ESort.Epic, quest.Sort);
            Assert.Equal(10, quest.Condition.MinLevel);
            Assert.Equal("NT_D", quest.Condition.PreQuest);
            Assert.Equal(string.Empty, quest.TaskTree[1].Condition.PreQuest);
            // Rows came in as 0, 2, 1; the chain follows SubIndex.
            Assert.Same(quest.TaskTree[0], quest.TaskTree[1].RootTask);
            Assert.Same(quest.TaskTree[1], quest.TaskTree[0].NextTask);
            Assert.Same(quest.TaskTree[2], quest.TaskTree[1].NextTask);
            Assert.Null(quest.TaskTree[2].NextTask);
            Assert.Equal(1, quest.TaskTree[2].BeforeSubIndex);

            // The character's quest progress reads the task's passives.
            var progress = new Logic.NFeature.NProperty.Quest.Task();
            progress.Initialize(quest, quest.TaskTree[1], new[] { 3 }, 7UL);
            Assert.Equal(3, progress.PassiveTree[0].Count);
            Assert.Equal(5, progress.PassiveTree[0].Flyweight.Count);
            Assert.Equal(Task.BinaryFlyweight.EPassive.Monster, progress.PassiveTree[0].Flyweight.eSort);
        }

        [Fact]
        public void ASkillSwitchKeepsUseSkillNotDuplicationThroughTheTableExport()
        {
            // In a program of its own: the export writes every skill row that is loaded.
            Isolated.Run(typeof(NTableTests), nameof(SkillSwitchReadBack));
        }

        private static void SkillSwitchReadBack()
        {
            // The title loads the sheets for its export so.
            Swift.Infra.NFlyweight.Static.Export = true;
            var client = ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.Static.Instance;
            Assert.True(Swift.Infra.NSheet.Static.FileList.FileLoad("Skill", "skill.csv", Sheet(
                "Code,Index,Level,Switch.Default,Switch.UseSkillNotDuplication", "NT_Switch,9501,1,True,True")));
            Assert.True(Swift.Infra.NSheet.Static.FileList.FileLoad("Client.Skill", "client.skill.csv", Sheet(
                "Code,Index", "NT_Switch,9501")));

            // The client's skill table writes and reads the logic's row with its own, as the
            // title's table export and import do.
            Swift.Infra.NSheet.Static.FileList.FileLinkValidate();
            var loader = Swift.Infra.NSheet.Static.FileList.LoaderTree["Client.Skill"];
            WriteAndReadBack(loader);

            var skill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchCode("NT_Switch");
            Assert.True(skill.Switch.Default);
            Assert.True(skill.Switch.UseSkillNotDuplication);
        }

        [Fact]
        public void ATaskRepeatingItsSubIndexOrNamingAnotherQuestIndexIsRefused()
        {
            var table = Task.Static.Instance;
            Swift.Infra.NSheet.Static.FileList.FileLoad("QuestTask", "questtask.csv", Sheet(TaskColumns,
                "NT_D,9401,0,Normal,Talk,0,,,,",
                "NT_D,9401,0,Normal,Remote,0,,,,",
                "NT_D,9402,1,Normal,Talk,0,,,,"));

            var quest = ((Container<Task.Flyweight>)table.Container.Parent).SearchCode("NT_D");
            Assert.Single(quest.IndexChildTree);
            Assert.Equal("Talk", quest.Active.Type.Text);
        }
    }
}
