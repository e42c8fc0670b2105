using System;
namespace NPA
{

    /// <summary>
    /// Result codes from the account, social, promotion and billing flows. Every member has an
    /// explicit value, so adding a member never renumbers the others. Any int can still be cast to
    /// this type, listed or not.
    /// </summary>
    public enum NPErrorCode
    {
    /// <summary>
    /// Zero, so an unset NPErrorCode field reads as Success.
    /// </summary>
    Success = 0,

    // NCERR_NPSN_USER_NEED_RESOLVE
    CODE_USING_NPSN_USER_NEED_RESOLVE = 1202,

    /// <summary>
    /// NCERR_DELETING_USER_ALREADY_REQUEST_DELETE.
    /// </summary>
    CODE_WITHDRAWAL_PROCESSING_BY_THE_USER = 1301,

    /// <summary>
    /// 이메일 또는 비밀번호가 잘못되었습니다.
    /// </summary>
    CODE_EMAIL_LOGIN_PASSWORD_INVAILD = 1405,

    CODE_NEED_AUTH = 2012,

    CODE_PARSE_ERR1 = 10001,

    CODE_PARSE_ERR2 = 10002,

    CODE_PARSE_ERR3 = 10003,

    /// <summary>
    /// Network failures are 10004 and 10007–10010, with 10005 and 10006 between them, so test these
    /// members by name rather than as one numeric range.
    /// </summary>
    CODE_INVALID_NETWORK = 10004,


    CODE_INVALID_ARGS = 10005,

    CODE_LOGIN_USER_CANCELED = 10006,

    CODE_NETWORK_CANCELED = 10007,

    CODE_NETWORK_TIMEOUT = 10008,

    CODE_NETWORK_UNAVAILABLE = 10009,

    CODE_NETWORK_CONNECTION_LOST = 10010,

    CODE_ALREADY_LOGIN = 10011,

    CODE_RECOVERY_USER_WRONG_ID_PW_ERROR = 10012,

    CODE_RECOVERY_USER_CANCELED = 10013,

    // for legacy
    CODE_PUT_COUPON_USER_CANCELED = 10101,

    // for legacy
    CODE_SETTLEMENT_FUND_USER_CANCELED = 10102,

    // for legacy
    CODE_SETTLEMENT_FUND_DISAGREE = 10103,

    /// <summary>
    /// error type: login, message: failed read file “tmp_openapi_PID”, sub_error_code : 32001
    /// </summary>
    CODE_NAVERCHN_LOGIN_READ_CLIENT_INFO_ERR = 32001,
    /// <summary>
    /// error type: serviceErr, message: network timed out, subErrcode : 32002
    /// </summary>
    CODE_NAVERCHN_NOT_EXIST_CLIENT_INFO_ERR = 32002,
    /// <summary>
    /// error type: loginErr, message: invalid token or refresh token or request, subErrocde : 32003
    /// </summary>
    CODE_NAVERCHN_LOGIN_FAILED = 32003,
    /// <summary>
    /// error type: loginErr, message: invalid refresh token, subErrocde : 32004
    /// </summary>
    CODE_NAVERCHN_REFRESH_TOKEN_FAILED = 32004,

    /// <summary>
    /// Banner codes are 90001–90002; promotion codes are 95001–95002.
    /// </summary>
    CODE_NOT_REGISTERED_BANNER = 90001,
    CODE_HAVENT_SHOW_BANNER = 90002,

    CODE_FAILED_GET_GOOGLE_ACCOUNT = 90010,
    CODE_USER_CANCEL_LINK_GOOGLE_ACCOUNT = 90011,
    CODE_NOT_LOGINED_CYLETIX_COM = 90012,

    /// <summary>
    /// 구글 플레이 서비스를 사용할 수 없습니다.
    /// </summary>
    CODE_GOOGLE_PLAY_SERVICE_UNAVAILABLE = 90013,
    CODE_UNAUTHORIZED_LOGIN_TYPE = 90014,
    CODE_NOT_FOUND_LOGIN_INFO = 90015,
    CODE_TEMP_SNS_NOT_CONNECTED = 90016,

    /// <summary>
    /// 이미 가입 이력이 있는 이메일입니다.
    /// </summary>
    CODE_ALREADY_USING_EMAIL = 90100,

