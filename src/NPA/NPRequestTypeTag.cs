/*
 * Tags each request kind with a number, grouped into bands by feature. General account and service
 * calls start at 0, GCID calls at 5000 and social network calls at 7000. Data backup and plate
 * actions sit at 7500 and 7600, game platform calls at 8002, login calls between 9000 and 10000,
 * and billing from 20000. Only some members have explicit values, so most values come from C#'s
 * rule that an unassigned member is the previous member plus one. NPSnsType separately numbers
 * three social networks.
 */
namespace NPA
{
    public enum NPRequestTypeTag
    {
        NPRequestTypeLoginWithNX = 0, 
        /// <summary>
        /// Each following member without an initializer is the previous value plus one, so this run
        /// ends with NPRequestTypeWebShop at 56. Inserting or reordering a member here shifts every
        /// later value in the run.
        /// </summary>
        NPRequestTypeGetTerms = 1, 
        NPRequestTypeAgreeTerms, 
        NPRequestTypeLogout, 
        NPRequestTypeUnregisterSVC, 
        NPRequestTypeGetUserInfo, 
        NPRequestTypeCreateNPToken, 
        NPRequestTypeEditUserInfo, 
        NPRequestTypeRegisterPush, 
        NPRequestTypeUnregisterPush, 
        NPRequestTypeGetSvcInfo, 
        NPRequestTypeEncryptForJoinNXKWithGPlus, 
        NPRequestTypeEncryptForNXKRealNameAuthentication, 
        NPRequestTypeGetFriends, 
        NPRequestTypeGetBannerList, 
        NPRequestTypeGetCyletixSN, 
        NPRequestTypeGetInitData, 
        NPRequestTypePutCouponPin, 
        NPRequestTypeIncrBannerClickCount, 
        NPRequestTypeGetSvcInfoForCS, 
        NPRequestTypeRecoverUser, 
        NPRequestTypeCheckEmailAccountRegistered, 
        NPRequestTypeEmailAccountSignUp, 
        NPRequestTypeEmailAccountResetPassword, 
        NPRequestTypeGetClientID, 
        NPRequestTypeGetPlateInfo, 
        NPRequestTypeGetTermsList, 
        NPRequestTypeGetGameInfo, 
        NPRequestTypeGetNPSNs, 
        NPRequestTypeGetTokenList, 
        NPRequestTypeGameServiceScreen, 
        NPRequestTypeSaveTermsOfAgree, 
        NPRequestTypeGetCountry, 
        NPRequestTypeGetEmailUserInfo, 
        NPRequestTypeCreateMGToken, 
        NPRequestTypeValidateMGToken, 
        NPRequestTypeGetMigrationInfo, 
        NPRequestTypeMigration, 
        NPRequestTypeEnterToy, 
        NPRequestTypeOnPush, 
        NPRequestTypeOffPush, 
        NPRequestTypeGetPolicy, 
        NPRequestTypeValidatePolicy, 
        NPRequestTypeBannerClick, 
        NPRequestTypeBannerClosed, 
        NPRequestTypeEndingBannerClick, 
        NPRequestTypeEndingBannerExit, 
        NPRequestTypeEndingBannerClosed, 
        NPRequestTypeRequestPermissions, 
        NPRequestTypeGetPromotion, 
        NPRequestTypeShowPromotion, 
        NPRequestTypeRecvRemoteNotification, 
        NPRequestTypeShowNotice, 
        NPRequestTypeGetAdId, 
        NPRequestTypePromotionMeta, 
        NPRequestTypePromotionPid, 
        NPRequestTypeWebShop, 

        NPRequestTypeShowAccountMenu = 5000, 
        NPRequestTypeIsNewGCID = 5001, 
        NPRequestTypeLinkGCIDToNPSN = 5002, 
        /// <summary>
        /// NPRequestTypeCreateMGTokenForGcid shares this line and takes 5004. The run then
        /// continues to 5005 and 5006 and ends with NPRequestTypeRecoverUserWithGcid at 5007.
        /// </summary>
        NPRequestTypeLoginWithGCID = 5003, NPRequestTypeCreateMGTokenForGcid, 
        NPRequestTypeValidateMGTokenForGcid, 
        NPRequestTypeMigrationForGcid, 
        NPRequestTypeRecoverUserWithGcid, 

        /// <summary>
        /// The generic connect request is 7000, and the per-network variants follow as 7001 to 7003
        /// in Facebook, Twitter, Google Plus order. The disconnect block at 7050 repeats this
        /// layout.
        /// </summary>
        NPRequestTypeSNSConnect = 7000, 
        NPRequestTypeSNSConnectWithFacebook, 
        NPRequestTypeSNSConnectWithTwitter, 
        NPRequestTypeSNSConnectWithGPlus, 

