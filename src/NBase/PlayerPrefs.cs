/*
 * Stores string preferences in a file-cache Config table under the "PlayerPrefs" schema, with one
 * table per id chosen by Open. Before Open has run, SetString does nothing and GetString returns
 * string.Empty.
 */
namespace NBase
{
    using NBase.NFileCache;
    using NBase.NFileCache.NFeature;
    using NBase.NFileCache.NFunction;

    public class PlayerPrefs
    {
        private static string id;
        private static Table table;

        public static void SetString(string key, string value)
        {
            if (table != null)
            {
                // Each key maps to one cell named "Value". Every set saves with true, while Update
                // saves with false.
                Config.SetCell(table, key, new Cell("Value", value));
                Saver.Save(true);
            }
        }

        public static string GetString(string key)
        {
            return ((table != null) ? Config.GetCell(table, key) : string.Empty);
        }

        public static void DeclareSchema()
        {
            Config.DeclareSchema("PlayerPrefs");
        }

        public static void Open(string id)
        {
            // Reopening with the same id keeps the current table instead of searching again.
            if (PlayerPrefs.id != id)
            {
                PlayerPrefs.id = id;
                table = Config.SearchAndCreateTable("PlayerPrefs", id);
            }
        }

        public static void Update()
        {
            Saver.Save(false);
        }
    }
}
