/*
 * Shared dictionary of Tapjoy entries keyed by ushort, reached through Instance; it starts empty
 * and callers fill it directly.
 */
using System.Collections.Generic;
using Swift.Infra;

namespace Logic.NTable.NBanner
{
    public class Static
    {
        private Dictionary<ushort, Tapjoy> container = new Dictionary<ushort, Tapjoy>();
        public Static()
        {

        }
        private static Static instance = new Static();
        public static Static Instance { get { return instance; } }
        public Dictionary<ushort, Tapjoy> Container { get { return container; } }
    }
}