        NPRequestTypeSNSDisconnect = 7050, 
        NPRequestTypeSNSDisconnectWithFacebook, 
        NPRequestTypeSNSDisconnectWithTwitter, 
        NPRequestTypeSNSDisconnectWithGPlus, 

        /// <summary>
        /// Unlike the connect and disconnect blocks, this block has no generic member, so Facebook
        /// itself takes 7100, Twitter 7101 and Google Plus 7102.
        /// </summary>
        NPRequestTypeSNSGetUserInfoWithFacebook = 7100, 
        NPRequestTypeSNSGetUserInfoWithTwitter, 
        NPRequestTypeSNSGetUserInfoWithGPlus, 

        NPRequestTypeGetSnsConnectionStatus = 7200, 

        /// <summary>
        /// Implicit numbering gives 7301 to the Facebook image post and 7302 and 7303 to the two
        /// Google Plus posts.
        /// </summary>
        NPRequestTypePostFacebook = 7300, 
        NPRequestTypePostImageFacebook, 
        NPRequestTypePostGooglePlus, 
        NPRequestTypePostImageGooglePlus, 

        NPRequestTypeFetchDeferredAppLink = 7400, 
        NPRequestTypeAppInviteFacebook, 
        NPRequestTypeShareFacebook, 

        /// <summary>
        /// These two values and NPRequestTypePlateButtonClick at 7600 equal the three
        /// NPPlateActionType members.
        /// </summary>
        NPRequestTypeDataBackup = 7500, 
        NPRequestTypeDataRestore = 7501, 


        /// <summary>
        /// plate button click
        /// </summary>
        NPRequestTypePlateButtonClick = 7600, 

        /// <summary>
        /// member load data in achivement from googlegame
        /// </summary>
        LoadAchievementData = 8002, 

        /// <summary>
        /// member increment value of achivement with googlegame
        /// </summary>
        IncrementAchievementImmediate = 8003, 

        /// <summary>
        /// member unlock achivement with googlegame
        /// </summary>
        UnlockAchievementImmediate = 8004, 

        /// <summary>
        /// member set step of achivement with googlegame
        /// </summary>
        SetStepsAchievementImmediate = 8005, 

        /// <summary>
        /// submit score of leaderboard
        /// </summary>
        SubmitScoreImmediate = 8006, 

        /// <summary>
        /// member request score by game
        /// </summary>
        LoadCurrentPlayerScore = 8007, 

        /// <summary>
        /// member connect to google game platform
        /// </summary>
        ConnectGamePlatform = 8008, 

        /// <summary>
        /// member disconnect to google game platform
        /// </summary>
        DisconnectGamePlatform = 8009, 

        /// <summary>
        /// Every member in the 8002 to 8012 block has an explicit value, so reordering them changes
        /// no number, and no member uses 8001.
        /// </summary>
        ScreenCapture = 8010, 

        /// <summary>
        /// member get stats when he/she uses google game platform functions.
        /// </summary>
        GetPlayerStats = 8011, LogoutGamePlatform = 8012, 

        /// <summary>
        /// Login requests use explicit values with gaps, such as 9986, 9990 and 9994. A member
        /// added here needs its own initializer, or it would take the previous value plus one.
        /// </summary>
        NPRequestTypeLogin = 9000, 
        NPRequestTypeLoginWithGameCenter = 9985, 
        NPRequestTypeLoginWithNXNet = 9987, 
        NPRequestTypeLoginWithPlayPark = 9988, 
        NPRequestTypeLoginWithMapleId = 9989, 
        NPRequestTypeLoginWithNaver = 9991, 
        NPRequestTypeLoginWithTwitter = 9992, 
        NPRequestTypeLoginWithEmail = 9993, 
        NPRequestTypeLoginWithNaverChannel = 9995, 
        NPRequestTypeLoginWithKakao = 9996, 
        NPRequestTypeLoginWithGPlus = 9997, 
        NPRequestTypeLoginWithFB = 9998, 
        NPRequestTypeLoginWithGuest = 9999, 
        NPRequestTypeGetLoginType = 10000, 

        /// <summary>
        /// Only this billing member is explicit, so Finish, Restore and RequestProducts become
        /// 20001, 20002 and 20003.
        /// </summary>
        NPRequestTypeBillingPayment = 20000, 
        NPRequestTypeBillingFinish, 
        NPRequestTypeBillingRestore, 
        NPRequestTypeBillingRequestProducts
    }

    /// <summary>
    /// The members take 101, 102 and 103, the same numbers as NPLoginType's Facebook, Twitter and
    /// Google Plus members. The trailing comma adds no member.
    /// </summary>
    public enum NPSnsType
    {
        NPSnsTypeFaceBook = 101, NPSnsTypeTwitter, NPSnsTypeGooglePlus,
    }

}
