/*
 * Holds the numeric packet codes for the login flow as constants, grouped by sender and receiver.
 * Handler classes return these values from their Code property, and the Login state uses them as
 * keys when it routes incoming packets.
 */
namespace Logic.NProtocol.NCode
{
    public class Login
    {
        // [C to SLobby GServer]
        public const uint QA_Join     = 268500993u;
        public const uint QA_Logout     = 268500995u;
        public const uint QA_Away     = 268500996u;

        // [Client -> LoginServer]
        public const uint CN_IdLogin     = 268501153u;
        public const uint CN_ChannelList = 268501154u;
        public const uint CN_AwayDevelop = 268501155u;
        public const uint CN_GroupList = 268501156u;
        public const uint CN_DevLogin    = 268501157u;
        public const uint CN_RemoveGuest = 268501158u;
        public const uint CN_DevRemoveGuest = 268501159u;
        public const uint CN_Validate    = 268501160u;

        // [LoginServer -> Client]
        public const uint SN_Login = 268501153u;
        public const uint SN_Wait = 268501154u;
        public const uint SN_Fail = 268501155u;
        public const uint SN_LoginAway = 268501156u;
        public const uint SN_ChannelList = 268501157u;
        public const uint SN_GroupList = 268501158u;
        public const uint SN_RemoveGuest = 268501159u;
    }
}
