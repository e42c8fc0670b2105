/*
 * Creates one shared instance of each configuration type on first use and exposes them through
 * get-only properties. The Loader methods fill these same objects, and the references never
 * change.
 */
namespace Logic.NConfig
{
	public static partial class Static
	{
		/// <summary>
		/// Runs before the first access to any member of Static.
		/// </summary>
		static Static()
		{
			standAction = new StandAction();
			userView = new UserView();
			nLogic = new NLogic();
			nService = new NService();
			nickNameSearchUserView = new NickNameSearchUserView();
		}

		private static StandAction standAction;

		public static StandAction StandAction
		{
			get { return standAction; }
		}

		private static UserView userView;

		public static UserView UserView
		{
			get { return userView; }
		}

		private static NLogic nLogic;

		public static NLogic NLogic
		{
			get { return nLogic; }
		}

		private static NService nService;

		public static NService NService
		{
			get { return nService; }
		}

		private static NickNameSearchUserView nickNameSearchUserView;

		public static NickNameSearchUserView NickNameSearchUserView
		{
			get { return nickNameSearchUserView; }
		}
	}
}
