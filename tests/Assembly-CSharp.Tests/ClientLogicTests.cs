/*
 * Checks the client's bundled settings and the loaders that build its tables. It covers the
 * version list and server addresses, the character setting tree, quest talk text read into chained
 * pages and linked to logic quests, and an effect sheet written to a binary file and read back.
 * Tests that fill process-wide tables run in a program of their own through Isolated.Run. The
 * others call the loaders directly.
 */
using System;
using System.IO;
using System.Net;
using ClientLogic.NXml;
using ClientLogic.Table.NFlyweight.NEffect;
using ClientLogic.Table.NXml;
using Swift.Infra.IO;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ClientLogicTests
    {
        /// <summary>
        /// Takes the host from a full URL, or uses the string as it is when it is a bare host.
        /// Anything other than localhost must parse as an IP address, so any other host name throws
        /// instead of returning false.
        /// </summary>
        private static bool IsThisMachine(string address)
        {
            string host = Uri.TryCreate(address, UriKind.Absolute, out Uri uri) ? uri.Host : address;
            return host == "localhost" || IPAddress.IsLoopback(IPAddress.Parse(host));
        }

        [Fact]
        public void ClientSettingsComeFromTheBundledFileAndPointEveryServerAtThisMachine()
        {
            // The version the title screen shows must be one the version list knows, or the
            // logo state stops at the version-fail popup.
            System.Version version = new System.Version(Config.Version);
            ClientLogic.NXml.Version.Data data = ClientLogic.NXml.Version.GetData(version);
            Assert.NotNull(data);
            // The bundled version must not be older than the newest version the list holds.
            Assert.False(ClientLogic.NXml.Version.LatestVersion > version);

            Assert.False(Config.ResourcePatchUse);
            Assert.True(Config.DicServerURL.ContainsKey(Config.DefaultNationCode));
            foreach (string url in Config.DicServerURL.Values)
            {
                Assert.True(IsThisMachine(url), url);
            }
            Assert.True(IsThisMachine(ClientLogic.NXml.Version.GetLoginServerIP(version)));
            Assert.True(IsThisMachine(ClientLogic.NXml.Version.GetResourceURL()));
            // The conversion only checks that the port fits in an unsigned 16-bit number; a value
            // that does not fit throws and fails the test.
            System.Convert.ToUInt16(ClientLogic.NXml.Version.GetLoginServerPort(version));
            // The table version must differ from the placeholder the loader starts with.
            Assert.NotEqual(new DateTime(2000, 1, 1), Config.TableVersion);
        }

        [Fact]
        public void AVersionMissingFromTheListHasNoData()
        {
            Assert.Null(ClientLogic.NXml.Version.GetData(new System.Version(0, 0, 1)));
        }

        [Fact]
        public void TheCharacterSettingBuildsItsGroupTreeAndTheVehicleTreeApart()
        {
            // The settings are read once a program, by the title's resource step: read them in a
            // program of their own.
            Isolated.Run(typeof(ClientLogicTests), nameof(CharacterSettingTrees));
        }

        private static void CharacterSettingTrees()
        {
            XmlData.CharacterSetting.ReadXml();
            var setting = XmlData.CharacterSetting;

            Assert.Equal("Root", setting.Root.Name);
            // The skin head node hangs under the Head group, and the skin body node does not.
            Assert.Same(setting.Head, setting.SkinHeadNode.Parent);
            Assert.NotSame(setting.Head, setting.SkinBodyNode.Parent);
            Assert.Same(setting.SearchNode("Weapon"), setting.WeaponNode);
            Assert.Null(setting.SearchNode("NoSuchNode"));
            Assert.Equal(setting.ListNodes.Count, setting.NodeTree.Count);
            // Creatures build Root and Vehicle one after the other into one tree, so the vehicle
            // group must not sit under Root.
            Assert.False(Contains(setting.Root, setting.Vehicle));
        }

        /// <summary>
        /// Searches the child groups depth first, comparing by reference; a group counts as
        /// containing itself.
        /// </summary>
        private static bool Contains(ClientLogic.NXml.NCharacter.CharacterSetting.Group group, ClientLogic.NXml.NCharacter.CharacterSetting.Group wanted)
        {
            if (group == wanted) return true;
            foreach (var child in group.ChildGroup)
            {
                if (Contains(child, wanted)) return true;
            }
            return false;
        }

        /// <summary>
        /// One quest, index 9701, with one task of sub index 1. Its body has two pages, the second
        /// a View page with two choices, and the task has an accept page but no refuse page.
        /// </summary>
        private const string QuestText =
            "<Quest Index=\"9701\" Title=\"First steps\">" +
            "<Task SubIndex=\"1\">" +
            "<Portrait Custom=\"player\" GrayFx=\"true\"/>" +
            "<PassiveMemo Offset=\"0\" Text=\"Catch two\"/>" +
            "<Body>" +
            "<Page Speaker=\"player\" Text=\"Hello\" Direction=\"true\"/>" +
            "<Page Speaker=\"NT_Npc\" Text=\"Will you help?\" Type=\"View\">" +
            "<Select Target=\"Request\" Icon=\"ok\" Text=\"Yes\"/><Select Target=\"Refuse\" Text=\"No\"/>" +
            "</Page>" +
            "</Body>" +
            "<Accept><Page Text=\"Thanks\"/></Accept>" +
            "</Task>" +
            "</Quest>";

        [Fact]
        public void QuestTalkPagesAreReadFromTheQuestFileInChainOrder()
        {
            Quest.Task task = Quest.Task.Build(9701, 1, QuestText);

            // Body points at the first page; the pages are chained through Next and numbered by
            // Offset from 0 in file order, so the second page has Offset 1 and no Next.
            Assert.Equal(0, task.Body.Offset);
            Assert.True(task.Body.direction);
            Quest.Task.Page second = task.Body.Next;
            Assert.Equal(1, second.Offset);
            Assert.Null(second.Next);
            Assert.Same(task, second.Task);
            Assert.Equal(Quest.Task.Page.EType.View, second.Type);
            Assert.Equal(Quest.Task.Page.Select.ETarget.Refuse, second.SelectList[1].Target);
            Assert.Equal("Thanks", task.Accept.Text);
            Assert.Null(task.Refuse);
        }

        [Fact]
        public void AQuestFileGivesNoTaskForAnotherQuestOrAMissingSubIndex()
        {
            Assert.Null(Quest.Task.Build(9702, 1, QuestText));
            Assert.Null(Quest.Task.Build(9701, 2, QuestText));
        }

        [Fact]
        public void LoadedQuestTextBecomesThePairOfTheLogicQuestWithTheSameIndex()
        {
            // A logic quest with the same index is registered first, so the linker has a partner
            // to pair the loaded text with.
            var logicQuest = new Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight();
            logicQuest.QuestIndex = 9701;
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.BinaryParentContainer.Insert(9701, logicQuest);

            Quest.Loader.Load("Quest/NT/First", QuestText);
            Quest.Linker.Link();

            Quest.Flyweight quest = logicQuest.pair as Quest.Flyweight;
            Assert.Equal("First steps", quest.Title);
            // The memo is read at sub index 1 and at the memo's offset 0, as set in the quest
            // text.
            Assert.Equal("Catch two", quest.PassiveMemo[1][0]);
            Assert.True(quest.PortraitTree[1].grayfx);
            // The asset keeps the path it was loaded under, compared here in lower case.
            Assert.Equal("quest/nt/first", quest.AssetFlyweight.Path.ToLower());
        }

        /// <summary>
        /// Builds sheet text: a title line, the column names written twice as two header lines,
        /// then the rows, each ending in a newline. For example, Sheet("A,B", "1,2") gives the four
        /// lines Sheet, A,B, A,B and 1,2.
        /// </summary>
        private static string Sheet(string names, params string[] rows)
        {
            return "Sheet\n" + names + "\n" + names + "\n" + string.Join("\n", rows) + "\n";
        }

        [Fact]
        public void EffectsLoadFromTheSheetAndReadBackFromTheBinaryForm()
        {
            // In a program of its own: another test's or a start's effect rows would be read back
            // into the same binary table.
            Isolated.Run(typeof(ClientLogicTests), nameof(EffectsReadBack));
        }

        private static void EffectsReadBack()
        {
            var table = Effect.Static.Instance;
            Assert.True(Swift.Infra.NSheet.Static.FileList.FileLoad("Client.Effect", "effect.csv", Sheet(
                "Index,Code,HeavyEffect,Visual[0].Type,Visual[0].Path,Visual[0].DelayTick,Visual[0].DrawRect.Width,Visual[1].Type,Visual[1].Path,Visual[1].CurvedType",
                "9801,NT_Fx,True,Shot,Fx/NT/Shot,30,120,CurvedShot,Fx/NT/Curve,Missile")));

            var loader = Swift.Infra.NSheet.Static.FileList.LoaderTree["Client.Effect"];
            // The loaded table is written to a temporary file and read back from it, so the
            // asserts below see only what the binary form kept; the file is then deleted.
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

            // Lookup by index and lookup by code must return the same object.
            Effect.BinaryFlyweight effect = table.BinaryContainer.SearchIndex(9801);
            Assert.Same(effect, table.BinaryContainer.SearchCode("NT_Fx"));
            Assert.True(effect.HeavyEffect);
            // An empty sound path reads back as no sound.
            Assert.Null(effect.SoundAsset);
            Assert.Equal(2, effect.Visual.Count);
            Assert.Equal(Effect.BinaryFlyweight.EVisualType.Shot, effect.Visual[0].eType);
            Assert.Equal(30u, effect.Visual[0].DelayTick);
            Assert.Equal(120, effect.Visual[0].DrawRect.Width);
            Assert.Equal(Effect.BinaryFlyweight.ECurvedType.Missile, effect.Visual[1].eCurvedType);
            // The second visual's row gave no draw count, yet it reads back as 1.
            Assert.Equal(1, effect.Visual[1].DrawCount);
        }
    }
}
