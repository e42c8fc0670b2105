/*
 * Numbers login types: -1 means not logged in, 0 to 8 are account logins with 2 unused, 101 to 105
 * are social networks, and 9001 and above are the rest, with guest at 9999.
 */
namespace NPA
{
    public enum NPLoginType
    {
        NPLoginTypeNotLogined = -1,
        NPLoginTypeDefault = 0,
        NPLoginTypeNXCom = 1,
        NPLoginTypeNaverChannel = 3,
        NPLoginTypeEmail = 4,
        NPLoginTypeDaumChannel = 5,
        NPLoginTypeNXOneId = 6,
        NPLoginTypeMapleId = 7,
        NPLoginTypeNXNet = 8,

        NPLoginTypeFaceBook = 101,
        NPLoginTypeTwitter = 102,
        NPLoginTypeGooglePlus = 103,
        NPLoginTypeNaver = 104,
        NPLoginTypeLegoId = 105,
        NPLoginTypeKakao = 9001,
        NPLoginTypePlayParkId = 9002,

        NPLOginTypeGameCenter = 9998,
        NPLoginTypeGuest = 9999
    }

}
