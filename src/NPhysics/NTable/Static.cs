/*
 * Holds one process-wide FileList and one Map, created at type initialization, so every caller
 * shares the same loaded tables.
 */
namespace NPhysics.NTable {
    public static class Static {
        #region member variables
        private static FileList fileList = new FileList();
        private static Map map = new Map();
        #endregion

        #region properties
        public static FileList FileList {
            get {
                return Static.fileList;
            }
        }
        public static Map Map {
            get {
                return Static.map;
            }
        }
        #endregion
    }
}
