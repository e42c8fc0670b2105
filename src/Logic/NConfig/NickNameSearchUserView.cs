/*
 * Keeps a table of Info records keyed by a ulong, each holding a view, lists of ints and a
 * progress bitmask.
 */
namespace Logic.NConfig
{
	using System.Collections.Generic;

	public class NickNameSearchUserView
	{
		/// <summary>
		/// These are bit flags: CharView is 1 and SuitView is 16, so Complete is 17.
		/// </summary>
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
			public List<int> suits;
			public Dictionary<int, int> treePets;
			public List<int> quickSlots;

			public Info()
			{
				this.progress = 0;
				this.view = null;
				this.suits = new List<int>();
				this.treePets = new Dictionary<int, int>();
				this.quickSlots = new List<int>();
			}
		}

		private Dictionary<ulong, Info> tree = new Dictionary<ulong, Info>();

		public Dictionary<ulong, Info> Tree
		{
			get { return tree; }
		}
	}
}
