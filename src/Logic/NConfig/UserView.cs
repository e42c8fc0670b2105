/*
 * Keeps a ulong-keyed table of Info records whose progress bitmask is built up through
 * OnMergeProgress.
 */
namespace Logic.NConfig
{
	using System.Collections.Generic;

	public class UserView
	{
		public enum EProgress
		{
			None = 0,
			CharView = 1 << 0,
			SuitView = 1 << 4,
			Complete = CharView | SuitView,
		}

		public class Suit
		{
			public int itemIndex;
		}

		public class Info
		{
			public int progress;
			public Logic.NFeature.View view;
			public Logic.NFeature.SuitView suitView = new NFeature.SuitView();
			public List<int> quickSlots;

			public Info()
			{
				this.progress = 0;
				this.view = null;
				this.quickSlots = new List<int>();
			}
		}

		private Dictionary<ulong, Info> tree = new Dictionary<ulong, Info>();

		public Dictionary<ulong, Info> Tree
		{
			get { return tree; }
		}

		/// <summary>
		/// ORs the flag in and reports whether both the CharView and SuitView bits are set.
		/// Starting from 0, merging CharView gives 1 and false, then SuitView gives 17 and true.
		/// Later merges keep returning true.
		/// </summary>
		public static bool OnMergeProgress(UserView.Info info, UserView.EProgress eProgress)
		{
			info.progress |= (int)eProgress;

			if ((int)NConfig.UserView.EProgress.Complete == (info.progress & (int)NConfig.UserView.EProgress.Complete))
			{
				return true;
			}

			return false;
		}
	}
}