    /// <summary>
    /// guest유저가 아닌 경우
    /// </summary>
    CODE_BACKUP_NOT_GUEST_USER = 90101,

    /// <summary>
    /// 이메일 인증을 하지 않은 경우
    /// </summary>
    CODE_RESTORE_NOT_SIGNUP = 90102,

    /// <summary>
    /// 인증키가 잘못되었습니다.
    /// </summary>
    CODE_RESTORE_CODE_INVALID = 90103,

    /// <summary>
    /// 계정이전 취소 버튼 클릭
    /// </summary>
    CODE_BACKUP_CANCEL = 90104,

    /// <summary>
    /// 계정복구 취소 버튼 클릭
    /// </summary>
    CODE_RESTORE_CANCEL = 90105,

    /// <summary>
    /// 계정복구에서 이메일 마이그레이션 실패 에러코드
    /// </summary>
    CODE_RESTORE_FAIL_EMAIL_MIGRATION = 90106,

    /// <summary>
    /// 계정이전에서 이메일 이전할 계정을 선택했는데 다른 회원의 이메일이 붙은경우
    /// </summary>
    CODE_BACKUP_FAIL_EMAIL_USING = 90107,

    /// <summary>
    /// Per-network blocks: Facebook 90501–90510, Google+ 90601–90610, Daum channel 90701–90707,
    /// Twitter 90801–90809.
    /// </summary>
    CODE_FBLOGIN_FAIL = 90501,
    CODE_FBGRAPHAPI_FAIL = 90502,

    //FB_AppID 나 KeyHash가 일치하지않는 경우
    CODE_FB_INVALID_APPID_OR_HASHKEY = 90503,

    CODE_FB_UNKNOWN_ERR = 90504,
    CODE_FB_ME_FAILED = 90505,
    CODE_FB_LOAD_FBSESSION_FAILED_IN_ON_ACT_RESULT = 90506,
    CODE_FB_GET_WRITE_PERM_FAILED = 90507,
    CODE_FB_SESSION_CLOSED_DURING_FEED = 90508,
    CODE_FB_NOT_CONNECT = 90509,
    CODE_FB_GET_ACCESSTOKEN_FAILED = 90510,

    CODE_GPLUS_GET_PERSON_FAILED = 90601,
    CODE_GPLUS_GET_TOKEN_FAILED = 90602,
    CODE_GPLUS_GET_USERINFO_CONNECT_FAILED = 90603,
    CODE_GPLUS_GET_FRIENDS_CONNECT_FAILED = 90604,
    CODE_GPLUS_GAME_LOAD_ACHEIVE_FAIL = 90605,
    CODE_GPLUS_GET_FRIENDS_LOAD_DATA_FAILED = 90606,
    CODE_EXPIRE_GPLUS_TOKEN = 90607,
    CODE_GPLUSLOGIN_GET_USERINFO_FAIL = 90608,
    CODE_GPLUS_GET_USERINFO_FAIL = 90609,

    // failed to link NXToken with G+ Token
    CODE_GPLUSLOGIN_FAIL = 90610,

    // 파라미터 값 없음(ERR_NOT_EXIST_CLIENT_INFO)
    CODE_DAUMCHN_NOT_EXIST_CLIENT_INFO_ERR = 90701,
    // 잘못된 인증 요청(ERR_INVALID_AUTH_REQUEST)
    CODE_DAUMCHN_INVALID_AUTH_REQUEST = 90702,
    // 등록되지 않은 클라이언트(ERR_UNAUTH_CLIENT)
    CODE_DAUMCHN_UNAUTH_CLIENT = 90703,
    // 접근 거부(ERR_ACCESS_DENIED)
    CODE_DAUMCHN_ACCESS_DENIED = 90704,
    // 지원하지 않는 응답 형식(ERR_UNSUPPORTED_RESPONSE_TYPE)
    CODE_DAUMCHN_UNSUPPORTED_RESPONSE_TYPE = 90705,
    // 잘못된 범위(ERR_INVALID_SCOPE)
    CODE_DAUMCHN_INVALID_SCOPE = 90706,
    // 토큰 만료(ERR_TOKEN_EXPIRED)
    CODE_DAUMCHN_TOKEN_EXPIRED = 90707,

