namespace NPA
{
    /// <summary>
    /// 배너 리스너
    /// </summary>
    public interface INPBannerListener : INPListenerType
    {
        /// <summary>
        /// 배너 클릭시 호출 됩니다.
        /// 인자로 받은 landInfo는 배너에 등록된 정보 입니다.
        /// </summary>
        /// @param landInfo
        /// 배너에 등록된 정보.
        void OnBannerClick(string landInfo);

        /// <summary>
        /// 배너로딩 실패시 호출되는 메소드
        /// </summary>
        /// @param npResult
        /// 리턴받는 코드 엔 {@link NPResult NPResult } 으로 확인.
        void OnBannerFailed(NPResult npResult);

        /// <summary>
        /// 배너의 dismiss 가 될때 호출
        /// </summary>
        void OnBannerDismiss();
    }

    /// <summary>
    /// 배너 리스너
    /// </summary>
    public interface INPEndingBannerListener : INPListenerType
    {
        /// <summary>
        /// 배너 클릭시 호출 됩니다.
        /// 인자로 받은 landInfo는 배너에 등록된 정보 입니다.
        /// </summary>
        /// @param landInfo
        /// 배너에 등록된 정보.
        void OnEndingBannerClick(string landInfo);

        /// <summary>
        /// 배너로딩 실패시 호출되는 메소드
        /// </summary>
        /// @param npResult
        /// 리턴받는 코드 엔 {@link NPResult NPResult } 으로 확인.
        void OnEndingBannerFailed(NPResult npResult);

        /// <summary>
        /// 배너의 dismiss 가 될때 호출
        /// </summary>
        void OnEndingBannerDismiss();

        /// <summary>
        /// 배너의 후퇴하기 버튼을 눌렀을 때 호출
        /// </summary>
        void OnEndingBannerExit();
    }

    /// <summary>
    /// GCM 서비스의 응답을 리턴 받는 리스너 입니다.
    /// </summary>
    public interface INPGCMListener : INPListenerType
    {
        /// <summary>
        /// 요청 결과를 받습니다.
        /// </summary>
        /// @param errorCode
        /// 요청 결과 코드.
        void OnGCMResult(int errorCode);
    }

    /// <summary>
    /// 리스너
    /// </summary>
    public interface INPListener : INPListenerType
    {
        /// <summary>
        /// 각 API의 결과 Result를 받는다.
        /// 인자로 받는 npResult는 {@link NPResult NPResult} 객체.
        /// </summary>
        /// @param npResult
        /// {@link NPResult NPResult} 의 객체.
        void OnResult(NPResult npResult);
    }

    /// <summary>
    /// 네이버 화면 닫힘 리스너
    /// </summary>
    public interface INPOnCloseListener : INPListenerType
    {
        /// <summary>
        /// 닫기 버튼및 "뒤로" 버튼을 눌러 네이버 화면 닫힘시 호출.
        /// 인자로 받는 npResult는 {@link NPCloseResult NPCloseResult} 객체.
        /// </summary>
        /// @param npResult
        /// {@link NPCloseResult NPCloseResult} 의 객체.
        void OnClose(NPCloseResult npResult);
    }

    /// <summary>
    /// 게시판 혹은 공지사항관련 2장 웹뷰 창의 결과 리스너
    /// </summary>
    public interface INPPlateListener : INPListenerType
    {
        /// <summary>
        /// 웹뷰에서 동작과 관련된 후처리 결과를 받았을 때 결과값을 전달하는 메서드이다.
        /// 인자로 받는 npResult는 {@link NPResult NPResult} 객체.
        /// </summary>
        /// @param npResult
        /// {@link NPResult NPResult} 의 객체.
        void OnActionPerformedResult(NPResult npResult);
    }

    /// <summary>
    /// 네이버 PUSH 메세지 수신 리스너
    /// </summary>
    public interface INPRecvNotificationListener : INPListenerType
    {
        /// <summary>
        /// 네이버 PUSH 메세지 수신
        /// 네이버 PUSH 메세지의 customKey 및 customVal 은 SimpleJSON 을 사용하세요.
        /// <code>
        /// JSONNode recvJsonObject = JSON.Parse(recvNotification["customKeyValue"]);
        /// recvJsonObject[paramKey].Value;
        /// </code>
        /// </summary>
        /// @param recvNotification
        /// 수신한 푸시 메세지에 대한 정보를 담은 JSONNode 객체.
        void OnRecvNotification(SimpleJSON.JSONNode recvNotification);
    }

    /// <summary>
    /// 네이버 RequestPermission 메세지 수신 리스너
    /// </summary>
    public interface INPRuntimePermissionListener : INPListenerType
    {
        /// <summary>
        /// 네아로 RequestPermission 결과 리스너.
        /// </summary>
        /// @param requestCode
        /// requestCode
        /// @param permissions
        /// permissions
        /// @param grantResults
        /// grantResults
        void OnRequestPermissionsResult(int requestCode, string[] permissions, int[] grantResults);
    }

    /// <summary>
    /// This enum is not marked [Flags]; the shifts only spell out numbers. In declared order the
    /// values are 0, 2, 5, 10, 15, 17, 20, 30, 35, 40, 50, 93 and 99, always rising. The bits
    /// overlap, so OR-ing two states can produce a third: VendorChecked 5 | Issued 10 gives 15,
    /// which is VendorPurchased.
    /// </summary>
    public enum NPBillingTransactionState
    {
        /// <summary>
        /// 아이템 생성 완료
        /// </summary>
        Initialized = 0,

        /// <summary>
        /// 아이템 판촉 생성 완료
        /// </summary>
        PromotionInitialized = 1 << 1,

        /// <summary>
        /// 판매자에게 구매 확인 완료
        /// </summary>
        VendorChecked = 1 << 2 | 1 << 0,

        /// <summary>
        /// 아이템 발행 완료, 결제창 PIN 입력 시작
        /// </summary>
        Issued = 10,

        /// <summary>
        /// 판매자가 구매 성공함을 리턴
        /// </summary>
        VendorPurchased = 15,

        /// <summary>
        /// 판촉 구매 처리 완료
        /// </summary>
        PromotionPurchased = 1 << 4 | 1 << 0,

        /// <summary>
        /// 아이템 구매 완료(정식 밸리데이션이 필요)
        /// </summary>
        Purchased = 1 << 4 | 1 << 2,

        /// <summary>
        /// Consumed (30) falls between Purchased (20, from 16 | 4) and PaymentCompleted (35, from 2
        /// | 1 | 32). Verified follows at 40, from 8 | 32.
        /// </summary>
        Consumed = 30,

        /// <summary>
        /// 결제 완료	
        /// </summary>
        PaymentCompleted = 1 << 1 | 1 << 0 | 1 << 5,

        /// <summary>
        /// 결제 진위 확인	
        /// </summary>
        Verified = 1 << 3 | 1 << 5,

        /// <summary>
        /// 판매자가 아이템 지급 성공 및 로그 처리 완료
        /// </summary>
        Finished = 50,

        /// <summary>
        /// Canceled and Failed sit above every progress value, so a check such as state &gt;=
        /// Finished (50) also matches them.
        /// </summary>
        Canceled = 93,
        Failed = 99
    }
}
