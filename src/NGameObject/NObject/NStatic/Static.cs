namespace NGameObject.NObject.NStatic
{
    /// <summary>
    /// 정적 객체 캐싱 정보
    /// </summary>
    public class Static
    {
        /// <summary>
        /// 타이틀 - Xigncode 팝업
        /// </summary>
        private NControl.XigncodePopup xigncodePopup;
        /// <summary>
        /// 가방
        /// </summary>
        private Bag bag = new Bag();
        /// <summary>
        /// 창고
        /// </summary>
        private Storage storage = new Storage();
        /// <summary>
        /// 중복제거 테이블
        /// </summary>
        private Table table = new Table();
        /// <summary>
        /// 지형
        /// </summary>
        private Table terrain = new Table();
        /// <summary>
        /// 환경 설정
        /// </summary>
        private Config config = new Config();
        /// <summary>
        /// 키보드
        /// </summary>
        private Keyboard keyboard = new Keyboard();
        /// <summary>
        /// 언어
        /// </summary>
        /// <remarks>
        /// 텍스트, 언어별 폰트 및 변환 정보
        /// </remarks>
        private Language language = new Language();
        /// <summary>
        /// 로딩 팁
        /// </summary>
        private LoadingTip loadingTip = new LoadingTip();
        /// <summary>
        /// GStar 옵션
        /// </summary>
        private GstarOpeion gstarOption = new GstarOpeion();
        /// <summary>
        /// 상품 팝업
        /// </summary>
        public NControl.PurchasePopup PurchasePopup
        {
            // Popup state slots below start out null and are set by the code that opens each
            // popup.
            get;
            set;
        }
        public NControl.CristalCharge CristalCharge
        {
            get;
            set;
        }
        public NControl.XigncodePopup XigncodePopup
        {
            get;
            set;
        }
        public NControl.FirstPackagePopup FirstPackagePopup
        {
            get;
            set;
        }

        public NControl.MonthlyPackagePopup MonthlyPackagePopup
        {
            get;
            set;
        }
        public NControl.GrowupPackagePopup GrowupPackagePopup
        {
            get;
            set;
        }
        public NControl.NewProductPackagePopup NewProductPackagePopup
        {
            get;
            set;
        }
        public NControl.ToyWithdrawalPopup ToyWithdrawalPopup
        {
            get;
            set;
        }
        public NControl.NickNameChangePopup NickNameChangePopup
        {
            get;
            set;
        }
        public NControl.RoyalPackagePopup RoyalPackagePopup
        {
            get;
            set;
        }
        public NControl.ItemRoulettePopup ItemRoulettePopup
        {
            get;
            set;
        }

        public NControl.MonthlyChargePopup MonthlyChargePopup
        {
            get;
            set;
        }
        /// <summary>
        /// Reuses the MonthlyChargePopup type for a second, separate popup state.
        /// </summary>
        public NControl.MonthlyChargePopup MonthlyBattlePopup
        {
            get;
            set;
        }
        public NControl.CombinedPackagePopup CombinedPackagePopup
        {
            get;
            set;
        }
        public NControl.EventDicePopup EventDicePopup
        {
            get;
            set;
        }
        public NControl.EventMaeSaeng EventMaeSaeng
        {
            get;
            set;
        }
        /// <summary>
        /// 가방
        /// </summary>
        public Bag Bag
        {
            // Bag, Storage, Table, Terrain, Config, Keyboard, Language, LoadingTip and GstarOption
            // are created with this object and never replaced.
            get
            {
                return this.bag;
            }
        }
        /// <summary>
        /// 창고
        /// </summary>
        public Storage Storage
        {
            get
            {
                return this.storage;
            }
        }
        /// <summary>
        /// 테이블 오브젝트 캐싱 정보
        /// </summary>
        public Table Table
        {
            get
            {
                return this.table;
            }
        }
        /// <summary>
        /// 지형 오브젝트 캐싱 정보
        /// </summary>
        public Table Terrain
        {
            get
            {
                return this.terrain;
            }
        }
        /// <summary>
        /// 환경설정
        /// </summary>
        public Config Config
        {
            get
            {
                return this.config;
            }
        }
        /// <summary>
        /// 키보드
        /// </summary>
        public Keyboard Keyboard
        {
            get
            {
                return this.keyboard;
            }
        }
        /// <summary>
        /// 현지화 된 언어
        /// </summary>
        /// <remarks>
        /// 텍스트, 언어별 폰트 및 변환 정보
        /// </remarks>
        public Language Language
        {
            get
            {
                return this.language;
            }
        }
        /// <summary>
        /// 로딩 팁
        /// </summary>
        public LoadingTip LoadingTip
        {
            get
            {
                return this.loadingTip;
            }
        }
        /// <summary>
        /// GStar 옵션
        /// </summary>
        public GstarOpeion GstarOption
        {
            get
            {
                return this.gstarOption;
            }
        }
        /// <summary>
        /// 리소스 패치가 완료되었을 경우
        /// </summary>
        public bool CompleteResourcePatch
        {
            get;
            set;
        }
        /// <summary>
        /// 엑션 처리 이전 상태를 해제할지에 대한 여부
        /// </summary>
        /// <remarks>
        /// 예를 들어 이동 중에 캐릭터를 클릭했을 경우 이동을 멈춰야 할지에 대한 여부를 설정
        /// </remarks>
        private bool actionRevise = true;

        public bool ActionRevise
        {
            get
            {
                return this.actionRevise;
            }
            set
            {
                this.actionRevise = value;
            }
        }
        /// <summary>
        /// 로그인 ID
        /// </summary>
        private string loginID = string.Empty;
        public string LoginID
        {
            get
            {
                return this.loginID;
            }
            set
            {
                this.loginID = value;
            }
        }
        /// <summary>
        /// 옵션
        /// </summary>
        public bool OptionApply
        {
            get;
            set;
        }
        #region 생성자

        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public Static()
        {
        }
        #endregion

        #region static 변수
        /// <summary>
        /// Created eagerly when the type initializes, so Instance never returns null.
        /// </summary>
        private static Static instance = new Static();
        #endregion

        #region static 프로퍼티
        /// <summary>
        /// 정적 인스턴스
        /// </summary>
        public static Static Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion
    }
}
