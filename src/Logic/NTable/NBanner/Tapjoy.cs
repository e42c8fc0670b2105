/*
 * Pairs a ushort key with a string value fixed at construction, plus an untyped, settable Pair
 * slot that starts as null.
 */
using Swift.Infra;

namespace Logic.NTable.NBanner
{
    public class Tapjoy
    {
        private ushort key;
        private string value;

        public Tapjoy(ushort key, string value)
        {
            this.key = key;
            this.value = value;
            Pair = null;
        }
        public ushort Key { get { return key; } }
        public string Value { get { return value; } }
        
        public object Pair { get; set; }
    }
}
