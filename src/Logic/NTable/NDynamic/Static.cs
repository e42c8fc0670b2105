/*
 * Singleton registry for the dynamic tables. It holds the folder path that the containers' Save
 * and Load combine with their file names, plus one container for each table type. The private
 * constructor creates every container when the type initializes, so each property is non-null from
 * first access and cannot be replaced from outside. TablePath has no default here and must be set
 * before any container saves or loads.
 */
namespace Logic.NTable.NDynamic
{
    public class Static
    {
        #region static

        /// <summary>
        /// Created by the static field initializer; Instance always returns this one object.
        /// </summary>
        private static Static instance = new Static();

        public static Static Instance { get { return Static.instance; } }

        #endregion

        #region property

        /// <summary>
        /// Base folder: Expedition and Purchase append "/expedition.bin" and "/purchase.bin" to it,
        /// and Save passes it to Directory.CreateDirectory.
        /// </summary>
        public string TablePath { get; set; }

        public NTable.NDynamic.CristalShop.Container CristalShopContainer { get; private set; }

        public NTable.NDynamic.EventDuty.Container EventDutyContainer { get; private set; }

        public NTable.NDynamic.Purchase.Container PurchaseContainer { get; private set; }

        public NTable.NDynamic.Attendance.Container AttendanceContainer { get; private set; }

        public NTable.NDynamic.AttendanceDayAfterDay.Container AttendanceDayAfterDayContainer { get; private set; }

        public NTable.NDynamic.AttendanceMonth.Container AttendanceMonthContainer { get; private set; }

        public NTable.NDynamic.AttendanceNewSemester.Container AttendanceNewSemesterContainer { get; private set; }


        public NTable.NDynamic.EventPackage.Container EventPackageContainer { get; private set; }

        public NTable.NDynamic.Expedition.Container ExpeditionContainer { get; private set; }

        public NTable.NDynamic.Auction.Container AuctionContainer { get; private set; }

        public NTable.NDynamic.CristalShopTab.Container CristalShopTabContainer { get; private set; }

        public NTable.NDynamic.AttendanceComebackUser.Container AttendanceComebackUserContainer { get; private set; }

        public NTable.NDynamic.ComebackUser.Container ComebackUserContainer { get; private set; }

        public NTable.NDynamic.AttendanceDayAfterDayType.Container AttendanceDayAfterDayTypeContainer { get; private set; }
            
        public NTable.NDynamic.EventRoulette.Container EventRouletteContainer { get; private set; }

        #endregion

        /// <summary>
        /// Private, so Instance is the only way to reach these containers.
        /// </summary>
        private Static()
        {
            this.CristalShopContainer = new NTable.NDynamic.CristalShop.Container();
            this.EventDutyContainer = new NTable.NDynamic.EventDuty.Container();
            this.PurchaseContainer = new NTable.NDynamic.Purchase.Container();
            this.AttendanceContainer = new NTable.NDynamic.Attendance.Container();
            this.AttendanceDayAfterDayContainer = new NTable.NDynamic.AttendanceDayAfterDay.Container();
            this.AttendanceMonthContainer = new NTable.NDynamic.AttendanceMonth.Container();
            this.EventPackageContainer = new NTable.NDynamic.EventPackage.Container();
            this.ExpeditionContainer = new NTable.NDynamic.Expedition.Container();
            this.AuctionContainer = new NTable.NDynamic.Auction.Container();
            this.CristalShopTabContainer = new NTable.NDynamic.CristalShopTab.Container();
            this.AttendanceComebackUserContainer = new NTable.NDynamic.AttendanceComebackUser.Container();
            this.ComebackUserContainer = new NTable.NDynamic.ComebackUser.Container();
            this.AttendanceDayAfterDayTypeContainer = new NTable.NDynamic.AttendanceDayAfterDayType.Container();
            this.AttendanceNewSemesterContainer = new NTable.NDynamic.AttendanceNewSemester.Container();
            this.EventRouletteContainer = new NTable.NDynamic.EventRoulette.Container();
        }
    }
}
