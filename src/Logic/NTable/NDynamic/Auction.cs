namespace Logic.NTable.NDynamic
{
    using Swift.Infra.IO;

    /// <summary>
    /// Server-supplied auction settings: the daily hours in which the auction house is closed.
    /// </summary>
    public class Auction
    {
        public int UnableStartHour { get; private set; }
        public int UnableStartMin { get; private set; }
        public int UnableEndHour { get; private set; }
        public int UnableEndMin { get; private set; }

        /// <summary>
        /// Same layout as the other server tables: a valid flag, the version, then the values.
        /// An invalid flag keeps the current settings.
        /// </summary>
        public static void Deserialize(AReader reader)
        {
            bool isValid;
            reader.Read(out isValid);
            if (!isValid)
            {
                return;
            }

            string version;
            reader.Read(out version);
            Static.Instance.AuctionContainer.Version = version;

            int startHour, startMin, endHour, endMin;
            reader.Read(out startHour);
            reader.Read(out startMin);
            reader.Read(out endHour);
            reader.Read(out endMin);
            var auction = Static.Instance.AuctionContainer.Auction;
            auction.UnableStartHour = startHour;
            auction.UnableStartMin = startMin;
            auction.UnableEndHour = endHour;
            auction.UnableEndMin = endMin;
        }

        public class Container
        {
            public Container()
            {
                Version = string.Empty;
                Auction = new Auction();
            }

            public string Version { get; set; }

            public Auction Auction { get; private set; }
        }
    }
}
