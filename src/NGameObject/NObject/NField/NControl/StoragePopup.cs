/*
 * Holds the state of a storage popup: its type, focused item, transaction limits, and two
 * CacheValue buffers that collect typed text for a money amount and an item count. CacheValue
 * keeps the raw string and parses it into a long only when LongValue is read after a change.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;
    using NGameObject.NControl;

    public class StoragePopup : AObjectControl
    {
        public class CacheValue
        {
            private string value;
            private long longValue;
            private bool isNeedParse;

            public string Value
            {
                get { return value; }
            }

            /// <summary>
            /// Returns 0 when the text is not a valid long. Example: after Append(" 12") and
            /// Append("3"), " 123" trims to "123" and reads 123; a further Append("x") makes
            /// "123x", which fails, empties the text and reads 0.
            /// </summary>
            public long LongValue
            {
                get
                {
                    bool parse = Parse();

                    if (!parse)
                        return 0;

                    return longValue;
                }
            }

            /// <summary>
            /// Trims the stored text in place before parsing, and on failure resets both text and
            /// number so the next Append starts fresh. The flag stays set, so every later read
            /// parses again.
            /// </summary>
            private bool Parse()
            {
                if (!isNeedParse)
                    return true;

                value = value.Trim();
                bool parse = long.TryParse(value, out longValue);

                if (parse)
                    return true;

                value = string.Empty;
                longValue = 0;

                return false;
            }

            /// <summary>
            /// Returns the accumulated text, which is not parsed until LongValue is read.
            /// </summary>
            public string Append(string value)
            {
                this.value += value;
                isNeedParse = true;

                return this.value;
            }

            public void SetValue(string value)
            {
                this.value = value;
                isNeedParse = true;
            }

            /// <summary>
            /// Clearing the flag makes LongValue return 0 without parsing.
            /// </summary>
            public void Clear()
            {
                value = string.Empty;
                longValue = 0;
                isNeedParse = false;
            }
        }

        public enum EType
        {
            Deposit,
            Withdrawal,
            Store,
            Withdraw,
        }

        new public NGameObject.NControl.StoragePopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.StoragePopup; }
        }

        private EType type;

        public EType Type
        {
            get { return type; }
        }

        public Item FocusItem { get; set; }

        public CacheValue CacheMoney
        {
            get { return this.cacheMoney; }
        }

        public CacheValue CacheCount
        {
            get { return this.cacheCount; }
        }

        public long LimitTransactionMoney;

        public long LimitTransactionCount;

        private CacheValue cacheMoney;

        private CacheValue cacheCount;

        public StoragePopup()
        {
            cacheMoney = new CacheValue();
            cacheCount = new CacheValue();
            UseStorageExpandByTicket = false;
            ticketItemIndex = 0;
        }

        /// <summary>
        /// Type has no public setter, so this is the only way to change it; a new popup starts at
        /// Deposit, the zero value.
        /// </summary>
        public void SetType(EType type)
        {
            this.type = type;
        }
        public bool UseStorageExpandByTicket;
        public long ticketItemIndex;

    }
}
