/*
 * Tests the config file cache. Each table is kept in the static TableContainer under schema +
 * "_Root.txt", and Saver.Save writes it to its file. Removing a table from the container makes the
 * next search read the file again. Save(true) forces a write, while Save(false) may skip one and
 * keep the change for the next save.
 */
using NBase.NFileCache.NFeature;
using NBase.NFileCache.NFunction;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class NBaseTests
    {
        // Declares a config schema of its own and starts from no file, so each run sees the same.
        private static void Fresh(string schema)
        {
            // Schemas stay declared in a static container, so a second declaration is avoided.
            if (!NBase.NFileCache.NFeature.Static.SchemaContainer.ContainsKey(schema))
            {
                Config.DeclareSchema(schema);
            }
            // Deleting the file stops values saved by an earlier run from showing up.
            Config.DeleteTable(schema, "Root");
            NBase.NFileCache.NFeature.Static.TableContainer.Remove(schema + "_Root.txt");
        }

        // Drops the table from memory, so the next search reads the file.
        private static Table Reload(string schema)
        {
            NBase.NFileCache.NFeature.Static.TableContainer.Remove(schema + "_Root.txt");
            return Config.SearchAndCreateTable(schema, "Root");
        }

        [Fact]
        public void FileCacheSavesACellAndReadsItBackFromTheFile()
        {
            Fresh("NBaseTestsSaved");
            Table table = Config.SearchAndCreateTable("NBaseTestsSaved", "Root");
            Config.SetCell(table, "Default_Option_0", new Cell("Value", "3"));
            // Setting the same key again overwrites it, so the reload must show 4, not 3.
            Config.SetCell(table, "Default_Option_0", new Cell("Value", "4"));
            Saver.Save(true);

            Table reloaded = Reload("NBaseTestsSaved");

            Assert.NotSame(table, reloaded);
            Assert.Equal("4", Config.GetCell(reloaded, "Default_Option_0"));
        }

        [Fact]
        public void FileCacheKeepsAChangeThatAThrottledSaveSkipsForTheNextSave()
        {
            Fresh("NBaseTestsThrottled");
            Table table = Config.SearchAndCreateTable("NBaseTestsThrottled", "Root");
            // The sequence is a forced save, then a change, then an unforced save, which the test
            // expects to leave the file unchanged.
            Saver.Save(true);
            Config.SetCell(table, "Framerate", new Cell("Value", "1"));

            Saver.Save(false);
            // A cell missing from the file reads as an empty string.
            Assert.Equal(string.Empty, Config.GetCell(Reload("NBaseTestsThrottled"), "Framerate"));

            // Reload dropped the changed table from the container, so it is put back under its
            // FilePath for the forced save to write it.
            NBase.NFileCache.NFeature.Static.TableContainer[table.FilePath] = table;
            Saver.Save(true);
            Assert.Equal("1", Config.GetCell(Reload("NBaseTestsThrottled"), "Framerate"));
        }
    }
}