    CODE_GGAME_LOAD_ACHEIVE_FAIL = 90801,

    CODE_TWITTER_AUTH_FAIL = 90801,
    CODE_TWITTER_ALREADY_AUTH_FAIL = 90802,
    CODE_TWITTER_NOT_ENABLED = 90803,
    CODE_TWITTER_GET_REQUEST_TOKEN_FAIL = 90804,
    CODE_TWITTER_SHOW_USER_FAILED = 90805,
    CODE_NEED_CHECK_TWITTER_SETTING = 90806,
    CODE_TWITTER_TOKEN_SETUP_FAIL = 90807,
    CODE_TWITTER_GET_TOKEN_FAIL = 90808,
    CODE_TWITTER_GET_FRIENDS_FAIL = 90809,
    /// <summary>
    /// Codes 91001–91007 apply to any connected network, not to one provider.
    /// </summary>
    CODE_GET_FRIENDS_FAILED = 91001,
    CODE_SNS_NOT_CONNECTED = 91002,
    CODE_SNS_ALREADY_LOGIN = 91003,
    CODE_SNS_DONT_DISCONNECT_LOGINED_SNS = 91004,
    CODE_SNS_DONT_CONNECT_WITH_GUEST = 91005,
    CODE_SNS_GET_USERINFO_FAILED = 91006,
    CODE_SNS_INVITE_FAILED = 91007,

    CODE_PERMISSION_DENIED = 92000,

    /// <summary>
    /// 프로모션 정보가 없습니다.
    /// </summary>
    CODE_PROMOTION_DATA_EMPTY = 95001,
    CODE_PROMOTION_IMAGE_LOAD_FAIL = 95002,

    /// <summary>
    /// 약관 동의 저장에 실패.
    /// </summary>
    CODE_SAVE_TERMS_OF_AGREE_FAIL = 99001,

    /// <summary>
    /// Generic cancel. Specific flows report cancels with their own codes, such as 10006, 10013,
    /// 90104, 100200 and 24703, so a check against this value alone misses them.
    /// </summary>
    CODE_USER_CANCEL = 99999,
    /// <summary>
    /// 결제 진행 중 unknown error 에 대한 에러
    /// </summary>
    CODE_BILLING_UNKNOWN_ERR = 100010,

    /// <summary>
    /// client -&gt; server 통신 실패에 대한 에러
    /// </summary>
    CODE_BILLING_NETWORK_ERR = 100011,

    /// <summary>
    /// json parsing 에러
    /// </summary>
    CODE_BILLING_INTERNAL_PARSE_ERR = 100012,

    /// <summary>
    /// 지불 중 Developer Payload(Custom Variable?) Argument 가 비어있는 경우 발생
    /// </summary>
    CODE_PARAMETER_INVALID_ERR = 100013,

    /// <summary>
    /// 스토어 초기화 실패
    /// </summary>
    CODE_BILLING_STORE_INITIALIZE_FAIL = 100050,

    /// <summary>
    /// 스토어 처리 관련 유저 설정 확인 필요
    /// </summary>
    CODE_BILLING_STORE_USER_SETTING_ERR = 100051,

    /// <summary>
    /// 스토어 결제 process 중 처리 필요.
    /// </summary>
    CODE_BILLING_INVALID_TRANSACTION_STATE_ERR = 100100,

    /// <summary>
    /// 파라미터 invalid 에 대한 에러
    /// </summary>
    CODE_BILLING_PARAMETER_INVALID_ERR = 100101,

    /// <summary>
    /// User cancel 에 대한 에러
    /// </summary>
    CODE_BILLING_VENDOR_PURCHASE_USER_CANCEL = 100200,

    /// <summary>
    /// 결제 완료되었다 Delegate 호출 후 Server 에 전송하지 않은 Receipt 존재.
    /// </summary>
    CODE_BILLING_ITEM_NOT_VENDOR_CONSUMED_ERR = 100201,

    /// <summary>
    /// 결제 중 Vendor Server 에서 에러 일반적인 에러
    /// </summary>
    CODE_BILLING_VENDOR_ERR = 100300,

