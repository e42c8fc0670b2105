/*
 * Leaderboard query constants in two separate groups: collection is public or social, and time
 * span is daily, weekly or all time.
 */
namespace NPA
{

    /// <summary>
    /// constants.
    /// </summary>
    public static class NPLeaderboardVariant
    {
        public const int COLLECTION_PUBLIC = 0;

        public const int COLLECTION_SOCIAL = 1;

        public const int TIME_SPAN_ALL_TIME = 2;

        public const int TIME_SPAN_DAILY = 0;

        public const int TIME_SPAN_WEEKLY = 1;
    }

}