    /// <summary>
    /// 결제 중 Network 로 인한 에러
    /// </summary>
    CODE_BILLING_VENDOR_SERVICE_UNAVAILABLE_ERR = 100301,

    /// <summary>
    /// Google Play Service(결제 모듈) 를 사용할 수 없다. 유저가 Play Store Setting 에서 Google Play Service disable 한 경우 발생
    /// </summary>
    CODE_BILLING_VENDOR_UNAVAILABLE_ERR = 100302,

    CODE_BILLING_VENDOR_ITEM_UNAVAILABLE_ERR = 100303,
    CODE_BILLING_VENDOR_DEVELOPER_ERR = 100304,
    CODE_BILLING_VENDOR_ITEM_NOT_OWNED = 100305,

    /// <summary>
    /// Google Play Store 에 로그인 한 계정이 없는 경우.
    /// </summary>
    CODE_BILLING_VENDOR_ACCOUNT_INVALID_ERR = 100306,
    /// <summary>
    /// IAB codes 100310–100311 cover billing that is not set up and a purchase flow already
    /// running.
    /// </summary>
    CODE_BILLING_IAB_NOT_INITIALIZED_ERR = 100310,
    /// <summary>
    /// 결제 Flow 중일 때
    /// </summary>
    CODE_BILLING_IAB_IN_PROGRESS_ERR = 100311,

    /// <summary>
    /// 결제 중 Vendor(Apple) 에서 에러 일반적인 에러
    /// </summary>
    CODE_BILLING_VENDOR_ERR_UNKNOWN = 100400,

    /// <summary>
    /// client is not allowed to issue the request, etc.
    /// </summary>
    CODE_BILLING_VENDOR_ERR_CLIENT_INVALID = 100401,
    /// <summary>
    /// Part of the 100400–100409 block that the note on 100400 ties to Apple.
    /// </summary>
    CODE_BILLING_VENDOR_ERR_PAYMENT_INVALID = 100402,
    CODE_BILLING_VENDOR_ERR_PAYMENT_NOT_ALLOWED = 100403,
    /// <summary>
    /// Product is not available in the current storefront
    /// </summary>
    CODE_BILLING_VENDOR_ERR_PRODUCT_NOT_AVAILABLE = 100404,
    CODE_BILLING_VENDOR_ERR_INVALID_TRANSACTION_STATE = 100405,
    CODE_BILLING_VENDOR_NOT_FOUND_VENDOR_TRANSACTION = 100406,
    CODE_BILLING_VENDOR_TRANSACTION_FINISH_FAILED = 100407,
    CODE_BILLING_VENDOR_FAILED_REFRESH_RECEIPT = 100408,
    /// <summary>
    /// Product 유효성 체크 실패
    /// </summary>
    CODE_BILLING_VENDOR_FAILED_VALIDATE_PRODUCT_ERR = 100409,
    /// <summary>
    /// Local inventory codes are 100420–100423. The billing codes declared after them, 24001, 24702
    /// and 24703, sit below 100000, so a range test on 100000 and up misses them.
    /// </summary>
    CODE_BILLING_LOCAL_INVENTORY_SAVE_FAILED = 100420,
    CODE_BILLING_LOCAL_INVENTORY_FETCH_FAILED = 100421,
    CODE_BILLING_LOCAL_INVENTORY_NOT_FOUND_TRANSACTION = 100422,
    CODE_BILLING_LOCAL_INVENTORY_DELETE_FAILED = 100423,

    /// <summary>
    /// 결제 내역을 조회해야 할 필요가 있는 상태
    /// </summary>
    CODE_BILLING_NEED_TO_RESTORE_ERR = 24001,

    /// <summary>
    /// purchaseToken has been processed.
    /// </summary>
    CODE_BILLING_ALREADY_CONSUMED_RECEIPT = 24702,

    /// <summary>
    /// 유저가 결제를 Cancel
    /// </summary>
    CODE_BILLING_PURCHASE_CANCELED = 24703,

    /// <summary>
    /// Largest value in the enum and outside the 90xxx and 91xxx blocks, so range checks on those
    /// blocks do not include it.
    /// </summary>
    CODE_SNS_POST_FAILED = 90909090 // 임의의 값
}
}
